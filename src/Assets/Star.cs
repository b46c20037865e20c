/*
 * A star stays inert until Activate. One second later it plays a random star sound, and after
 * another second it enables its particles and collider and turns on physics. Update keeps it from
 * falling below y -4.1 by resetting it to -4.09. Four seconds after any collision the Star and
 * ParticleSystem components are destroyed, and a Ground hit first stops the particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Star : MonoBehaviour {

	ParticleSystem starParticle;
	private AudioSource mySource;
	public AudioClip[] starSound;

	void Awake () {
		mySource = GetComponent<AudioSource>();
		starParticle = transform.GetComponentInChildren<ParticleSystem>();
		starParticle.gameObject.SetActive(false);
	}
	
	public void Activate () {
		StartCoroutine(ActivateAfterGrow());
	}

	void Update () {
		if (transform.position.y < -4.1f) {
			transform.position = new Vector3(transform.position.x, -4.09f, 0);
		}
	}

	IEnumerator ActivateAfterGrow() {
		yield return new WaitForSeconds(1);
		int rndmInt = Random.Range(0, starSound.Length);
		mySource.PlayOneShot(starSound[rndmInt]);
		yield return new WaitForSeconds(1);
		starParticle.gameObject.SetActive(true);
		GetComponent<Collider2D>().enabled = true;
		GetComponent<Rigidbody2D>().isKinematic = false;
	}

	IEnumerator OnCollisionEnter2D(Collision2D coll) {
		if (coll.transform.tag == "Ground") {
			starParticle.Stop();
		}
		yield return new WaitForSeconds(4);
		Destroy(this);
		Destroy(starParticle);
		yield return null;
	}
}
