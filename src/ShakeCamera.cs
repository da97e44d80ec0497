/*
 * Shakes the main camera by jittering its orthographic size around 1 for 0.05 seconds, with a
 * shake strength picked from a level number, then resets the size to 1.
 */
using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour {

	public tk2dSprite backGraudBoy;

	public void f_ShakeCamera(int _levelFruitForSound){

		StartCoroutine ("StartShakeCamera", GetShakeParameters(_levelFruitForSound));
	}

	/// <summary>
	/// Returns {duration in seconds, amplitude}: levels 1, 2 and 3 give amplitudes 0.005, 0.008 and
	/// 0.011, and any other value gets 0.015.
	/// </summary>
	private float[] GetShakeParameters(int _levelFruitForSound){
		
		if (_levelFruitForSound == 1) {
			return new float[]{0.05f, 0.005f};
		} else if(_levelFruitForSound == 2){
			return new float[]{0.05f, 0.008f};
		}
		else if(_levelFruitForSound == 3){
			return new float[]{0.05f, 0.011f};
		}
		else return new float[]{0.05f, 0.015f};
	}

	IEnumerator StartShakeCamera (float[] ShakeParameters) {

		float _time = ShakeParameters[0];
		float _rangeMin = ShakeParameters[1];
		// The upper bound is 11% larger than the lower one, so level 1 jitters between -0.005 and
		// +0.00555.
		float _rangeMax = ShakeParameters [1] * 1.11f;

		while (_time > 0) { 
			Camera.main.orthographicSize = 1 + Random.Range(-_rangeMin, _rangeMax);
			_time -= Time.deltaTime;
			yield return new WaitForSeconds(0.0005f);
		}

		Camera.main.orthographicSize = 1;
		yield return false;
	}


}
