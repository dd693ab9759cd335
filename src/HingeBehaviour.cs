/*
 * For objects with a Rigidbody2D, sets the HingeJoint2D's connected anchor to the object's own
 * position, so the object pivots where it was placed.
 */
using UnityEngine;

public class HingeBehaviour : MonoBehaviour {
	
	private HingeJoint2D hinge;
	
	void Awake () {
		if(rigidbody2D){
			hinge = gameObject.GetComponent<HingeJoint2D>();
			Vector3 connectedAnchor = hinge.connectedAnchor;
			connectedAnchor.x = transform.position.x;
			connectedAnchor.y = transform.position.y;
			hinge.connectedAnchor = connectedAnchor;
		}
	
	}

}
