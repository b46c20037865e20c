/*
 * Shared movement for the boss and players. Move turns inputSpeed into horizontal motion. It stops
 * outward motion at x ±4.95, feeds the animator, and flips the sprite through localScale. It
 * clears isJumping once the body falls. Awake caches the animator and rigidbody that subclasses
 * use.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    public Animator anim { get; private set; }
    public Rigidbody2D rb { get; private set; }

    public float inputSpeed;

    public float moveSpeed = 2;

    public float speed;

    public bool facingRight = true;

    public bool isJumping;

    public bool canMove = true;

    // Use this for initialization
    private void Awake () {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    public void Move()
    {
        // For example, input 0.8 with moveSpeed 2 gives 1.6 units per second; a frozen character
        // gets 0 but keeps its input.
        speed = canMove ? inputSpeed * moveSpeed : 0;
        
        // dont go too far sideways
        if (!facingRight && speed < 0 && transform.position.x < -4.95f || facingRight && speed > 0 && transform.position.x > 4.95f)
            speed = 0;
        
        // Speed's sign carries direction; facing is shown only by the scale flip below, not by
        // rotation.
        transform.Translate(transform.right * speed * Time.deltaTime);
        anim.SetFloat("moveSpeed", Mathf.Abs(speed));

        // Facing follows the raw input, so a character at the edge can still turn around and walk
        // back in.
        if (canMove)
        {
            //fliprotation
            if (facingRight && inputSpeed < 0)
            {
                facingRight = false;
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (!facingRight && inputSpeed > 0)
            {
                facingRight = true;
                transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // A falling character counts as no longer jumping, which re-enables the jump checks in
        // Player.
        if(rb.velocity.y < 0)
            isJumping = false;
    }

}
