/*
 * Tosses the object upward on Start with random sideways and vertical force and spins it about a
 * vertical axis at a random speed. Update schedules its destruction after destructTime seconds.
 */
using UnityEngine;

public class MoveBuyMagic : MonoBehaviour {	
	private Transform m_trans;
	private Vector3 m_StartRot;
	private float m_speed;
	private bool m_pull;
	public float destructTime = 2.0f;
	void Start () {
		m_trans = GetComponent<Transform>();
		m_StartRot = new Vector3(0,Random.Range(-10,10),0);
		m_speed = Random.Range(3.4f, 6.1f);
		f_Pull ();
	}
	public void f_Pull(){
		m_pull = true;
		GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-2.5f, 2.5f),Random.Range(10f, 13f),m_trans.position.z));
	}
	void Update () {
		if (m_pull) {
			m_trans.RotateAround (m_StartRot, Time.deltaTime * m_speed);
			Destroy (gameObject, destructTime);
		}
	}
}
