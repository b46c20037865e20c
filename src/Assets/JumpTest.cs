/*
 * Pressing F pushes the Rigidbody2D up with a force of 300, then plays two particle systems, found
 * by name in Start, jumpWaitTime seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpTest : MonoBehaviour {
	private Rigidbody2D rb;
	private ParticleSystem jumpParticle1;
	private ParticleSystem jumpParticle2;
	public float jumpWaitTime;

	void Start () 
	{
		rb = GetComponent<Rigidbody2D>();
		jumpParticle1 = GameObject.Find("JumpParticle1").GetComponent<ParticleSystem>();
		jumpParticle2 = GameObject.Find("JumpParticle2").GetComponent<ParticleSystem>();
	}

	void Update () {
		// No lock exists, so each press adds another push and another coroutine.
		if (Input.GetKeyDown(KeyCode.F)) {
			StartCoroutine(JumpStuff());
		}
	}

	IEnumerator JumpStuff()
	{
		rb.AddForce(new Vector2(0f,100f) * 3f);
		yield return new WaitForSeconds(jumpWaitTime);
		jumpParticle1.Play();
		jumpParticle2.Play();
	}
}
