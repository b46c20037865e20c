/*
 * Gives each rock a random scale from 1 to 1.8 and a 15-second lifetime, and plays its explosion
 * on any collision. Hitting a Player also plays the hit sound with random pitch and volume,
 * removes a star from that player, and hides the rock for 3 seconds before DestroySelf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rock : MonoBehaviour {
	private AudioSource mySource;
	public ParticleSystem explodeP;
	public ParticleSystem trailP;

	void Start () {
		mySource = GetComponent<AudioSource>();
		Invoke("DestroySelf", 15);
		float sizeRndm = UnityEngine.Random.Range(1, 1.8f);
		transform.localScale = new Vector3(sizeRndm, sizeRndm, 1);
	}

	IEnumerator OnCollisionEnter2D(Collision2D coll) {
		explodeP.Play ();

		if (coll.transform.tag == "Player") {
			float rndmPitch = UnityEngine.Random.Range(0.9f, 1.1f);
			float rndmVolume = UnityEngine.Random.Range(0.8f, 1);

			mySource.pitch = rndmPitch;
			mySource.volume = rndmVolume;
			mySource.Play ();
			print(mySource.isPlaying);

			Player pl = coll.transform.GetComponent<Player>();
			pl.RemoveStar();
			Destroy(GetComponent<Rigidbody2D>());
			Destroy(GetComponent<Collider2D>());
			Destroy(GetComponent<SpriteRenderer>());

			yield return new WaitForSeconds(3);

			DestroySelf();
		} else {
			DestroySelf();
		}
		yield return 0; 
	}

	void DestroySelf() {
		trailP.Stop();
		Destroy(GetComponent<Collider2D>());
		Destroy(GetComponent<SpriteRenderer>());
		Destroy(GetComponent<Rigidbody2D>());
		// DestroySelf has already stopped the trail and removed physics and rendering, and the
		// 2-second delay keeps the object alive while the trail fades.
		Invoke("DestroyLater", 2);
	}
	void DestroyLater() {
		Destroy(gameObject);
	}
}
