/*
 * Player 1's character. Its action works only when grounded and randomly picks one of two
 * variants, each with its own sound and animation. Variant 0 places the mushroom on the mirrored
 * side of the offset. Movement is frozen during the action. After 0.5 s a ray is cast toward the
 * spot, and a mushroom spawns only if nothing in lm is hit. Movement returns after actionStunTime
 * in total.
 */
using System.Collections;
using UnityEngine;

public class Mushroomer : Player {
	[Header("mushroom variables:")]

	public GameObject mushroomPrefab;
	public Vector3 mushroomOffset;

	public LayerMask lm;
	public float actionStunTime = 1.3f;
	public float raycastL = 0.6f;
	public AudioClip[] vomitSounds;
	public AudioClip[] fartSounds;

	public override void PlayerStart(){
		playerNumber = "1";
	}

	public override void PlayerAction(){
		if (grounded) {
			base.PlayerAction ();
			StartCoroutine (MushRoomAction ());
		}
	}

	public IEnumerator MushRoomAction(){
		int actionId = Random.Range (0, 2);
		Vector3 mushroomExtra = mushroomOffset;
		// Scaling by localScale.x makes the offset follow facing. For example, offset x 0.5 facing
		// left gives -0.5, and variant 0 flips that back to 0.5.
		mushroomExtra.x *= transform.localScale.x;
		if (actionId == 0)
			mushroomExtra.x *= -1;

		PlaySound (actionId);
		Vector2 mushroomPos = transform.position + mushroomExtra;

		anim.SetBool ("action" + actionId, true);
		canMove = false;
		
		yield return new WaitForSeconds (0.5f);
		anim.SetBool ("action" + actionId, false);

		Vector2 rayStart = new Vector2 (transform.position.x, mushroomPos.y);
		Vector2 mushroomDir = new Vector2 (raycastL, 0);
		// The ray points toward whichever side the mushroom would go.
		if (mushroomExtra.x < 0)
			mushroomDir.x *= -1;
		Debug.DrawRay (rayStart, mushroomDir, Color.red, raycastL);
		RaycastHit2D hit = Physics2D.Raycast (rayStart, mushroomDir, raycastL, lm);

		if (hit.collider != null) {
			// Both branches wait the remainder, so the stun totals actionStunTime: 1.3 s by
			// default.
			yield return new WaitForSeconds (actionStunTime-0.5f);
			canMove = true;
			yield break;
		}

		Instantiate (mushroomPrefab, mushroomPos, Quaternion.identity);

		yield return new WaitForSeconds (actionStunTime-0.5f);
		canMove = true;
	}

	void PlaySound(int actionId){
		float playTime = 0;
		AudioClip clip = null;
		if (actionId == 0) {
			// The fixed ranges need at least four fart clips and three vomit clips.
			int rndmInt = Random.Range (0, 4);
			clip = fartSounds [rndmInt];
			playTime = 0.7f;
		} else {
			int rndmInt = Random.Range (0, 3);
			clip = vomitSounds [rndmInt];
		}
		// The clip is assigned before the invoke fires. Fart sounds start 0.7 s later; vomit
		// sounds start with no set delay.
		Invoke ("PlayIt", playTime);
		actionSource.clip = clip;
	}

	void PlayIt(){
		actionSource.Play ();
	}
}
