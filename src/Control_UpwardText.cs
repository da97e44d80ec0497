/*
 * Spawns floating message text at the pointer position and places each new message 0.1 further
 * along negative z than the last. f_minusOneText steps that counter back and stops at zero.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Control_UpwardText : MonoBehaviour {
	public GameObject m_upwardText_Prefab;
	private int m_countText =0;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void f_showText(string _text, Color _colorTotal){
		m_countText+=1;
		Vector3 hitPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Depth is -8 minus 0.1 per counted message, so the third message sits at z = -8.3.
		GameObject obj_text = Instantiate(m_upwardText_Prefab, new Vector3(hitPos.x, hitPos.y-0.05f, -8+(m_countText*-0.1f)), Quaternion.identity)as GameObject;
			obj_text.GetComponent<UpwardText>().f_showText(_text);
			obj_text.GetComponent<TextMesh>().lineSpacing = 1f;
			obj_text.GetComponent<TextMesh>().color = _colorTotal;
		Debug.Log(_text);
	}

	public void f_minusOneText(){
		if (m_countText > 0) {
			m_countText-=1;
		}
	}
}
