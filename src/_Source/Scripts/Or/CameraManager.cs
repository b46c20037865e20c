/*
 * Shakes the camera: for shakeTime seconds, each frame moves it from its start position by up to
 * strength on x and y, then puts it back at the start.
 */
using System.Collections;
using UnityEngine;

public class CameraManager : MonoBehaviour{

	public float shakeTime = 0.3f;

	public void ShakeScreen(float strength){
		StartCoroutine (Shake (strength));
	}

	IEnumerator Shake(float strength){
		Vector3 startPos = transform.position;
		float t = 0;
		while (t < shakeTime) {
			t += Time.deltaTime;
			transform.position = startPos + new Vector3 (Random.Range (-strength, strength), Random.Range (-strength, strength), 0);
			yield return null;
		}
		transform.position = startPos;
	}
}
