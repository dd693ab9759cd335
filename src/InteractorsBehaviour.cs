using UnityEngine;

/// <summary>
/// Hookable object: hooked it is kinematic and a trigger, released it is dynamic on layer 10.
/// </summary>
public class InteractorsBehaviour : MonoBehaviour {
	
	
	private	bool hooked;
	private SpriteRenderer _renderer;
	private bool colliding;
	
	private Vector3 originalPos;
	private Quaternion originalRotation;
	
	// Use this for initialization
	void Start () {
		_renderer = GetComponent<SpriteRenderer>();
		originalPos = transform.position;
		originalRotation = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		//lift out of death zone
		if(!rigidbody2D.isKinematic){
			// Below -10.3 the object is put back at its start pose; kinematic while moved so no
			// velocity comes from the jump.
			if(transform.position.y < -10.3f){
				rigidbody2D.isKinematic = true;
				transform.rotation = originalRotation;
				transform.position = originalPos;
				rigidbody2D.isKinematic = false;
			}
		}
	}
	
	public void SetTractor () {
		hooked = true;
		Vector3 newPos = transform.position;
		newPos.z = -1f;
		transform.position = newPos;
		// Layer 0 stops bullets hooking it again.
		gameObject.layer = 0; //hooked
		collider2D.isTrigger = true;
		rigidbody2D.isKinematic = true;
		rigidbody2D.collisionDetectionMode =  CollisionDetectionMode2D.Continuous;
	}
	
	public void ReleaseMe () {
		hooked = false;
		Vector3 newPos = transform.position;
		newPos.z = 0f;
		transform.position = newPos;
		renderer.material.color = new Color(1f, 1f, 1f, 1f);
		gameObject.layer = 10; //interact
		collider2D.isTrigger = false;
		rigidbody2D.isKinematic = false;
		rigidbody2D.collisionDetectionMode =  CollisionDetectionMode2D.Discrete;
	}
	
	/// <summary>
	/// colliding is cleared each physics step and set again by OnTriggerStay2D, so release is
	/// allowed on the first step with no overlap.
	/// </summary>
	void FixedUpdate () {
		if(colliding == false){
			TractorBehaviour._instance.canRelease = true;
			_renderer.material.color = new Color(1f, 1f, 1f, 1f);
		}
		colliding = false;
	}
	
	void OnTriggerStay2D (Collider2D collider){
		if(collider.gameObject.tag == "Colliders"){
			colliding = true;
			if(hooked == true){
				TractorBehaviour._instance.canRelease = false;
				// Red tint marks a hooked object that overlaps something and cannot be released.
				_renderer.material.color = new Color(1f, 0f, 0f, 1f);
			}
		}
	}
}// end InteractorsBehaviour
