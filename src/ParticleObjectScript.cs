/*
 * Keeps this object on the target's x and y while holding its own starting z, and turns it toward
 * the target while restoring its starting x rotation each frame. Nothing moves while no target is
 * set.
 */
using UnityEngine;

public class ParticleObjectScript : MonoBehaviour
{
	public Transform targetObject;
	
	private Vector3 currentPosition;
	private Vector3 currentRotation;

	void Start() {
		currentPosition = transform.position;
		currentRotation = transform.eulerAngles;
	}
	
	void Update() {

		if (!targetObject) {
			return;
		}
		
		transform.LookAt(targetObject.position);
			
		currentRotation.y = transform.eulerAngles.y;
		currentRotation.z = transform.eulerAngles.z;
		transform.eulerAngles = currentRotation;
		
		currentPosition.x = targetObject.position.x;
		currentPosition.y = targetObject.position.y;
		transform.position = currentPosition;
	}
}
