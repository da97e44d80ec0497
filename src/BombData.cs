using UnityEngine;

/// <summary>
/// Pooled bomb, FruitData's twin: launched by f_StartForse, parked and handed back to
/// Control_Frukt after m_destructTime seconds; a touch in flight clears the screen.
/// </summary>
public class BombData : MonoBehaviour {
	private Transform m_trans;
	private float m_destructTime = 2.3f;
	private Control_Frukt m_contrFruit;
	private Control_Audio m_controlAudio;
	private AudioSource m_sound;

	public int s_id { get{return m_id;} set{ m_id = value;}}
	private float m_time;
	private int m_id;
	private bool m_isPull;

	void Awake(){
		m_contrFruit = (GameObject.FindGameObjectWithTag("controls")).GetComponent<Control_Frukt>();
		m_controlAudio = (GameObject.FindGameObjectWithTag("controlAudio")).GetComponent<Control_Audio>();
		m_sound = GetComponent<AudioSource>();
		m_trans = GetComponent<Transform> ();
	}

	void Start () {
		GetComponent<Rigidbody>().Sleep();
	}

	//Запуск бомбы, как у фрукта
	public int f_StartForse(){
		m_trans.position = new Vector3(Random.Range (-0.7f, 0.7f), -1f, -6f);
		GetComponent<Rigidbody>().AddForce (Random.Range(-1.8f, 1.8f), Random.Range(6.7f, 9.7f), 0);
		m_time = m_destructTime;
		m_isPull = true;
		return(s_id);
	}

	void Update () {
		if (m_isPull) {
			m_time -= Time.deltaTime;
			// Life is over: park below view and tell the controller this id is free again.
			if (m_time < 0f) {
				Park();
				m_contrFruit.f_HideBomb (s_id);
			}
		}
	}

	//вызывается при касании бомбы
	public void f_HoverTouchInBomb(){
		// Only a bomb in flight reacts, and only to the first touch.
		if (m_isPull) {
			m_isPull = false;
			m_controlAudio.f_playBomb(m_sound);
			m_contrFruit.f_ShakeCamera(4); //самая сильная тряска
			m_contrFruit.f_BaxAllFruits(Enums.TypeBaxFruits.bomb);
		}
	}

	//Очистка экрана: бомбу убираем, контролер сам вернет ее в пул
	public void f_BaxAllBomb(){
		Park();
	}

	//Парковка под экраном
	private void Park(){
		m_trans.position = new Vector3(0f, -3f, -6f);
		GetComponent<Rigidbody>().Sleep();
		m_isPull = false;
	}
}
