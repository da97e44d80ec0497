/*
 * Runs one timed round of fruit cutting. It pools fruit and bomb objects, launches them at
 * intervals that shorten as the clock runs down, scores cuts with a combo bonus, and ends the
 * round with a record check, coin reward and occasional ad. Start builds the pools once.
 * f_gameStart resets score and clock, activates the swords and starts two launch coroutines that
 * loop while m_flagUpdate is true. Update drives the clock and intervals and ends the round at
 * zero. Fruits and bombs report back through f_HideFruit, f_HideBomb, f_addTotal and
 * f_BaxAllFruits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using AppodealAds.Unity.Api;

public class Control_Frukt : MonoBehaviour
{
    /// <summary>
    /// Raised from GameFinish with the round's score when db_fun reports a new record.
    /// </summary>
    public static event Action<int> NewRecord;

    #region Инициализация свойств
    /// <summary>
    /// Round length in seconds, copied into m_timeTemp at each start; after the first frame 90.98
    /// truncates, so the shown clock begins at 90.
    /// </summary>
    private float m_time = 91f;     //время игры.
    private int m_total;            //очки игрока
    /// <summary>
    /// Remaining time, counted down by scaled Time.deltaTime in Update; it also serves as the clock
    /// for the combo window in f_addTotal.
    /// </summary>
    private float m_timeTemp;       //время игры. нужно для пересчета.
    /// <summary>
    /// Holds the m_timeTemp value at the last scored cut; f_addTotal compares it with the current
    /// clock to decide whether a cut falls inside the one-second combo window.
    /// </summary>
    private float m_timeBonus;      //время игры. счетчик интересвала подбавки бонуса. 
    /// <summary>
    /// Points for the current cut: 1 for a plain cut, growing by 1 with each combo step.
    /// </summary>
    private int m_totalBonus = 1;   //бонус если кнопки нарезались в срок.
    #endregion

    /// <summary>
    /// Remaining warp time counted by scaled Time.deltaTime; at timeScale 0.5 the 6 units last
    /// about 12 real seconds.
    /// </summary>
    private float m_timeWarpTime = 6;   //время на которое активватся "eagle vision'TimeWarp'

    //списки и словари для впущенных и перехваченных фруктов и бомб.
    private List<GameObject> ml_fruits = new List<GameObject>(); 
    /// <summary>
    /// A launched object moves from its list into this dictionary under the key f_StartForse
    /// returns, and f_HideFruit or f_HideBomb moves it back by that key.
    /// </summary>
    private Dictionary<int, GameObject> md_fruitsAction = new Dictionary<int, GameObject>();
    private List<GameObject> ml_bomb = new List<GameObject>();
    private Dictionary<int, GameObject> md_bombAction = new Dictionary<int, GameObject>();

    /// <summary>
    /// Rewritten every frame by Update from the remaining time and read by the coroutines before
    /// each launch.
    /// </summary>
    private float m_reSpiritFruitMin;        //минимальное значение интервала вилета объекта
    private float m_reSpiritFruitMax;        //максимальное значение интервала вилета объекта
    private float m_reSpiritBombMin;         //минимальное значение интервала вилета бомбы
    private float m_reSpiritBombMax;         //максимальное значение интервала вилета бомбы

    /// <summary>
    /// Becomes 2 in the last 10 seconds, letting BombUpdate launch a second bomb in the same step.
    /// </summary>
    private int m_countBomb;                 //коректировка скорости выхода забомб игрока

    private List<AudioClip> ml_waveSwords = new List<AudioClip>();
    private List<GameObject> ml_obj = new List<GameObject>();
    #region Инициализация содержимого для создания 
    //при старте создаем обьекты которые будут перемещаться в данную позицию.
    private Vector3 m_posForWaitPull = new Vector3(0f, -3f, -6f);
    #endregion
    #region Индентификация префабов и обьектов

    #region Эфекты
    public GameObject m_effectBax;
    public GameObject m_effectLife;
    public GameObject m_effectTime;
    /// <summary>
    /// Its enabled flag doubles as the warp state: f_timeWarp refuses to start while it is on, and
    /// Update counts the warp down only while it is on.
    /// </summary>
    public MotionBlur motionBlur;

    #endregion


    public GameObject m_backgraundTime; //индикатор времени

    
    #region ПРЕФАБЫ С ФРУКТАМИ
    public GameObject m_apple;
    public GameObject m_Ananas;
    public GameObject m_banan;
    public GameObject m_cocos;
    public GameObject m_orange;
    public GameObject m_strawberries;
    public GameObject m_millon;
    public GameObject m_limon;
    public GameObject m_bomb;
    #endregion

    //Управление и озвучка фруктов и меча.
    public AudioResourse soundSplash1;//1кадр - на нем начинается движение фрукта
    public AudioResourse soundSplash2;//2кадр
    public AudioResourse soundSplash3;//3кадр
    public AudioResourse soundSplash4;//4кадр

    public TextMesh m_view_total;//инициализация текста.
    public TextMesh m_view_time;

    public SceneFadeInOut m_sfio; //Выход из игры

    /// <summary>
    /// Mass-cut type; it is standar except while f_BaxAllFruits runs, and it changes how f_addTotal
    /// scores.
    /// </summary>
    private Enums.TypeBaxFruits m_typeBaxFruit;
    /// <summary>
    /// True while a round runs; gates the clock in Update and keeps both launch loops going.
    /// </summary>
    private bool m_flagUpdate;

    private Control_UpwardText m_contrUpwardText;//для "Всплывающий" текстов
    private Control_View m_contrView;//управление меню
    private Control_Swords m_contrSwords;//управление мечем
    private db_fun m_dbFun;
    private Control_Audio m_controlAudio;
    private Control_MyMagic m_contrMyMagic;//для бафов)
    private ShakeCamera m_shakeCamera; //для тряски камеры
    private BackGraundFinish m_bgFinish;//управления сценой Finish.
    #endregion

    #region Инициализация методов

    /// <summary>
    /// Static, so the round count survives scene reloads and drives the ad cadence in GameFinish.
    /// </summary>
    private static int round_s = 0;

    /// <summary>
    /// Ad type values passed to Appodeal.show and Appodeal.isLoaded.
    /// </summary>
    public const int AdInterstitial = 1;
    private const int AdRewardedVideo = 128;

    #region громоздкое управление элементами сцен.
    /// <summary>
    /// Looks up the shared controllers by tag and on this object. The tagged objects must exist
    /// when this wakes, or the lookups throw.
    /// </summary>
    void Awake()
    {
        //получаем ссылку на определенные объекты
        m_contrUpwardText = GameObject.FindGameObjectWithTag("controls").GetComponent<Control_UpwardText>();
        m_contrView = GetComponent<Control_View>();
        m_contrSwords = GameObject.FindGameObjectWithTag("dataSwords").GetComponent<Control_Swords>();
        m_controlAudio = GameObject.FindGameObjectWithTag("controlAudio").GetComponent<Control_Audio>();
        m_dbFun = GetComponent<db_fun>();
        m_contrMyMagic = GetComponent<Control_MyMagic>();
        m_shakeCamera = GetComponent<ShakeCamera>();
        m_bgFinish = GetComponent<BackGraundFinish>();
    }
    #endregion
    
    void Start()
    {
        #region создание объектов с танспор которых будут перемещатся на позицию во же время не активные и не доступны пользователю.
        GameObject obj;

        // Three passes over eight fruit prefabs give 24 fruits with s_id 1..24, since each id is
        // the list size plus one before the add. Two bombs with ids 1 and 2 follow, and all wait
        // at m_posForWaitPull.
        for (int i = 0; i < 3; i++)
        {
            obj = Instantiate(m_apple, m_posForWaitPull, Quaternion.identity) as GameObject;
            obj.GetComponent<FruitData>().s_id = ml_fruits.Count+1;
            ml_fruits.Add(obj);

            obj = Instantiate(m_Ananas, m_posForWaitPull, Quaternion.identity) as GameObject;
            obj.GetComponent<FruitData>().s_id = ml_fruits.Count+1;
            ml_fruits.Add(obj);

            obj = Instantiate(m_banan, m_posForWaitPull, Quaternion.identity) as GameObject;
            obj.GetComponent<FruitData>().s_id = ml_fruits.Count+1;
            ml_fruits.Add(obj);

            obj = Instantiate(m_cocos, m_posForWaitPull, Quaternion.identity) as GameObject;
            obj.GetComponent<FruitData>().s_id = ml_fruits.Count + 1;
            ml_fruits.Add(obj);

            obj = Instantiate(m_orange, m_posForWaitPull, Quaternion.identity) as GameObject;
            obj.GetComponent<FruitData>().s_id = ml_fruits.Count + 1;
            ml_fruits.Add(obj);

            obj = Instantiate(m_strawberries, m_posForWaitPull, Quaternion.identity) as GameObject;
            obj.GetComponent<FruitData>().s_id = ml_fruits.Count+1;
            ml_fruits.Add(obj);

            obj = Instantiate(m_millon, m_posForWaitPull, Quaternion.identity) as GameObject;
            obj.GetComponent<FruitData>().s_id = ml_fruits.Count + 1;
            ml_fruits.Add(obj);

            obj = Instantiate(m_limon, m_posForWaitPull, Quaternion.identity) as GameObject;
            obj.GetComponent<FruitData>().s_id = ml_fruits.Count + 1;
            ml_fruits.Add(obj);

        }

        GameObject CBomb = Instantiate(m_bomb, m_posForWaitPull, Quaternion.identity) as GameObject;
        CBomb.GetComponent<BombData>().s_id = 1;
        ml_bomb.Add(CBomb);
        CBomb = Instantiate(m_bomb, m_posForWaitPull, Quaternion.identity) as GameObject;
        CBomb.GetComponent<BombData>().s_id = 2;
        ml_bomb.Add(CBomb);
        #endregion

    }

    #region Инициализация методов управления состоянием сцены.

    public void f_gameStart()
    {
        //присваиваем начальное состояние.
        m_total = 0;
        // The first cut of a round always falls outside the combo window and sets this to 1.
        m_totalBonus = 0;
        m_view_total.text = m_total.ToString();
        m_typeBaxFruit = Enums.TypeBaxFruits.standar;
        m_timeTemp = m_time;
        // Starting the combo reference two seconds above the clock makes the first gap at least 2,
        // so the first cut never counts as a combo.
        m_timeBonus = m_time + 2;

        // Creates the two blades for the stored sword; GameFinish destroys them, so each start
        // must be paired with a finish.
        m_contrSwords.f_ActionSword_yes(m_dbFun.f_GetActionSword());

        // Must be true before the coroutines start, since their loops end as soon as they see it
        // false.
        m_flagUpdate = true;

        // Started by name so the string-based StopCoroutine calls in GameFinish and f_BaxAllFruits
        // can stop them.
        StartCoroutine("FruitUpdate",0.3f);//задержка перед запуском метода fruitUpdate
        StartCoroutine("BombUpdate",1.8f);//задержка перед запуском метода bombUpdate

        //индикатор времени 
        m_backgraundTime.gameObject.SetActive(true);
    }

    #region Инициализация методов окончания игры

    //Игровое событие Финиша
    public void GameFinish()
    {
        // Cancels any warp so Time.timeScale is back to 1 for the finish screen.
        DisplayBlur(false);
        m_contrSwords.f_ActionSword_no();
        // Clearing the flag stops the clock in Update and keeps Update from calling GameFinish
        // again.
        m_flagUpdate = false;
        
        StopCoroutine("FruitUpdate");
        
        StopCoroutine("BombUpdate");

        // A positive result from f_Set_Total counts as a record. The coin reward is score / 10
        // rounded by Math.Round's default to-even rule, so 47 gives 5 and 25 gives 2.
        bool isRecord = false;
        //проверка на рекорд
        if (m_dbFun.f_Set_Total(m_total) > 0)
        {
            isRecord = true;
            
            // Checked for null because the event has no handlers until one is added.
            if (NewRecord != null)
                NewRecord(m_total);
        }

        //Расчет вознограждения за игру
        m_dbFun.f_Set_Money((int)Math.Round((double)m_total / 10));

        //экран финиша.
        m_bgFinish.f_FinishShow(m_total, isRecord);
        

        // An interstitial shows on the 2nd round. On the 5th a rewarded video shows if loaded,
        // else an interstitial, and the count resets. Ads follow rounds 2, 5, 7, 10, 12 and so on.
        round_s++;

        if (round_s == 2)
            Appodeal.show(AdInterstitial);

        if (round_s == 5)
        {
            if (Appodeal.isLoaded(AdRewardedVideo))
                Appodeal.show(AdRewardedVideo);
            else 
                Appodeal.show(AdInterstitial);

            round_s = 0;
        }
    }

    //Кнопка заново
    public void RePlay()
    {
        // Restarts first, then hides the finish screen.
        f_gameStart();
        m_bgFinish.f_FinishHide();
    }

    //Событие кнопки выхода в меню
    public void ExitGame()
    {
        // Hands the fader the method name as a string, so renaming ExitGame_END means changing
        // this string too.
        m_sfio.f_ScenaFader("ExitGame_END", this.gameObject);
    }

    //Выходим в главное меню после акции фейда.
    public void ExitGame_END()
    {
        m_bgFinish.f_FinishHide();
        // Hides the clock indicator that f_gameStart showed.
        m_backgraundTime.gameObject.SetActive(false);
        m_contrView.GoToMenuFromGame();
    }

    #endregion

    //управление автоматом создания и отправки фруктов
    private void DisplayTotal(bool _flag)
    {
        // False ends both launch loops at their next check and freezes the clock in Update.
        m_flagUpdate = _flag;
    }
    #endregion

    #region Инициализация методов для взаимодейсвия фруктов c контролером

    //присваиваем перехваченному фрукту его первоначальное состояние по id.
    public void f_HideFruit(int _id)
    {
        // An unknown or already returned id is ignored, so a repeated report cannot put the same
        // fruit in the pool twice.
        if (md_fruitsAction.ContainsKey(_id))
        {
            ml_fruits.Add(md_fruitsAction[_id]);
            md_fruitsAction.Remove(_id);

        }
    }

    //Подверг игровой пользовательской нарезке бомбу.
    public void f_HideBomb(int _id)
    {
        // Same guard as f_HideFruit, for bombs.
        if (md_bombAction.ContainsKey(_id))
        {
            ml_bomb.Add(md_bombAction[_id]);
            md_bombAction.Remove(_id);

        }
    }

    //Тряска камерой(при касании к фруктам или бомбе)
    public void f_ShakeCamera(int _levelFruitForSound)
    {
            m_shakeCamera.f_ShakeCamera(_levelFruitForSound);
    }
    #endregion

    #region Инициализация методов для бафов баксов.

    public bool f_timeWarp()
    {
        // Starts only when no warp is active and a round is running; the return value tells the
        // caller whether the warp was used.
        if (!motionBlur.enabled && m_flagUpdate)
        {
            m_timeWarpTime=6f;
            // Halving timeScale halves Time.deltaTime too, slowing the round clock and stretching
            // the warp countdown.
            Time.timeScale = 0.5f;
            motionBlur.enabled = true;
            Instantiate(m_effectTime, new Vector3(0, 0, -15), Quaternion.identity);
            return true;
        }
        return false; 
    }

    #region Закачка/Баг баксов 
    public void f_BaxAllFruits(Enums.TypeBaxFruits _typeBax)
    {

        // Set before the loops, so any f_addTotal called while this runs sees the mass-cut type:
        // bomb scores nothing, skill scores 1 with no popup text.
        m_typeBaxFruit = _typeBax;

        // Every fruit in flight is released back to the pool; the dictionary is cleared after the
        // loop because it cannot change while being enumerated.
        foreach (int key in md_fruitsAction.Keys)
        {
            md_fruitsAction[key].GetComponent<FruitData>().f_HoverTouchInFruit(false);
            ml_fruits.Add(md_fruitsAction[key]);
        }
        md_fruitsAction.Clear();
        
        if (m_typeBaxFruit == Enums.TypeBaxFruits.skill)
            Instantiate(m_effectBax, new Vector3(0, 0, -15), Quaternion.identity);


        // A bomb hit takes back all bombs and halts launching. Then it either spends one life and
        // restarts launching after longer delays, or ends the round when no lives remain.
        if (m_typeBaxFruit == Enums.TypeBaxFruits.bomb)
        {

            foreach (int key in md_bombAction.Keys)
            {
                md_bombAction[key].GetComponent<BombData>().f_BaxAllBomb();
                ml_bomb.Add(md_bombAction[key]);
            }
            md_bombAction.Clear();

            StopCoroutine("FruitUpdate");
            StopCoroutine("BombUpdate");

            if (m_dbFun.f_Get_KeyValue(m_dbFun.m_keys.k_life) > 0)
            {
                m_controlAudio.f_playEffectLife();
                Instantiate(m_effectLife, new Vector3(UnityEngine.Random.Range(-.55f, .55f), UnityEngine.Random.Range(-.34f, .34f), -16), Quaternion.identity);

                // Passing -1 lowers the stored life count and refreshes both life labels.
                m_contrMyMagic.f_CheckStatusMyMagic(m_dbFun.m_keys.k_life, -1);
                StartCoroutine("FruitUpdate", 2.1f);
                StartCoroutine("BombUpdate", 3.4f);

            }
            else
                GameFinish();

            

        }



        // Back to standard so later cuts score normally.
        m_typeBaxFruit = Enums.TypeBaxFruits.standar;
    }

    #endregion
    #endregion

    #region Инициализация методов для выброса фруктов и bomb.

    //высылаем единичку фрукта. Из неактивных.
    IEnumerator FruitUpdate(float _waitTime)
    {
       
        yield return new WaitForSeconds(_waitTime);

        while (m_flagUpdate)
        {
            // The interval fields are read on each pass, so phase changes from Update apply to the
            // next launch; while the pool is empty the loop just waits again.
            yield return new WaitForSeconds(UnityEngine.Random.Range(m_reSpiritFruitMin, m_reSpiritFruitMax));
            if (ml_fruits.Count > 0)
            {


                // The int overload excludes the upper bound, so any index 0..Count-1 can be
                // picked.
                int _rnd = UnityEngine.Random.Range(0, ml_fruits.Count);
                // Dictionary.Add throws if f_StartForse returns a key already in flight, so its
                // keys must be unique among launched fruits.
                md_fruitsAction.Add(ml_fruits[_rnd].GetComponent<FruitData>().f_StartForse(), ml_fruits[_rnd]);
                ml_fruits.RemoveAt(_rnd);

            }
        }
    }

    //высылаем бомбы
    IEnumerator BombUpdate(float _waitTime)
    {

        yield return new WaitForSeconds(_waitTime);

        while (m_flagUpdate)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(m_reSpiritBombMin, m_reSpiritBombMax));
            if (ml_bomb.Count > 0)
            {

                // Bombs leave from the front of the list. With two pooled, the final phase's
                // second launch happens only if the other bomb is idle.
                md_bombAction.Add(ml_bomb[0].GetComponent<BombData>().f_StartForse(), ml_bomb[0]);
                ml_bomb.RemoveAt(0);

                if (m_countBomb > 1 && ml_bomb.Count > 0)
                {
                    md_bombAction.Add(ml_bomb[0].GetComponent<BombData>().f_StartForse(), ml_bomb[0]);
                    ml_bomb.RemoveAt(0);
                }
            }
        }
    }
    #endregion

    #region Инициализация методов получения озвучки фрукта от контролера к контролеру аудио.
    //получение аудиоресурс озвучки фрукта. используеться при перехват фрукта игроком
    public AudioResourse f_GetAudioResourse_Splash(int _levelFruitForSound)
    {
        // Levels 1 to 3 map to their own clips; any other value, 0 and negatives included, gets
        // soundSplash4.
        if (_levelFruitForSound == 1)
            return soundSplash1;

        if (_levelFruitForSound == 2)
            return soundSplash2;
        if (_levelFruitForSound == 3)
            return soundSplash3;
        return soundSplash4;
    }

    #endregion

    #region Инициализация методов подсчета очков
    //Вычисление очков и вывод 'всплывающего' текста
    public void f_addTotal(int _addCount, Color _colorTotal)
    {

        // No scoring while a bomb mass-cut is handled.
        if (m_typeBaxFruit != Enums.TypeBaxFruits.bomb)
        {
            // The gap m_timeBonus - m_timeTemp is the time since the last cut, less one frame.
            // With the last cut at 50.0, a cut at 49.4 (delta 0.016) gives 49.984 - 49.4 = 0.584,
            // so the combo grows; a cut at 48.5 gives 1.484 and resets to 1.
            m_timeBonus -= Time.deltaTime;

            if (m_timeBonus - m_timeTemp < 1 && m_typeBaxFruit == Enums.TypeBaxFruits.standar)//проверяем бонус "Комбо".
            {
                m_timeBonus = m_timeTemp;//окно "Комбо" отсчитываем от последнего разрезания.
                m_totalBonus = m_totalBonus + 1;
                m_contrUpwardText.f_showText("Combo " + m_totalBonus, GetComboColor(m_totalBonus));
            }
            else
            {
                m_timeBonus = m_timeTemp;//время Бонуса обнуляем.
                m_totalBonus = 1;//обычное разрезание фруктов 
                
                if(m_typeBaxFruit == Enums.TypeBaxFruits.standar)
                    m_contrUpwardText.f_showText("+ " + m_totalBonus, _colorTotal);
                
            }
            // The bonus is this cut's points: a plain cut then a quick one add 1 then 2, for a
            // total of 3.
            m_total = m_total + m_totalBonus;
            m_view_total.text = m_total.ToString();
        }
    }

    /// <summary>
    /// Combo 2 shows green, 3 yellow, 4 magenta, 5 and up red.
    /// </summary>
    public Color GetComboColor(int _combo)
    {
        if (_combo < 3) 
        {
            return Color.green;
        }
        if (_combo < 4)            
        {                
            return Color.yellow;            
        }
        if (_combo < 5)            
        {                
            return Color.magenta;            
        }
        return Color.red;
    }
    #endregion
    #endregion


    void Update()
    {

        if (m_flagUpdate)
        {
            //выход в меню
            if (Input.GetKeyDown(KeyCode.Escape))
                GameFinish();
            

            #region зациклинные обновления интервалов выброса

            // The clock runs on scaled time, so it slows during warp; the label truncates toward
            // zero.
            m_timeTemp -= Time.deltaTime;
            m_view_time.text = ((int)m_timeTemp).ToString();

            // Phases by remaining time are above 70, down to 40, down to 10, and the last 10
            // seconds, each shortening the intervals. At zero or below the round ends; GameFinish
            // clears the flag, so that branch runs once.
            if (m_timeTemp > 70)
            {
                m_reSpiritFruitMin = 0.4f;
                m_reSpiritFruitMax = 1.3f;
                m_reSpiritBombMin = 4f;
                m_reSpiritBombMax = 6f;
                m_countBomb = 1;
            }
            else
                if (m_timeTemp > 40)
                {
                    m_reSpiritFruitMin = 0.3f;
                    m_reSpiritFruitMax = 1f;
                    m_reSpiritBombMin = 4f;
                    m_reSpiritBombMax = 5f;
                    m_countBomb = 1;
                }
                else
                    if (m_timeTemp > 10)
                    {
                        m_reSpiritFruitMin = 0.1f;
                        m_reSpiritFruitMax = 0.5f;
                        m_reSpiritBombMin = 2f;
                        m_reSpiritBombMax = 3f;
                        m_countBomb = 1;
                    }
                    else
                        if (m_timeTemp > 0)
                        {
                            m_reSpiritFruitMin = 0.01f;
                            m_reSpiritFruitMax = 0.4f;
                            m_reSpiritBombMin = 1;
                            m_reSpiritBombMax = 2;
                            m_countBomb = 2;
                        }
                        else
                            GameFinish();

            #endregion

            // The warp counts down while on; at zero DisplayBlur(false) restores normal speed.
            if(motionBlur.enabled)
                if (m_timeWarpTime > 0)
                    m_timeWarpTime -= Time.deltaTime;
                else
                    DisplayBlur(false);
        }
    }

    //если включено то активирует эффект "eagle vision 'TimeWarp'"
    private void DisplayBlur(bool _flag)
    {
        // True starts a 6-unit warp at half speed; false cancels it and restores timeScale 1.
        if (_flag)
        {
            m_timeWarpTime = 6f;
            Time.timeScale = 0.5f;
            motionBlur.enabled = true;

        }
        else
        {
            m_timeWarpTime =0f;
            Time.timeScale = 1f;
            motionBlur.enabled = false;

        }

    }
}
