/*
 * Holds the game's audio sources and clip settings and plays them on request. One source plays
 * music, one plays interface sounds, and separate sources play fruit cutting, splashes, sword
 * swings and the life effect. Clip, volume and loop flag come from AudioResourse entries: music
 * and button entries are assigned here, and fruit and sword entries are passed in by callers. Play
 * methods check an enabled flag before playing, so f_SetStatusMusic and f_SetStatusSound act as
 * the on/off switches. Start begins the menu music.
 */
using UnityEngine;

public class Control_Audio : MonoBehaviour
{
    #region Инициализация свойств

    /// <summary>
    /// Music plays on this one source, and f_playMusic swaps its clip, so only one track sounds at
    /// a time.
    /// </summary>
    public AudioSource m_music;        //ресурса для музыки
    public AudioSource m_sound;        //ресурс для озвучки
    /// <summary>
    /// Each in-game effect has its own source, so effects can sound together and still be switched
    /// by f_SetStatusSound.
    /// </summary>
    public AudioSource m_SectionFruit; //ресурс для effect нарезки фрукта
    public AudioSource m_SwordWave;    //ресурс для effect вертикального движения меча
    public AudioSource m_SplashFruit;  //ресурс для effect splash фруктов
    public AudioSource m_effectLife;   //ресурс для effect

    /// <summary>
    /// Per-key music settings read by f_playMusic; each supplies clip, volume and loop flag.
    /// </summary>
    public AudioResourse m_musicMenu;       //ресурс для музыки main menu
    public AudioResourse m_musicShop;       //ресурс для музыки shope
    public AudioResourse m_musicBoy;       //ресурс для музыки боя

    /// <summary>
    /// Interface sound settings, played on m_sound by f_playSound.
    /// </summary>
    public AudioResourse m_buttonClick;
    public AudioResourse m_buttonSelected;
    public AudioResourse m_buttonBuyItem;

    public AudioResourse m_bombIdle1;
    public AudioResourse m_bombAction1;
    public AudioResourse m_bombIdle2;
    public AudioResourse m_bombAction2;

    #endregion

    #region Инициализация методов

    void Start()
    {
        f_playMusic(Enums.KeysAudio.musicMenu); //заводим музыку для меню иры.
    }

    #region Управление источниками
    //Включение\выключение источника музыки
    public void f_SetStatusMusic(bool _status)
    {
        // Disabling the component is what mutes music, because f_playMusic tests enabled and plays
        // nothing while it is off.
        m_music.enabled = _status;
        // Play restarts whatever clip f_playMusic last assigned, so re-enabling brings back the
        // last chosen track.
        if (_status)        //если включен то сразу запускаем.
            m_music.Play();
        
    }

    //Включение\выключение источника звуков
    public void f_SetStatusSound(bool _status)
    {
        //включаем\выключаем источники озвучки
        m_sound.enabled = _status;
        // All effect sources follow the same switch as m_sound, so every in-game effect goes quiet
        // with it.
        m_SectionFruit.enabled = _status;
        m_SwordWave.enabled = _status;
        m_SplashFruit.enabled = _status;
        m_effectLife.enabled = _status;
    }

    //получем нормированое громкоcть звука (valume)
    public float GetVolume(float _value)
    {
        // Clamps a volume to the 0..1 range AudioSource uses: 1.4 gives 1, -0.2 gives 0, and 0.6
        // stays 0.6.
        if (_value < 0)
            return 0;
        else
            if (_value > 1)
                return 1;
            else
                return _value;
    }

    private bool IsSourseEnabled(AudioSource _sourse)
    {
        // Reports the component's enabled flag, which is how the on/off settings are read back.
        if (_sourse.enabled)
            return true;
        else
            return false;
    }
    #endregion

