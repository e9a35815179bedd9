/*
 * Records a Rigidbody's kinematic flag and both velocities at construction, plus the body; Vector3
 * copies stay fixed afterwards.
 */
using UnityEngine;

public class FreezerRigidbody {
	public Rigidbody rigidbody;
	public bool isKinematic;
	public Vector3 velocity;
	public Vector3 angularVelocity;
	
	public FreezerRigidbody(Rigidbody rigidbody) {
		this.rigidbody = rigidbody;
		isKinematic = rigidbody.isKinematic;
		velocity = rigidbody.velocity;
		angularVelocity = rigidbody.angularVelocity;
	}
}
