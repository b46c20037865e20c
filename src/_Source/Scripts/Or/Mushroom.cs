/*
 * A placed mushroom that fades away after waitForDestroyTime seconds. When a pickup collider whose
 * parent's name ends in "2" enters it, the mushroom poisons that character once. It plays a
 * randomly pitched sound, freezes the character, and tints it green for 2.5 seconds. It then
 * restores the character and starts its own fade.
 */
using System.Collections;
using UnityEngine;

public class Mushroom : MonoBehaviour {

    AudioSource mySource;
    public float jumpPower = 400;
    public float waitForDestroyTime = 7;
    private bool canPoison = true;

    void Start()
    {
        mySource = GetComponent<AudioSource>();
        Invoke("DestroyOverTime", waitForDestroyTime);
    }

    /// <summary>
    /// Unity lets trigger callbacks be coroutines, which allows the 2.5 second wait inside the hit
    /// handling.
    /// </summary>
    IEnumerator OnTriggerEnter2D(Collider2D coll) {
        if(coll.transform.name == "pickup")
        {
            if (coll.transform.parent.name.EndsWith("2") && canPoison)
            {
                float rndmPitch = Random.Range(0.9f, 1.1f);
                float rndmVolume = Random.Range(0.8f, 1f);
                mySource.pitch = rndmPitch;
                mySource.volume = rndmVolume;
                mySource.Play();

                // Clearing canPoison first stops a second hit from starting while this one waits.
                canPoison = false;
                Character character = coll.transform.parent.GetComponent<Character>();
                character.canMove = false;

                // The mushroom becomes a solid collider for the rest of its life.
                GetComponent<Collider2D>().isTrigger = false;
                SpriteRenderer renderer = coll.transform.parent.GetComponent<SpriteRenderer>();
                renderer.color = new Color(0, 0.6f, 0, 1);
                yield return new WaitForSeconds(2.5f);
                renderer.color = Color.white;
                character.canMove = true;
                DestroyOverTime();
            }
        }
        yield return 0;
    }

    void DestroyOverTime()
    {
        StartCoroutine(DestroyFader());
    }

    IEnumerator DestroyFader()
    {
        GetComponent<Collider2D>().isTrigger = false;
        float t = 1;
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        // Alpha falls from 1 to 0 over about one second. The mushroom stays invisible for 3 more
        // seconds before the object is destroyed.
        while (t > 0)
        {
            t -= Time.deltaTime;
            renderer.color = new Color(1, 1, 1, t);
            yield return 0;
        }
        renderer.color = Color.clear;
        canPoison = false;
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
