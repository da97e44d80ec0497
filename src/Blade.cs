using UnityEngine;

/// <summary>
/// One sword that follows a finger: its trail shows while the finger is down, with the swing
/// sound; a cut plays the cut sound.
/// </summary>
public class Blade : MonoBehaviour {
	public AudioResourse m_soundWave;      //звук взмаха меча
	public AudioResourse m_soundSection;   //звук нарезки фрукта

	private TrailRenderer m_trail;
	private Transform m_trans;
	private Control_Audio m_controlAudio;

	void Awake(){
		m_trail = GetComponent<TrailRenderer>();
		m_trans = GetComponent<Transform>();
		m_controlAudio = (GameObject.FindGameObjectWithTag("controlAudio")).GetComponent<Control_Audio>();
	}

	//Меч включен, след появится при касании
	public void f_Action_yes(){
		gameObject.SetActive(true);
		m_trail.enabled = false;
	}
	//Меч выключен, звук взмаха обрываем
	public void f_Action_no(){
		m_trail.enabled = false;
		m_controlAudio.f_stopSwordWave();
		gameObject.SetActive(false);
	}

	//Перемещение за пальцем, z остается
	public void f_MouseMove(float _x, float _y){
		m_trans.position = new Vector3(_x, _y, m_trans.position.z);
	}

	//Палец опущен - след и звук взмаха, поднят - убираем
	public void f_DisplayMouseMove(bool _flag){
		m_trail.enabled = _flag;
		if (_flag) {
			m_controlAudio.f_playSwordWave(m_soundWave);
		} else {
			m_controlAudio.f_stopSwordWave();
		}
	}

	//Разрезан фрукт (уровень больше 0) - звук нарезки
	public void f_AttackEffect(int _level){
		if (_level > 0) {
			m_controlAudio.f_playSectionFruit(m_soundSection);
		}
	}
}
