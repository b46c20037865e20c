/*
 * Player 2's character. Its action starts the tuba animation. After 0.23 s it plays a random tuba
 * sound and the dash particle. It then pushes itself one way and every tracked rock the opposite
 * way, with signs flipped by facing. Rocks are tracked while they overlap its trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tuba : Player {

	public Transform tubaObj;
	public AudioClip[] tubaSounds;

	public ParticleSystem dashParticle;

	[Header("tuba variables:")]
	public int blowBackForce = 3;
	public float blowForwardForce = 3.5f;
	List<Rigidbody2D> pushableRockRBs = new List<Rigidbody2D>();
	
	public override void PlayerStart()
	{
        playerNumber = "2";
	}

	public override void PlayerAction()
	{
		base.PlayerAction();
		StartCoroutine(PlayOverTime());
	}

	IEnumerator PlayOverTime(){
        anim.SetBool("playTuba", true);
        
        yield return new WaitForSeconds(0.23f);
        anim.SetBool("playTuba", false);

        int rndmInt = Random.Range (0, tubaSounds.Length);
        actionSource.PlayOneShot(tubaSounds[rndmInt]);
        dashParticle.Play();
        // localScale.x is -1 when facing left, which reverses both pushes.
        rb.AddForce (transform.right * transform.localScale.x * blowBackForce, ForceMode2D.Impulse);

        // Iterating a copy lets destroyed rocks, which compare equal to null, be removed from the
        // list during the loop.
        foreach(Rigidbody2D rockRB in pushableRockRBs.ToArray()){
            if (rockRB == null)
            {
                pushableRockRBs.Remove(rockRB);
                continue;
            }
			rockRB.AddForce (-transform.right * transform.localScale.x * blowForwardForce, ForceMode2D.Impulse);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Rock") {
			Rigidbody2D rb = other.transform.GetComponent<Rigidbody2D> ();
			// The Contains check keeps a rock from being listed twice and pushed twice.
			if (!pushableRockRBs.Contains (rb))
				pushableRockRBs.Add (other.GetComponent<Rigidbody2D>());
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if (other.tag == "Rock") {
			Rigidbody2D rb = other.transform.GetComponent<Rigidbody2D> ();
			if (pushableRockRBs.Contains (rb))
				pushableRockRBs.Remove (other.GetComponent<Rigidbody2D>());
		}
	}
}
