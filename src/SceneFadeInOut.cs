using UnityEngine;
using System.Collections;

public class SceneFadeInOut : MonoBehaviour {

	//An AnimationCurve/Bezier
	public AnimationCurve curve2;

	private bool m_start = false; //Bool to start the fade
	private float m_time; //Time variable for our Lerps/Coroutne
	private string m_method = string.Empty;

	private GameObject m_object;

	void Awake(){

		//Positions the texture to cover the entire screen
		GetComponent<GUITexture> ().pixelInset = new Rect(0f,0f,Screen.width, Screen.height);
	}

	/// <summary>
	/// While started, darkens toward black until alpha reaches 0.55, so the screen is never fully
	/// black, then sends m_method to m_object and starts clearing. Color.Lerp clamps, so once the
	/// curve value reaches about 0.65 each frame snaps to black.
	/// </summary>
	void Update () {

		//If the fade has been started
		if(m_start) {
			//If the current scene fader texture alpha is less than 0.55
			if (GetComponent<GUITexture>().color.a < 0.55f) {
				//Increase the Time variable by the time it takes between frames
				m_time += Time.deltaTime;
				//this is the animation lerp of our scene fader texture and it goes from our current alpha to an alpha of 1
				//in time(seconds) according to the curve we set in the inspector
				GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.black, curve2.Evaluate(m_time) *1.55f);
			}
			else{
				//Call the requested method on the requested object
				m_object.SendMessage(m_method); 
				//Start the next coroutine
				StartCoroutine("ScreenFaderOff");
				// Cleared in the same frame so the message is sent only once per request.
				m_start = false;
			}
		}
	}

	public void f_ScenaFader(string _answerMethod, GameObject _object){

		// Requests made while darkening are dropped; a request made while clearing stops the
		// clearing and darkens from the current alpha.
		if (!m_start) {
			//Stop the running fade out coroutine
			StopCoroutine("ScreenFaderOff");
			//Method name to send once the screen is dark
			m_method = _answerMethod;
			//Object that receives the method once the screen is dark
			m_object = _object;
			//Set the time to 0, AKA reset it
			m_time = 0f;
			//Begin the fade in out effetct on the visual level.
			m_start = true;
		}
	}

	//This Coroutine reduces our fade alpha from 1 to 0 effectivley giving us a screen fade out
	IEnumerator ScreenFaderOff(){

		//Set the time to 0 before our lerp
		float time = 0f;		
		//While our texture's color alpha is greater than 0
		while (GetComponent<GUITexture>().color.a > 0.005f) {

			//Increase the Time variable by the time it takes between frames
			time += Time.deltaTime;
			
			//this is the animation lerp of our scene fader texture and it goes from our current alpha to an alpha of 0
			//in time(seconds) according to the curve we set in the inspector
			GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.clear, curve2.Evaluate(time) * 0.55f); 
			
			//Wait for the next frame before increasing the Lerp time count
			yield return new WaitForSeconds (0.001f);
		}

		//Since we're at the end of the coroutine, don't return anything
		yield return null;
	}
}
