/*
 * Walks a rigidbody character through a queue of navigation nodes. Update takes the next node
 * whenever the character is idle or within 0.5 units of its target. FixedUpdate pushes the body
 * toward that target and turns the sprite toward the motion. IsWalking links the two loops and
 * drops to false once the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterMovement : MonoBehaviour {
	public Vector3 CurrentTargetPosition;
	public Queue<NavigationNode> PathPositions;
	public float AccelerationForce = 1f;
	public bool IsWalking;
	public Transform CharacterSprite;
	public NavigationNode CurrentNavigationNode;

	private Quaternion mMovementDirection;

	void Start () {
		CurrentTargetPosition = transform.position;
		PathPositions = new Queue<NavigationNode>();
	}

	void Update () {

		// A node queued while idle starts the walk on the next frame. The reach test ignores z and
		// compares only x and y.
		if(IsWalking == false || CheckReachedTargetPosition()) {
			if(PathPositions.Count > 0) {
				CurrentNavigationNode = PathPositions.Dequeue();
				CurrentTargetPosition = CurrentNavigationNode.gameObject.transform.position;
				IsWalking = true;
			}else {
				IsWalking = false;
			}
		}
	}

	void FixedUpdate () {
		if(IsWalking == true) {
			MoveTowardsTargetPosition();
			RotateCharacterSpriteInMovementDirection();
		}
	}

	void RotateCharacterSpriteInMovementDirection () {
		CharacterSprite.rotation = Quaternion.Lerp(CharacterSprite.rotation, mMovementDirection, Time.deltaTime*4);
	}

	void MoveTowardsTargetPosition () {
		Vector3 direction = (CurrentTargetPosition - gameObject.transform.position).normalized;
		rigidbody2D.AddForce(direction*AccelerationForce);

		// A zero direction, which happens exactly at the target, keeps the previous facing.
		if(direction != Vector3.zero) {
			// Atan2 gives 0 degrees for motion along +x, and the -90 turns the sprite's up axis to
			// face the motion; for example, moving along (0,1) gives 90 - 90 = 0.
			float angle = Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg - 90;
			mMovementDirection = Quaternion.AngleAxis(angle, Vector3.forward);
		}

	}

	bool CheckReachedTargetPosition () {
		return ((Vector2)(CurrentTargetPosition - gameObject.transform.position)).magnitude < 0.5;
	}
}
