/*
 * Intro for each stage. It slides the GameoverText label in showing the scene name, then waits 1.3
 * seconds and a further 0.6 seconds. Next it slides the label off to the left, sets gameStarted,
 * enables controls and starts this object's AudioSource. Finally it removes itself.
 */
using UnityEngine;
using System.Collections;

public class GameStart : MonoBehaviour {
	
	private GameObject gameStartText;
	
	// Use this for initialization
	void Start () {
		gameStartText = GameObject.Find("GameoverText");
		gameStartText.guiText.text = Application.loadedLevelName;
		iTween.MoveTo(gameStartText, iTween.Hash("x", .5f, "y", .6f, "easeType", "easeOutExpo", "time", 1f));
		AudioManager._instance.PlayMenuSFX();
		StartCoroutine("DelayStart");
	}//end Start()
	
	IEnumerator DelayStart () {
		yield return new WaitForSeconds(1.3f);
		StartCoroutine("StartGame");
		StopCoroutine("DelayQuit");
	}
	
	IEnumerator StartGame () {
		yield return new WaitForSeconds(.6f);
		iTween.MoveTo(gameStartText, iTween.Hash("x", -1f, "y", .6f, "easeType", "easeInExpo", "time", 1f));
		GameController._instance.gameStarted = true;
		GameController._instance.disableControls = false;
		audio.Play();
		Destroy(this);
	}
	
}// end GameStart
