/*
 * Replaces the base pass with one that also writes the constraints field to each body and applies
 * the optional force, but never sets velocity; the base method is not called.
 */
using UnityEngine;

public class ChangeRigidbodyPropertiesExtended : ChangeRigidbodyProperties {

	public RigidbodyConstraints constraints;
	


	public override void changeRigidbodyProperties() {
		if ((rigidbodies!=null) && (rigidbodies.Count > 0)) {
			for (int i = rigidbodies.Count, k = 0; k<i; k++) {
				if (rigidbodies[k] == null) return;
				rigidbodies[k].useGravity = useGravity;
				rigidbodies[k].isKinematic = isKinematic;
				rigidbodies[k].constraints = constraints;
				if (!rigidbodies[k].isKinematic) {
					if (addForce) {
						rigidbodies[k].AddForce(forceVector);
					}
				}
			}
		}
	}
}
