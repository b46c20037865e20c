/*
 * Runs game flow as a singleton. Controller buttons start, restart, end or quit through
 * MenuManager. Stars tagged Star are gathered into a list; NextStar activates a random one and
 * removes it from the list. The round ends, through LevelEnd and the menu's RoundEnd, when the
 * list runs out or either score reaches 5. Pickup and Player call UpdateScore and NextStar as
 * scores change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    private static GameManager _instance;

	MenuManager menuManager;
    public static GameManager Instance { get { return _instance; } set { _instance = value; } }

    public Player player1;
    public Player player2;

    public Text pl1Text;
    public Text pl2Text;

    public GameObject starsPrefab;
    public GameObject starsParent;

    public List<Animator> stars = new List<Animator>();
    public BossState bossState { get; set; }

    public bool gameStarted;

    void Awake(){
		menuManager = GetComponent<MenuManager> ();
        // The coroutine runs synchronously up to its first yield, so on startup the star search
        // happens one frame later.
        StartCoroutine(StarSetup());
        UpdateScore();
        bossState = BossState.healthy;
        Instance = this;
    }

    public IEnumerator StarSetup(bool instantiateStars = false) {
        if (instantiateStars)
        {
            // On restart, the old star parent and the stars still waiting in the list are
            // destroyed, and a fresh prefab replaces them.
            Destroy(starsParent);
			starsParent = Instantiate(starsPrefab);

            foreach (Animator a in stars)
                Destroy(a.gameObject);

            stars.Clear();
        }

		yield return 0; // hack, object instance not right away destroyed :s

		GameObject[] starsGos = GameObject.FindGameObjectsWithTag ("Star");

		for (int i = 0; i < starsGos.Length; i++) {
			stars.Add (starsGos [i].GetComponent<Animator> ());
		}
		print ("stars setup, " + stars.Count + " stars");

        // On restart, the first star is activated only after the list has been rebuilt.
        if (instantiateStars)
            NextStar();
    }

    private void Update()
    {
		// A starts from the main menu, or zeroes both scores and restarts from the restart menu. X
		// ends the game from the restart menu. Joystick button 7 reloads scene 0 during play and
		// quits the application otherwise.
		if (Input.GetButtonDown ("A")) {
			if (menuManager.currentMenuState == MenuState.mainMenu) {
				menuManager.Play ();
				gameStarted = true;
				print (Time.time);
				NextStar ();
			} else if (menuManager.currentMenuState == MenuState.restartMenu) {
				player1.myScore = 0;
				player2.myScore = 0;
				UpdateScore ();
				StartCoroutine (menuManager.Restart ());
			}
		} else if (Input.GetButtonDown ("X")) {
			if (menuManager.currentMenuState == MenuState.restartMenu) {
				StartCoroutine (menuManager.GameEnd ());
			}
		} else if (Input.GetKeyDown ("joystick button 7")) {
			if (menuManager.currentMenuState == MenuState.playing) {
				SceneManager.LoadScene (0);
			} else 
				Application.Quit ();
		}
    }

    public void NextStar() {
		// Stars are handed out only while the menu state is playing.
		if (menuManager.currentMenuState == MenuState.playing) {
			if (stars.Count > 0) {
				int rndmInt = UnityEngine.Random.Range (0, stars.Count);
				Animator ani = stars [rndmInt];
				ani.SetBool ("grow", true);
				ani.GetComponent<Star> ().Activate ();
				// Removing the picked star means each star is activated at most once per round.
				stars.Remove (stars [rndmInt]);
			} else {
				LevelEnd ();
			}
		}
    }

    public void UpdateScore()
    {
        pl1Text.text = "x" + player1.myScore;
        pl2Text.text = "x" + player2.myScore;

        // A score of exactly 5 ends the round, even if stars remain.
        if (player1.myScore == 5 || player2.myScore == 5)
            LevelEnd();
    }

    void LevelEnd()
    {
        // Equal scores leave winner at 0, which the audio manager treats as no win sound.
        int winner = 0;
        if (player1.myScore > player2.myScore)
            winner = 1;
        else if (player1.myScore < player2.myScore)
            winner = 2;
        StartCoroutine(menuManager.RoundEnd(winner));
    }
}
