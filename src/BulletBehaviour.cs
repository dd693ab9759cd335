/*
 * Moves a bullet toward the object named "tractorOrigin" at 10 units per second. When it touches a
 * layer-10 collider, it hands that object to TractorBehaviour as its target and destroys itself.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour {
	
	private GameObject target;
	private float bulletSpeed = 10;
	
	// Use this for initialization
	void Start () {
		target = GameObject.Find("tractorOrigin");
	
		if(!target){
			return;		
		}
	}
	
	// Update is called once per frame
	void Update () {
		// MoveTowards never steps past the target, so the bullet stops on the origin instead of
		// overshooting it.
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, bulletSpeed * Time.deltaTime);
	}	
	
	void OnTriggerEnter2D (Collider2D collider) {
		if(collider.gameObject.layer == 10){
			TractorBehaviour._instance.SetTarget(collider.gameObject);
			Destroy(gameObject);
		}
	}
	

}