    #region управление плеерами ресурсов
    //Управление воспроизведением музыки \"KEY\"
    public void f_playMusic(Enums.KeysAudio _key)
    {
        // Stopping first silences the old track even when the source is now disabled, so no old
        // clip keeps playing.
        m_music.Stop();

        if (IsSourseEnabled(m_music))
        {
            // A key that is none of the three music keys keeps the previous clip and settings,
            // which are then played again.
            if (_key == Enums.KeysAudio.musicMenu)
            {
                m_music.clip = m_musicMenu.m_clip;
                m_music.volume = GetVolume(m_musicMenu.m_volume);
                m_music.loop = m_musicMenu.m_isLoop;
            }
            else
            if (_key == Enums.KeysAudio.musicShop)
            {
                m_music.clip = m_musicShop.m_clip;
                m_music.volume = GetVolume(m_musicShop.m_volume);
                m_music.loop = m_musicShop.m_isLoop;
            }
            else
            if (_key == Enums.KeysAudio.musicBoy)
            {
                m_music.clip = m_musicBoy.m_clip;
                m_music.volume = GetVolume(m_musicBoy.m_volume);
                m_music.loop = m_musicBoy.m_isLoop;
            }


            m_music.loop = true;
            m_music.Play();
        }
    }

    //Управление воспроизведением звука 'KEY'
    public void f_playSound(Enums.KeysAudio _key)
    {
        // PlayOneShot lets rapid clicks overlap instead of cutting each other off, and the volume
        // is set per key before each shot. A key that matches none of the three branches plays
        // nothing.
        if (IsSourseEnabled(m_sound))
        {
            if (_key == Enums.KeysAudio.buttonClick)//клик кнопок
            {
                m_sound.volume = GetVolume(m_buttonClick.m_volume);
                m_sound.loop = m_buttonClick.m_isLoop;
                m_sound.PlayOneShot(m_buttonClick.m_clip);
            }
            else
            if (_key == Enums.KeysAudio.buttonSelected)//выбор кнопок
            {
                m_sound.volume = GetVolume(m_buttonSelected.m_volume);
                m_sound.loop = m_buttonSelected.m_isLoop;
                m_sound.PlayOneShot(m_buttonSelected.m_clip);
            }
            else
            if (_key == Enums.KeysAudio.buttonBuyItem)//press button in shop
            {
                m_sound.volume = GetVolume(m_buttonBuyItem.m_volume);
                m_sound.loop = m_buttonBuyItem.m_isLoop;
                m_sound.PlayOneShot(m_buttonBuyItem.m_clip);
            }
        }
    }

    #region управление плеерами ресурсов в игре
    //Splash fruit
    public void f_playSplashFruit(AudioResourse _audioResourse)
    {
        // The clip is layered with PlayOneShot, so several splashes can overlap on this one
        // source.
        if (IsSourseEnabled(m_SplashFruit))
        {
            m_SplashFruit.volume = _audioResourse.m_volume;
            m_SplashFruit.loop = _audioResourse.m_isLoop;
            m_SplashFruit.PlayOneShot(_audioResourse.m_clip);
        }
    }
    //SectionFruit
    public void f_playSectionFruit(AudioResourse _audioResourse)
    {
        if (IsSourseEnabled(m_SectionFruit))
        {
            m_SectionFruit.volume = _audioResourse.m_volume;
            m_SectionFruit.loop = _audioResourse.m_isLoop;
            m_SectionFruit.PlayOneShot(_audioResourse.m_clip);
        }
    }
    //SwordWave
    public void f_playSwordWave(AudioResourse _audioResourse)
    {
        // Unlike the other effects, the swing assigns the clip and uses Play, so a new swing
        // restarts the sound and f_stopSwordWave can cut it off.
        if (IsSourseEnabled(m_SwordWave))
        {
            m_SwordWave.volume = _audioResourse.m_volume;
            m_SwordWave.loop = _audioResourse.m_isLoop;
            m_SwordWave.clip = _audioResourse.m_clip;
            m_SwordWave.Play();
        }
    }
    public void f_stopSwordWave()
    { 
            // Stops whether or not the source is enabled.
            m_SwordWave.Stop();
    }
    public void f_playBomb(AudioSource _sound)
    {
        // Plays the caller's bomb source, gated by the general sound source's enabled flag.
        if (IsSourseEnabled(m_sound))
        {
            _sound.Play();
        }
    }
    public void f_playEffectLife()
    {
        // Gated by the general sound source's flag, like the bomb sound.
        if (IsSourseEnabled(m_sound))
        {
            m_effectLife.Play();
        }
    }

    #endregion

    #endregion

    #endregion
}
