/*
 * Player child collider that collects stars. On touching a Star-tagged object it plays a sound and
 * retags the object Respawn, so the game manager's tag search no longer finds it. It removes the
 * Star component, adds a point, and fades the star out over about a second. It then destroys the
 * star and asks for the next one.
 */
using System.Collections;
using UnityEngine;

public class Pickup : MonoBehaviour {

	private Player player;
	AudioSource mySource;

	void Start()
	{
		mySource = GetComponent<AudioSource> ();
		player = transform.parent.GetComponent<Player> ();
	}

	IEnumerator OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Star") {
			mySource.Play ();
			other.tag = "Respawn";
			Destroy (other.GetComponent<Star> ());
			player.myScore++;
			GameManager.Instance.UpdateScore ();

			SpriteRenderer renderer = other.GetComponent<SpriteRenderer> ();
			float t = 1;
			while (t > 0) {
				t -= Time.deltaTime;
				yield return 0;
				renderer.color = new Color (0, 0, 0, t);
			}
			yield return 0;
			Destroy (other.gameObject);
			GameManager.Instance.NextStar ();
		}
	}

}
