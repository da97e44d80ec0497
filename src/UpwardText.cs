/*
 * Text that is pushed upward when shown, holds for 0.4 seconds, then fades and, once transparent,
 * tells the Control_UpwardText on the "controls"-tagged object before destroying itself.
 */
using UnityEngine;

public class UpwardText : MonoBehaviour {

	private TextMesh m_textMesh;
	private Control_UpwardText m_control;
	private float m_duration = 0.4f;


	void Awake () {
		m_textMesh = GetComponent<TextMesh> ();
		m_control = GameObject.FindGameObjectWithTag ("controls").GetComponent<Control_UpwardText> ();
	}

	void Start () {
		
	}

	void Update () {

		if (m_duration > 0f) {
			m_duration -= Time.deltaTime;		
		} else if (m_textMesh.color.a > 0) {
			// Fades by a fixed 0.03 per frame, not scaled by time, so a fully opaque text takes
			// about 34 frames to vanish.
			m_textMesh.color = new Color (m_textMesh.color.r, m_textMesh.color.g, m_textMesh.color.b, m_textMesh.color.a - 0.03f);
		}
		else{
			m_control.f_minusOneText();
			Destroy(gameObject);

		}
	}


	public void f_showText(string _text){
		m_textMesh.text = _text;
		GetComponent<Rigidbody>().AddForce (0, 0.55f, 0, ForceMode.Impulse);

	}
}
