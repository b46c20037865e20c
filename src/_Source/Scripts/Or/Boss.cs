/*
 * Drives the boss on a timeline measured from the moment the game starts. After enableWaitTime
 * seconds the rigidbody stops being kinematic, so the boss falls; landing on Ground plays the drop
 * effects. From 45 seconds on it pounds: the first pound is immediate, then one is attempted every
 * waitForPoundTime seconds. Each pound animates, plays sounds, fires the fist particles, starts a
 * GroundShaker wave, shakes the camera and drops rocks. The tuba particle fires again once at 153
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class Boss : Character{

	public CameraManager cam;

	public GameObject rockPrefab;
	GroundShaker shakerScript;
	ParticleSystem fistParticle1, fistParticle2;
	bool isSmashing;

	AudioSource mySource;
	public AudioClip dropDown;
	public AudioClip groundImpact;

	[Header("boss variables:")]
	public float waitForPoundTime = 2f;
	float maxRockX = 5.2f;
	public float enableWaitTime = 34;

	/// <summary>
	/// Before the game starts this reads 0, so none of the time thresholds in Update can fire
	/// early.
	/// </summary>
	float currentT{ get{ if (gameStarted) { return Time.time - startT; } else { return 0;}} }
	float startT;
	public ParticleSystem tubaParticle;
	bool playedSecondTime;
	bool gameStarted;
	public AudioClip[] groundWaves;

	void Start(){
		mySource = GetComponent<AudioSource> ();
		shakerScript = GetComponent<GroundShaker> ();
		fistParticle1 = GameObject.Find ("FistParticle1").GetComponent<ParticleSystem> ();
		fistParticle2 = GameObject.Find ("FistParticle2").GetComponent<ParticleSystem> ();
	}

	void EnableSelf(){
		GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	void Update(){
		// The local gameStarted flag latches, so the start time is recorded and EnableSelf
		// scheduled just once.
		if (GameManager.Instance.gameStarted && !gameStarted) {
			startT = Time.time;
			gameStarted = true;
			Invoke ("EnableSelf", enableWaitTime);
		}
		
		// isSmashing latches, so InvokeRepeating is registered only once.
		if (currentT >= 45 && !isSmashing) {
			isSmashing = true;
			
			anim.SetBool ("pound", true);
			StartCoroutine (ShakeRocksDown ());
			InvokeRepeating ("Pound", waitForPoundTime, waitForPoundTime);
		}

		if (!playedSecondTime && currentT >= 153) {
			playedSecondTime = true;
			tubaParticle.Play ();
		}
	}

	void Pound()
	{
		// Each repeat pounds with 60% chance.
		if (Random.Range (0f, 1f) < 0.6f) {
			anim.SetBool ("pound", true);
			StartCoroutine (ShakeRocksDown ());
		}
	}

	IEnumerator ShakeRocksDown()
	{
		// Waiting one frame lets the animator see pound set to true before it is cleared.
		yield return null;
		anim.SetBool ("pound", false);

		yield return new WaitForSeconds (0.4f);
		int rndmInt = Random.Range (0, groundWaves.Length);
		mySource.PlayOneShot (groundWaves [rndmInt]);

		fistParticle1.Play ();
		fistParticle2.Play ();

		shakerScript.ShakeIt ();
		cam.ShakeScreen (1);
		mySource.PlayOneShot (groundImpact);
		
		for (int i = 0; i < 2; i++) {
			yield return new WaitForSeconds (Random.Range (0, 1f));
			// Random.Range with ints excludes the maximum, so this is 1 and each of the two passes
			// drops one rock.
			int rndmWaveStrength = Random.Range (1, 2);
			for (int j = 0; j < rndmWaveStrength; j++) {
				// Rocks spawn at height 6.5 anywhere between -maxRockX and maxRockX.
				Vector3 rockPos = new Vector3 (Random.Range (-maxRockX, maxRockX), 6.5f, 0);
				Instantiate (rockPrefab, rockPos, Quaternion.identity);
			}
		}

	}

	void  OnCollisionEnter2D(Collision2D coll){
		if (coll.transform.tag == "Ground") {
			tubaParticle.Play ();
			mySource.PlayOneShot (dropDown);
			fistParticle1.Play ();
			fistParticle2.Play ();
		}
	}
}
