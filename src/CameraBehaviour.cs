/*
 * Camera that follows the player, staying xLimit (2) units ahead and yLimit (1.2) units above.
 * Horizontal movement is held between leftBound (-2) and rightBound. Vertically it snaps down when
 * the player drops and eases up to a saved spot after the player lands higher. Holding S pans it
 * down. While paused it raises a gears overlay. FindPlayer tweens the camera back to the player
 * and then re-enables controls.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour {
	
	public static CameraBehaviour _instance;
		
	public GameObject gears;
	public Transform player;
	private PlayerBehaviour _player;

	private float leftBound;
	public float rightBound;
	private float lowerBound = 0.2f;

	private float camPanSpeed = 5.5f;
	
	private bool trackUp;
	private Vector3 targetPos;
	private bool trackPlayer = true;
	private bool movingLeft;

	private float xLimit = 2;
	private float yLimit = 1.2f;
	
	
	void Awake(){
			_instance = this;
	}
	
	void Start(){
		// Reads the level width, which GameController sets in its Awake before any Start runs; for
		// example, a 40-column level gives a right bound of 25.
		rightBound = GameController._instance.levelLength - 15;
		leftBound = -2;
		
		Vector3 newCamPos = transform.position;
		if(player){
			_player = player.GetComponent<PlayerBehaviour>();
			newCamPos.x = player.position.x + xLimit;
			newCamPos.y = player.position.y + yLimit;
		}	
		transform.position = newCamPos;
	}// end Start()
	
	void Update () {
		if(GameController._instance.gameStarted){
			SetGears(PauseMenu.isPaused);
			// While controls are disabled, such as during the intro or a pause, the camera stops
			// following the player.
			trackPlayer = !GameController._instance.disableControls;
		}
		
		PlayerInputs();

		if(player != null && trackPlayer){
			TrackPlayer();
		}
			
		// When the grounded player stands more than 1 unit above the camera centre, the camera
		// saves the player's position and starts panning up toward it.
		if(player != null && (player.position.y - transform.position.y) > 1 && _player.onGround){
			trackUp = true;
			SaveTargetPosition();
		}
		// The upward pan ends when the whole-number parts match; for example, a target of 3.5
		// gives 4.7, which floors to 4, so a camera at 4.3 stops.
		if(Mathf.Floor(transform.position.y) == Mathf.Floor(targetPos.y + yLimit)){
			trackUp = false;
		}
	}
	
	void PlayerInputs(){
		if(Input.GetKey(KeyCode.A)){
			movingLeft = true;
		}
		if(Input.GetKey(KeyCode.D)){
			movingLeft = false;
		}
		if(Input.GetKey(KeyCode.S) && player != null && _player.onGround){
			LookDown();
		}
	}


	public void SetGears(bool toSet){
		Vector3 newPos = gears.transform.position;
		newPos.x = transform.position.x;
		
		if(toSet){
			if(newPos.y < transform.position.y){
				// While paused, the gears rise 1 unit per frame until they reach camera height;
				// otherwise they are parked 14 units below the camera.
				newPos.y += 1;
			}
		}else{
			newPos.y = transform.position.y - 14;
		}
		gears.transform.position = newPos;
	}

	void LookDown(){
		Vector3 newPos = transform.position;
		if(newPos.y > lowerBound){
			newPos.y -= camPanSpeed * Time.deltaTime;
		}
		transform.position = newPos;
	}
	
	void SaveTargetPosition () {
		targetPos = player.position;
	}	

	void TrackPlayer () {
		Vector3 newPos = transform.position;
		


		// If the camera is more than yLimit above the player, it snaps straight down, because a
		// Lerp with t = 1 returns followPos exactly.
		if(newPos.y > lowerBound && (newPos.y - player.position.y) > yLimit){
			Vector3 followPos = new Vector3(newPos.x, player.position.y + yLimit, newPos.z);
			newPos = Vector3.Lerp(newPos, followPos, 1);
			trackUp = false;
		}else if(trackUp){
			Vector3 followPos = new Vector3(newPos.x, targetPos.y + yLimit, newPos.z);
			newPos = Vector3.MoveTowards(newPos, followPos, camPanSpeed * Time.deltaTime);
		}

		
		//horizontal
		if(movingLeft){
			if(newPos.x > leftBound){
				// Moving left, the camera only moves once the player is 2 or more units left of
				// centre; for example, a player at 5 with the camera at 7.5 puts the camera at 7.
				if(player.position.x - newPos.x <= -xLimit){
					newPos.x = player.position.x + xLimit;
				}
			}
		}else{
			if(newPos.x < rightBound){
				// Moving right, the camera keeps the player exactly 2 units left of centre
				// whenever the player has not fallen behind that point.
				if(player.position.x - newPos.x >= -xLimit){
					newPos.x = player.position.x + xLimit;
				}
			}
		}
		transform.position = newPos;
	}// end TrackPlayer()
	
	public void FindPlayer () {
		AudioManager._instance.PlayPanningSFX();
		// After the one-second tween, iTween calls EnableControls by name, which is the only path
		// shown that reaches that method.
		iTween.MoveTo(gameObject, iTween.Hash("x", player.position.x + xLimit, "y", player.position.y + yLimit, "easeType", "easeOutExpo", "time", 1f, "oncomplete", "EnableControls"));		
	}
	void EnableControls () {
		trackPlayer = true;
		GameController._instance.disableControls = false;
	}
	
}// end CameraBehavior
