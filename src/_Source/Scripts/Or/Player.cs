/*
 * Shared player controller; subclasses set playerNumber in PlayerStart. Each frame it reads the
 * "Horizontal" axis plus the player number, drives the walk-sound loop, and calls Character.Move.
 * It adds extra gravity while airborne. Button 1 fires the action, subject to a cooldown, and
 * button 0 jumps. Grounding comes from contact with Ground-tagged colliders; PoundUp and
 * RemoveStar are entry points for other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : Character {
	public string playerNumber;

	[Header("player variables")]
	public int myScore = 0;
    public float jumpPower = 20;

    public bool grounded;
    private bool canPerformAction = true;
    public float actionCountDown = 5;

    private AudioSource mySource;

    private bool isWalking;
	public AudioSource jumpSource;
    public AudioSource actionSource;

    public AudioClip[] walkSounds;
    public Image starImg;
    public float maxX = 7;

    private void Start()
    {
        mySource = GetComponent<AudioSource>();
        PlayerStart();
    }

    public virtual void PlayerStart() { }

    private void Update()
    {
        inputSpeed = Input.GetAxis("Horizontal" + playerNumber);
		// Inputs between -0.4 and 0.4 count as zero and stop the walk sound. The coroutine is
		// started and stopped by name so that the stop matches it.
		if(inputSpeed > -0.4f && inputSpeed < 0.4f)
        {
            inputSpeed = 0;
            StopCoroutine("WalkSound");
            isWalking = false;
        }
        else if (!isWalking)
        {
            isWalking = true;
            StartCoroutine("WalkSound");
        }


        if (grounded)
            isJumping = false;
        
        Move();

        if(!grounded)
            rb.velocity += Vector2.down * 3 * Time.deltaTime;

        // The player number picks the controller, so player 1 reads "joystick 1 button 1".
        if (Input.GetKeyDown("joystick " + playerNumber + " button 1") && canPerformAction && canMove)
        {
            PlayerAction();
        }

        if (Input.GetKeyDown("joystick " + playerNumber + " button 0") && grounded && !isJumping && canMove)
        {
            // Requiring vertical speed under 1 blocks a second jump while the body is still
            // rising.
            if(rb.velocity.y < 1)
            {
                isJumping = true;
				jumpSource.volume = 0.5f;
                jumpSource.Play();

                rb.AddForce(transform.up * jumpPower);
            }
        }
    }

    public virtual void PlayerAction()
    {
        // The next action is allowed actionCountDown seconds later: 5 by default.
        canPerformAction = false;
        Invoke("ResetCanPerformAction", actionCountDown);
    }

    void ResetCanPerformAction()
    {
        canPerformAction = true;
    }

    /// <summary>
    /// Using Stay rather than Enter keeps grounded true for as long as contact lasts.
    /// </summary>
    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.transform.tag == "Ground")
            grounded = true;
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.transform.tag == "Ground")
            grounded = false;
    }

    public void PoundUp(int forceUp)
    {
        // Mid-jump, vertical speed is zeroed so the push does not stack on top of the jump.
        if (isJumping)
            rb.velocity = new Vector2(rb.velocity.x, 0);

        // Impulse is three times forceUp; for example, a damage of 2 pushes with 6.
        rb.AddForce(transform.up * forceUp * 3, ForceMode2D.Impulse);
        isJumping = true;
    }

    public void RemoveStar()
    {
		// The score never drops below 0, and the star flash shows only when a star is actually
		// lost.
		if (myScore > 0) {
			myScore--;
			StartCoroutine (VisibleStarRemoval ());
			GameManager.Instance.UpdateScore ();
		}
    }

    IEnumerator WalkSound()
    {
        while (isWalking)
        {
            // A random clip at volume 0.3 to 0.5 plays every half second while walking.
            int rndmIndx = Random.Range(0, walkSounds.Length);
            float rndmVolume = Random.Range(0.3f, 0.5f);
            mySource.volume = rndmVolume;
            mySource.PlayOneShot(walkSounds[rndmIndx]);

            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator VisibleStarRemoval()
    {
        float t = 0;
        Color startC = Color.white;
        Color endC = new Color(0.8f, 0f, 0, 1);
        // The star image tints toward red over about two seconds, then returns to white in about
        // one second.
        while(t < 1)
        {
            t += Time.deltaTime / 2;
            yield return 0;
            starImg.color = Color.Lerp(startC, endC, t);
        }

        t = 0;
        while (t < 1)
        {
            t += Time.deltaTime;
            yield return 0;
            starImg.color = Color.Lerp(endC, startC, t);
        }
    }
}
