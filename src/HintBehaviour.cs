/*
 * Floating hint marker. On Start it hides the shared HintText label and takes the next number from
 * the static hintCounter. It then bobs forever through two iTween callbacks that call each other.
 * When the object named "Player" enters its trigger, it shows the text for its number and plays a
 * sound; leaving hides the label again.
 */
using UnityEngine;

public class HintBehaviour : MonoBehaviour {
	
	/// <summary>
	/// GameController.Awake resets this to 0, so hints are numbered in the order their Start
	/// methods run in each scene.
	/// </summary>
	public static int hintCounter = 0;
	private int myCounter;
	
	private GUIText hintText;
	
	private bool hintShowing;
	// Use this for initialization
	void Start () {
		hintText = GameObject.Find("HintText").GetComponent<GUIText>();
		if(hintText == null){
			return;
		}
		iTween.FadeTo(hintText.gameObject, iTween.Hash("alpha", 0, "time", 0.8f,"easeType", "easeOutExpo"));
		
		hintCounter++;
		// For example, the third hint to start gets 3 and shows "Watch out for spikes!".
		myCounter = hintCounter;
		MoveUp();
	}
	
	void MoveUp () {
		// Each half-move shifts the marker 0.5 units in 1.5 seconds, and its completion starts the
		// opposite move.
		iTween.MoveBy(gameObject, iTween.Hash("y", .5f, "time", 1.5f, "easeType", "easeOutExpo", "oncomplete", "MoveDown"));
	}
	void MoveDown () {
		iTween.MoveBy(gameObject, iTween.Hash("y", -.5f, "time", 1.5f, "easeType", "easeInExpo", "oncomplete", "MoveUp"));
	}
	
	void OnTriggerEnter2D (Collider2D collider) {
		// hintShowing stops the hint from being set again while it is already on screen.
		if(collider.gameObject.name == "Player" && !hintShowing){
			
			AudioManager._instance.PlayHintSFX();
			SetHint(myCounter);
		}
	}
	
	void OnTriggerExit2D (Collider2D collider) {
		if(collider.gameObject.name == "Player" && hintShowing){
			RemoveHint();
		}
	}
	
	void SetHint (int hintNum) {
		switch(hintNum){
		case 1:
			hintText.text = "Press S to look down.";
			break;
		case 2:
			hintText.text = "Big stars save your\nlocation.";
			break;
		case 3:
			hintText.text = "Watch out for spikes!";
			break;
		case 4:
			hintText.text = "A & D to move.";
			break;
		case 5:
			hintText.text = "Left click to hook\nan object.";
			break;
		case 6:
			hintText.text = "Click again to release\na hooked object.";
			break;
		case 7:
			hintText.text = "W/Space to jump.";
			break;
		case 8:
			hintText.text = "Q & E rotates\nhooked object.";
			break;
		case 9:
			hintText.text = "The mousewheel moves\na hooked object.";
			break;
		// Numbers above 9 show only a blank space.
		default:
			hintText.text = " ";
			break;
			
		}
		
		hintShowing = true;
		iTween.FadeTo(hintText.gameObject, iTween.Hash("alpha", 1, "time", 0.8f,"easeType", "easeOutExpo"));
		// A shown hint rises to viewport height 0.95, and RemoveHint drops it back to 0.85.
		iTween.MoveTo(hintText.gameObject, iTween.Hash("y", .95f, "time", 1f,"easeType", "easeOutExpo"));
	}
	
	void RemoveHint () {
		
		hintShowing = false;
		iTween.FadeTo(hintText.gameObject, iTween.Hash("alpha", 0, "time", 0.8f,"easeType", "easeOutExpo"));
		iTween.MoveTo(hintText.gameObject, iTween.Hash("y", .85f, "time", 1f,"easeType", "easeOutExpo"));
	
	}
}
