/*
 * Drives the menu flow. After startup a white overlay fades into the main menu, Play swaps the
 * main menu for the game UI, and RoundEnd shows the winner in the restart menu. Restart then
 * resumes play, and GameEnd reloads scene 0. currentMenuState records the stage, and
 * canTriggerNextState holds back Restart and GameEnd until RoundEnd's four-second sequence ends.
 * Fades run as parallel coroutines, and each fade-in waits one second so that it follows the
 * matching fade-out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public enum MenuState {
	overlay,
	mainMenu,
	playing,
	restartMenu
}

public class MenuManager : MonoBehaviour {

	public MenuState currentMenuState;
	public Image overlayImg;
	public CanvasGroup mainMenu;
	public CanvasGroup gameUI;
	public CanvasGroup restartMenu;
	public Text winnerText;
	public GameObject[] winners;
	public bool canTriggerNextState;

	AudioManager audioManager;
	public AudioSource musicSource;

	void Start () {
		mainMenu.alpha = 1;
		gameUI.alpha = 0;
		audioManager = GetComponent<AudioManager>();
		StartCoroutine(GGJFadeOut());
	}

	public IEnumerator GGJFadeOut() {
		overlayImg.color = Color.white;
		yield return new WaitForSeconds(2);
		overlayImg.CrossFadeAlpha(0, 1, false);
		yield return new WaitForSeconds(1);
		currentMenuState = MenuState.mainMenu;
	}

	public void Play() {
		currentMenuState = MenuState.playing;
		StartCoroutine(LerpCVAlphaOut(mainMenu));
		StartCoroutine(LerpCVAlphaIn(gameUI));
	}

	public IEnumerator RoundEnd(int winner) {
		canTriggerNextState = false;
		currentMenuState = MenuState.restartMenu;
		StartCoroutine(DecreaseMusic());
		StartCoroutine(LerpCVAlphaOut(gameUI));
		StartCoroutine(LerpCVAlphaIn(restartMenu));
		// Only the winners entry at index winner is shown, so a draw, winner 0, shows winners[0].
		for (int i = 0; i < winners.Length; i++) {
			if (i == winner) {
				winners[i].SetActive(true);
			} else {
				winners[i].SetActive(false);
			}
		}
		if (winner == 0) {
			winnerText.text = "Draw!";
		} else {
			winnerText.text = "Player " + winner + " has won!";
		}
		yield return new WaitForSeconds(2);
		audioManager.EndLevel(winner);
		yield return new WaitForSeconds(2);
		canTriggerNextState = true;
	}

	public IEnumerator Restart() {
		if (canTriggerNextState) {
			StartCoroutine(IncreaseMusic());
			currentMenuState = MenuState.playing;
			canTriggerNextState = false;
			StartCoroutine(LerpCVAlphaOut(restartMenu));
			StartCoroutine(LerpCVAlphaIn(gameUI));
			// Restart stays locked through the two-second cross-fade, and only then are new stars
			// set up.
			yield return new WaitForSeconds(2);
			canTriggerNextState = true;
			StartCoroutine(GameManager.Instance.StarSetup(true));
		}
		yield return 0;
	}

	public IEnumerator GameEnd() {
		if (canTriggerNextState) {
			canTriggerNextState = false;
			StartCoroutine(LerpCVAlphaOut(restartMenu));
			yield return new WaitForSeconds(1);
			SceneManager.LoadScene(0);
			canTriggerNextState = true;
		}
		yield return 0;
	}

	/// <summary>
	/// Alpha rises by one unit per second, so after the one-second wait the fade takes about one
	/// second.
	/// </summary>
	IEnumerator LerpCVAlphaIn(CanvasGroup cvGroup) {
		yield return new WaitForSeconds(1);
		float aValue = 0;
		while (aValue < 1)
		{
			aValue += Time.deltaTime;
			cvGroup.alpha = aValue;
			yield return null;
		}
	}

	IEnumerator LerpCVAlphaOut(CanvasGroup cvGroup) {
		float aValue = 1;
		while (aValue > 0)
		{
			aValue -= Time.deltaTime;
			cvGroup.alpha = aValue;
			yield return null;
		}
	}

	IEnumerator DecreaseMusic() {
		float volumeValue = 1;
		// At half a unit per second the volume falls from 1 to 0.2 in about 1.6 seconds, and
		// IncreaseMusic reverses this.
		while (volumeValue > 0.2f) {
			volumeValue -= Time.deltaTime * 0.5f;
			musicSource.volume = volumeValue;
			yield return null;
		}
	}

	IEnumerator IncreaseMusic() {
		float volumeValue = 0.2f;
		while (volumeValue < 1) {
			volumeValue += Time.deltaTime * 0.5f;
			musicSource.volume = volumeValue;
			yield return null;
		}
	}
}
