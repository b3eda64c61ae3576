/*
 * Moves a pathfinding agent along its path each frame through the movement component the base
 * class provides, using only the horizontal part of the velocity. It spawns an effect when the
 * target is reached and sets IsMoving from the velocity the component actually reports.
 */
using UnityEngine;
using Pathfinding;


public class AIFollower : AIPath {
	public GameObject endOfPathEffect;
	protected Vector3 lastTarget;
	public float sleepVelocity = 0.4f;
	
	public bool IsMoving { get; private set; }
	
	public new void Start () {														
		base.Start();
	}
		
	public override void OnTargetReached () {
		// The one-unit distance check stops the effect from spawning again at the same spot.
		// lastTarget starts as the zero vector.
		if (endOfPathEffect != null && Vector3.Distance (tr.position, lastTarget) > 1) {
			Object.Instantiate (endOfPathEffect, tr.position, tr.rotation);
			lastTarget = tr.position;
		}
	}
	
	/** Gets the feet position for the object */
	public override Vector3 GetFeetPosition () {
		return tr.position;
	}
	
	/** Moves the character towards the target. */
	protected void Update () {
		Vector3 vel;
		
		if (canMove) {
			Vector3 dir = CalculateVelocity (GetFeetPosition());
			dir.y = 0;
			
			RotateTowards (targetDirection);

			// Squared values are compared to avoid a square root. With sleepVelocity 0.4 the
			// threshold is 0.16, so a dir of length 0.3 (0.09) is zeroed.
			if (dir.sqrMagnitude > sleepVelocity*sleepVelocity) {
				//If the velocity is large enough, move the character
			} else {
				//Otherwise, just zero it
				dir = Vector3.zero;
			}
			// With navController set, nothing is moved here and vel stays zero, so IsMoving reads
			// false.
			if (navController != null) {
				vel = Vector3.zero;
			} else if (controller != null) {
				controller.Move (dir * Time.deltaTime);
				vel = controller.velocity;
			} else if (rigidbody != null) {
				rigidbody.AddForce (dir, ForceMode.Acceleration);
				vel = rigidbody.velocity;
			} else {
				Debug.LogWarning ("No NavmeshController or CharacterController attached to GameObject");
				vel = Vector3.zero;
			}
		} else {
			vel = Vector3.zero;
		}
		
		var localVel = tr.InverseTransformDirection (vel);
		localVel.y = 0;
		// IsMoving uses the velocity the component reports, not the requested dir.
		IsMoving = vel.sqrMagnitude > sleepVelocity*sleepVelocity;
	}
}
