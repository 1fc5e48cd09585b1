using UnityEngine;

/// <summary>
/// A trigger on something that carries the player (a moving platform, a vehicle): on entry the
/// player is parented to it and rides along, with its rigidbody kinematic, until the next move or
/// jump input releases it through disableSwitcher.
/// </summary>
public class SwitchPlayersParent : MonoBehaviour
{
	/// <summary>
	/// The transform the player rides on; this object's transform when unset.
	/// </summary>
	public Transform carrier;
	public LayerMask playerLayer;

	private Transform player;
	private Transform previousParent;
	private bool wasKinematic;

	void OnTriggerEnter(Collider col)
	{
		if (((1 << col.gameObject.layer) & playerLayer.value) == 0)
		{
			return;
		}
		// Only one carrier holds the player at a time, and never during a cinematic.
		if (GameState.Instance.parentSwitched || GameState.Instance.cinematicAcive)
		{
			return;
		}
		switchParent(col.transform);
	}

	void switchParent(Transform playerTransform)
	{
		player = playerTransform;
		previousParent = player.parent;
		player.parent = carrier != null ? carrier : transform;
		if (player.rigidbody != null)
		{
			wasKinematic = player.rigidbody.isKinematic;
			player.rigidbody.velocity = Vector3.zero;
			player.rigidbody.isKinematic = true;
		}
		GameState.Instance.parentSwitched = true;
		MoveState.Instance.parentSwitcher = this;
	}

	/// <summary>
	/// Releases the player where it stands. False when this carrier holds no player.
	/// </summary>
	public bool disableSwitcher()
	{
		if (player == null)
		{
			return false;
		}
		player.parent = previousParent;
		if (player.rigidbody != null)
		{
			player.rigidbody.isKinematic = wasKinematic;
		}
		player = null;
		GameState.Instance.parentSwitched = false;
		if (MoveState.Instance.parentSwitcher == this)
		{
			MoveState.Instance.parentSwitcher = null;
		}
		return true;
	}
}
