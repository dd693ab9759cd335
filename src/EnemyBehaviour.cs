/*
 * When the object named "Player" enters this enemy's trigger, the enemy calls ResetPlayer on that
 * object's PlayerBehaviour.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour {

	protected GameObject player;
	protected PlayerBehaviour _player;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		
		if(player != null){
			_player = player.GetComponent<PlayerBehaviour>();
		}
	}
	
	void OnTriggerEnter2D (Collider2D collider) {
		if(collider.gameObject == player){
			print("hit");
			_player.ResetPlayer();
		}
	}
}
