/*
 * Stage-complete screen added by GameController.Gameover. Start shows the cursor, borrows the
 * PauseMenu skin if one exists and slides in the GameoverText label. After 1.5 seconds DelayQuit
 * sets flags that Update turns into the main menu, playing one sound. OnGUI redraws whichever menu
 * currentMenu names on every GUI event, and the Retry and Return choices each open a yes/no
 * confirmation.
 */
using UnityEngine;
using System.Collections;

public class GameEnd : MonoBehaviour {
	/// <summary>
	/// With None selected, OnGUI draws nothing, which is the state before the delay finishes.
	/// </summary>
	enum Menu{
		None,
		Main,
		Restart,
		Quit
	};
	
	private GameObject gameoverText;
	
	private bool canQuit;
	private bool showMenu;

	private int score;

	private float windowWidth = 280;
	private float windowHeight = 320;
	
	private Menu currentMenu;
	private GUISkin newSkin;
	
	private PauseMenu pauseMenu;
	
	// Use this for initialization
	void Start () {
		Screen.showCursor = true;
		pauseMenu = gameObject.GetComponent<PauseMenu>();
		if(pauseMenu != null){
			newSkin = pauseMenu.newSkin;
		}
		gameoverText = GameObject.Find("GameoverText");
		gameoverText.guiText.text = "Stage Completed!";
		canQuit = false;
		iTween.MoveTo(gameoverText, iTween.Hash("x", .5f, "y", .6f, "easeType", "easeOutExpo", "time", 1f));
		StartCoroutine("DelayQuit");
	}// end Start()
	
	IEnumerator DelayQuit () {
		yield return new WaitForSeconds(1.5f);
		canQuit = true;
		showMenu = true;
		StopCoroutine("DelayQuit");
	}
	
	// Update is called once per frame
	void Update () {
		// showMenu is cleared right away, so the menu sound plays only once.
		if(showMenu){
			currentMenu = Menu.Main;
			AudioManager._instance.PlayMenuSFX();
			showMenu = false;
		}
		// For a new high score, the shown value counts up by 2 each frame toward the stored best.
		if(GameController._instance.highscore){
			if(score < PlayerPrefs.GetInt("highScore")){
				score += 2;
			}
		}
		if(canQuit){
			// SetGears(true) keeps the gears overlay rising toward the camera behind the menu.
			CameraBehaviour._instance.SetGears(true);
		}
	}// end Update()
	
	void OnGUI () {
		if(newSkin){
			GUI.skin = newSkin;
		}		
		switch(currentMenu){
		case Menu.Main:
			ShowGameOverMenu();
			break;			
		case Menu.Restart:
			ShowRestartMenu();
			break;			
		case Menu.Quit:
			ShowQuitMenu();
			break;
		}
	}
	
	void BuildWindow () {
		float boxWidth = 400;

		float boxX;
		float windowX;
		float windowY;
		
		// For example, a 1280-pixel-wide screen places the box at x = 440 and the button area at x
		// = 500.
		boxX = (Screen.width - boxWidth) / 2;
		windowX = (Screen.width - windowWidth) / 2;
		windowY = (Screen.height - windowHeight) / 2;
		
		if(GameController._instance.highscore){
			GUI.Box(new Rect (boxX, 0, boxWidth, Screen.height), "\nStage Completed\nNew Hi-Score: " + score);
		}else{
			GUI.Box(new Rect (boxX, 0, boxWidth, Screen.height), "\nStage Completed");
		}
	
		// This opens a layout area that every caller must close with GUILayout.EndArea.
		GUILayout.BeginArea(new Rect(windowX, windowY, windowWidth, windowHeight));
	}
	
	void ShowGameOverMenu () {
		BuildWindow();
		
		GUILayout.BeginVertical();
		
		//NEXTLEVEL
		if(Application.loadedLevel < Application.levelCount -2){
			if(GUILayout.Button("Next Stage")){
			AudioManager._instance.PlayClickSFX();
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		}
		
		//RESTART
		if(GUILayout.Button("Retry Stage")){
			AudioManager._instance.PlayClickSFX();
			currentMenu = Menu.Restart;
		}
		
		//MAIN
		if(GUILayout.Button("Return to Main")){
			AudioManager._instance.PlayClickSFX();
			currentMenu = Menu.Quit;
		}
		
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
	}
	
	void ShowQuitMenu () {
		BuildWindow();
		
		GUILayout.BeginVertical();
		
		GUILayout.Label("QUIT TO MAIN?\n");
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Yes")){
			AudioManager._instance.PlayClickSFX();
			currentMenu = Menu.None;
			// Leaving for the main menu clears the carried score.
			GameController.newScore = 0;
			Application.LoadLevel("MainMenu");
		}
		if(GUILayout.Button("No")){
			AudioManager._instance.PlayClickSFX();
			currentMenu = Menu.Main;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
	}
	
	void ShowRestartMenu () {
		BuildWindow();
		
		GUILayout.BeginVertical();
		
		GUILayout.Label("Restart Stage?\n");
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Yes")){
			AudioManager._instance.PlayClickSFX();
			// A retry also starts the stage from a score of zero.
			GameController.newScore = 0;
			Application.LoadLevel(Application.loadedLevel);
		}
		if(GUILayout.Button("No")){
			AudioManager._instance.PlayClickSFX();
			currentMenu = Menu.Main;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
	}

}// end GameEnd
