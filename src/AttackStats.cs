using UnityEngine;

/// <summary>
/// Stats for the character's attack.
/// Gets read by attack controller
/// </summary>
public class AttackStats : MonoBehaviour 
{
	/// <summary>
	/// The stats.
	/// </summary>
	public AttackPlayerStatsSerial stats;
	
	#region Cached components
	
	/// <summary>
	/// The transform.
	/// </summary>
	public Transform transform_;
	
	#endregion
	
	/// <summary>
	/// A transform_ set in the inspector is kept; only an empty field is filled with this object's
	/// own transform.
	/// </summary>
	void Awake() {
		if(transform_ == null)
			transform_ = transform;
	}
	
	#region inner types	

	/// <summary>
	/// Type of attack
	/// Each AttackType has a corresponding Attack Script in the Attack folder
	/// Add a value here to add a new attack - the strings are read from here
	/// Read comments below
	/// </summary>
	public enum AttackType {
		Hand, //attack is performed with a single raycast per second - no prefab
		Bullet, //attack is performed with unlimited time prefab spawning
		LimitedRay //attack is performed with instantiating a prefab of limited lifetime
	}
	#endregion
}
