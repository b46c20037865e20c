/*
 * On a space press, sets CanStamp on the fist animator, then after a delay on both wave animators,
 * and ignores further presses until a cooldown ends. Start looks up the three animators by object
 * name, and the FistDelay coroutine owns the canRefist lock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FistEffects : MonoBehaviour {
	private Animator wave1Animator;
	private Animator wave2Animator;
	private Animator fistAnimator;
	public float waveDelay;
	bool canRefist = true;
	public float canReFistTime;

	void Start () 
	{
		wave1Animator = GameObject.Find("Animator1").GetComponent<Animator>();
		wave2Animator = GameObject.Find("Animator2").GetComponent<Animator>();
		fistAnimator = GameObject.Find("Animator3").GetComponent<Animator>();
	}

	void Update () 
	{
		if (Input.GetKeyDown("space") && canRefist == true) {
			StartCoroutine(FistDelay());
		}
	}

	IEnumerator FistDelay()
	{
		canRefist = false;
		fistAnimator.SetBool("CanStamp", true);
		// The flag stays true for one frame so the animator can read it before it is cleared.
		yield return null;
		fistAnimator.SetBool("CanStamp", false);

		yield return new WaitForSeconds(0.05f);
		yield return new WaitForSeconds(waveDelay);

		wave1Animator.SetBool("CanStamp", true);
		wave2Animator.SetBool("CanStamp", true);
		yield return null;
		wave1Animator.SetBool("CanStamp", false);
		wave2Animator.SetBool("CanStamp", false);

		// The total lock is one frame, 0.05 seconds plus waveDelay, one more frame, then
		// canReFistTime.
		yield return new WaitForSeconds(canReFistTime);
		canRefist = true;
	}
}
