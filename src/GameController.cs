/*
 * Builds and runs a stage. Awake picks a level grid by currentLevel and places a prefab for each
 * cell code. It sets levelLength, restores the carried score, places the player and adds GameStart
 * for the intro. Update handles pause, fullscreen and the score count-up. Gameover loads the
 * credits after the last level and otherwise adds the GameEnd menu.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	
	public static GameController _instance = null;
	
	public int currentLevel;
	private int finalLevel = 4;
	public Transform player;
	public Transform wall;
	public Transform floor;
	public Transform box;
	public Transform plankFlat;
	public Transform plankStand;
	public Transform spikes;
	public Transform star;
	public Transform smallStar;
	public Transform door;
	public Transform leftHinge;
	public Transform rightHinge;
	public Transform hint;
	public float levelLength;
	
	protected Vector3 startPoint = new Vector3(-4.2f, .2f, 0f);
	
	public bool gameStarted;
	public bool disableControls = true;
	
	protected int[][] level = new int[][]{};

	private int score;
	/// <summary>
	/// Static, so it survives Application.LoadLevel and carries the score from one stage to the
	/// next.
	/// </summary>
	public static int newScore;
	public GUIText  scoreText;
	public bool highscore;
	
	public Vector3 restartPoint;
	
	// Use this for initialization
	void Awake () {
		_instance = this;
		// The grid has to be chosen and built before levelLength is read from the width of its
		// first row.
		SetCurrentLevel();
		BuildLevel();
		levelLength = level[0].Length;
		
		score = newScore;
		// At zero the score label stays blank.
		scoreText.text = score > 0 ? score.ToString() : "";
		
		Screen.showCursor = false;
		if(player != null){
			player.position = startPoint;
			restartPoint = startPoint;
		}
		
		// GameStart plays the intro and is the component that sets gameStarted and enables
		// controls.
		gameObject.AddComponent<GameStart>();
		
		// Resets the hint numbering so that each loaded scene counts its hints from 1.
		HintBehaviour.hintCounter = 0;
	}// end Awake()
		
	// Update is called once per frame
	void Update () {
		if(!gameStarted){
			disableControls = true;
		}
		if(gameStarted && Input.GetKeyDown(KeyCode.Escape)){
			AudioManager._instance.PlayMenuSFX();
			PauseMenu.isPaused = !PauseMenu.isPaused;
			// These are flipped rather than set, so they rely on controls being enabled and the
			// cursor hidden whenever gameplay is unpaused.
			disableControls = !disableControls;
			Screen.showCursor = !Screen.showCursor;
		}
		if(gameStarted && Input.GetKeyDown (KeyCode.F2)){
			Screen.fullScreen =! Screen.fullScreen;
		}
		// The shown score climbs by 2 each frame until it reaches newScore; for example, going
		// from 0 to 4 shows 2 and then 4.
		if(score < newScore){
			score += 2;
			scoreText.text = score.ToString();
		}
	}// end Update()
	
	
	
	void SetCurrentLevel () {
		// Any value outside 1 to 4 falls back to level1.
		switch(currentLevel){
			case 1:
				level = AllLevels.level1;
				break;
			case 2:
				level = AllLevels.level2;
				break;
			case 3:
				level = AllLevels.level3;
				break;
			case 4:
				level = AllLevels.level4;
				break;
			default:
				level = AllLevels.level1;
				break;
		}
	}// end SetCurrentLevel()
	
	
	void BuildLevel () {
		GameObject dynamicObjects = GameObject.Find("DynamicObjects");
		Transform newObject = null;
		
		for(int i = 0; i < level.Length; i++){
			for(int j = 0; j < level[i].Length; j++){
				switch(level[i][j]){
				case 0:	newObject = null; 
					break;
				case 1:	newObject = wall; 
					break;
				case 2:	newObject = box;
					break;
				case 3:	newObject = plankFlat;	
					break;
				case 4:	newObject = plankStand;
					break;
				case 5:	newObject = spikes;	
					break;
				case 6:	newObject = star; 
					break;
				case 7:	newObject = smallStar;	
					break;
				case 8:	newObject = floor;	
					break;
				case 9:	newObject = door;	
					break;
				case 10:newObject = leftHinge; 
					break;
				case 11:newObject = rightHinge;
					break;
				case 12:newObject = hint;
					break;
				default:newObject = null;
					break;
				}
				
				if(newObject != null){
					// Row i and column j map to x = j - 8 and y = rows - i - 5.5, so row 0 is the
					// top; in a 10-row grid, cell [0][0] lands at (-8, 4.5).
					Transform clone = Instantiate(newObject, new Vector3((j - 8), level.Length -i - 5.5f, 0), Quaternion.identity) as Transform;
					if(newObject != player)
					clone.parent = dynamicObjects.transform;
				}
				
			}// end j
		}// end i
		
	}// end BuildLevel()


	public void RestartLevel () {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void Gameover () {
		disableControls = true;
		gameStarted = false;
		PlayerBehaviour.deathCounter = 0;
		// On the final level the fade object fades in and the credits load after 2 seconds; any
		// other level shows the GameEnd menu.
		if(currentLevel == finalLevel){
			StartCoroutine("DelayCredits");
			FadeDestroy._instance.FadeIn();
		}else{
			gameObject.AddComponent<GameEnd>();
		}
	}
	
	IEnumerator DelayCredits () {
		yield return new WaitForSeconds(2);		
		Application.LoadLevel("FinalCredits");
	}

	public void AddScore (int points) {
		newScore += points;
		// GetInt returns 0 for a missing key, so the first positive score always sets a high
		// score.
		if(newScore > PlayerPrefs.GetInt("highScore")){
			PlayerPrefs.SetInt("highScore", newScore);
			highscore = true;
		}
	}


	
}// end GameController
