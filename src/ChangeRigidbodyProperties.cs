/*
 * Pushes one set of physics settings onto a list of rigidbodies whenever changeRigidbodyProperties
 * is called. The method is virtual, so a subclass can replace the whole pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeRigidbodyProperties : MonoBehaviour {
	
	public bool useGravity = true;
	public bool isKinematic;
	public List<Rigidbody> rigidbodies;
	public bool addForce;
	public Vector3 forceVector;
	public bool setVelocity;
	public Vector3 velocityVector;


	public virtual void changeRigidbodyProperties() {
		if ((rigidbodies!=null) && (rigidbodies.Count > 0)) {
			for (int i = rigidbodies.Count, k = 0; k<i; k++) {
				// A null entry ends the whole pass, so bodies listed after it keep their old
				// settings.
				if (rigidbodies[k] == null) return;
				rigidbodies[k].useGravity = useGravity;
				rigidbodies[k].isKinematic = isKinematic;
				// Force and velocity reach only bodies that are non-kinematic after the new
				// setting is applied.
				if (!rigidbodies[k].isKinematic) {
					if (addForce) {
						rigidbodies[k].AddForce(forceVector);
					}
					if (setVelocity) {
						rigidbodies[k].velocity = velocityVector;
					}
				}
			}
		}
	}
}
