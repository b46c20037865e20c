/*
 * Starting after one second and then every 8 seconds, fades one child CanvasGroup of
 * lightGroupParent in over 0.8 seconds and back out over another 0.8. ShineStar retries until its
 * pick differs from the previous one, so no light shines twice in a row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Starlight : MonoBehaviour {
	public Transform lightGroupParent;
	CanvasGroup[] lightGroup;
	int star;
	float lerpTime;
	float waitForNewTimer;
	float waitForNewTimer2;
	
	void Start () {
		lightGroup = lightGroupParent.GetComponentsInChildren<CanvasGroup>();
		InvokeRepeating("ShineStar", 1, 8);
	}
	
	void Update () {
		waitForNewTimer = Random.Range(1f, 10f);
	}

	void ShineStar() {
		// The range gives 0 to 5, so lightGroup needs at least six entries.
		int rndm = Random.Range(0, 6);
		if (rndm == star) {
			ShineStar();
		} else {
			star = rndm;
			StartCoroutine(FadeLight(star));
		}
	}

	IEnumerator FadeLight(int canvasGroupNumber) {
		float aValue = 0;
		while (aValue < 1) {
			aValue += Time.deltaTime / 0.8f;
			lightGroup[canvasGroupNumber].alpha = Mathf.Lerp(0, 1, aValue);
			yield return null;
		}
		aValue = 0;
		while (aValue < 1) {
			aValue += Time.deltaTime / 0.8f;
			lightGroup[canvasGroupNumber].alpha = Mathf.Lerp(1, 0, aValue);
			yield return null;
		}
	}
}
