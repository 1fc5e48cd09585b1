/*
 * Switches a character between animation and physics by toggling its assigned body-part
 * rigidbodies, colliders and Animation component. switchToRagdollMode hands the parts to physics.
 * switchToNormalMode destroys their rigidbodies and joints rather than disabling them, so the
 * arrays no longer hold live rigidbodies afterwards.
 */
using UnityEngine;

public class RagdollController : MonoBehaviour 
{	
	private const float FORCE = 10.0f;
	public Animation _animation;
	public Rigidbody[] bodyPartsRigidbodies;
	public Collider[] bodyPartsCollider;
	public bool TEST;
	
	void Start () {
		_animation = animation;
	}
	
	void Update () {
		// While TEST is set, the switch to ragdoll is reapplied every frame.
		if (TEST)
		{
			switchToRagdollMode();
		}
	}
	
	public void switchToRagdollMode()
	{
		for (int i = 0; i < bodyPartsRigidbodies.Length; i++)
		{
			bodyPartsRigidbodies[i].isKinematic = false;
			bodyPartsRigidbodies[i].useGravity = true;
		}
		for (int i = 0; i < bodyPartsCollider.Length; i++)
		{
			bodyPartsCollider[i].enabled = true;
		}
		_animation.enabled = false;
	}

	public void switchToNormalMode()
	{
		for (int i = 0; i < bodyPartsRigidbodies.Length; i++)
		{
		    // Each part's CharacterJoint is removed together with its rigidbody, because the joint
		    // depends on that rigidbody.
		    CharacterJoint joint = bodyPartsRigidbodies[i].gameObject.GetComponent<CharacterJoint>();
            if (joint != null)
			    Destroy(joint);
			Destroy(bodyPartsRigidbodies[i]);
		}
		for (int i = 0; i < bodyPartsCollider.Length; i++)
		{
			bodyPartsCollider[i].enabled = false;
		}
		_animation.enabled = true;
	}
}
