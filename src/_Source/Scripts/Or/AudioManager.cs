/*
 * Plays the game's music. Once the game manager reports the game has started, it fades the source
 * volume up over about five seconds while the source's preset clip plays. When that clip stops, it
 * swaps to themeSong and loops it. The state enum makes each of these steps run only once.
 * EndLevel adds a one-shot win sound on top of the music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour {

    AudioSource mySource;
    public AudioClip themeSong;
    public enum AudioState { none, started, themeSong }
    public AudioState currentAudio;
    public AudioClip[] winSounds;


    void Start () {
        mySource = GetComponent<AudioSource>();
    }

	void Update () {
        if (GameManager.Instance.gameStarted)
        {
            if (currentAudio == AudioState.none)
            {
                StartCoroutine(LerpAudioIn());
                currentAudio = AudioState.started;
                mySource.Play();
            }
            else if (!mySource.isPlaying && currentAudio == AudioState.started)
            {
                currentAudio = AudioState.themeSong;
                mySource.clip = themeSong;
                mySource.Play();
                mySource.loop = true;
            }
        }
    }

    public void EndLevel(int winner)
    {
        if(winner > 0)
        {
            // Winner 1 plays winSounds[0] and winner 2 plays winSounds[1]; 0, a draw, plays
            // nothing.
            mySource.PlayOneShot(winSounds[winner - 1]);
        }
    }

    IEnumerator LerpAudioIn()
    {
        float t = 0;
        while (t < 1)
        {
            // Dividing by 5 makes t reach 1 after about five seconds of frames; volume follows t
            // linearly.
            t += Time.deltaTime / 5;
            mySource.volume = t;
            yield return 0;
        }
    }

}
