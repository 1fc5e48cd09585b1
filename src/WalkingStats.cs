using UnityEngine;

[System.Serializable]
public class WalkingStatsSerializable{
	public float MoovementSpeed = 0.1f;
	public float JumpSpeed = 0.1f;
	public float MaxJumpFlyingTime = 1f;
	public float gravityConst = -0.5f;
	
	public float climbUpSpeed;
	public float climbDownSpeed;
	
	public float ladderOffsetDist = 0.5f;

	// The character settings write the underscore names and the rest read the capitalised ones:
	// run and jump speed are the two speeds above, a character climbs when it has a climb speed.
	public float _RUN_SPEED { set { MoovementSpeed = value; } }
	public float _JUMP_SPEED { set { JumpSpeed = value; } }
	public float _ACCELERATION;
	public float _ROTATE_SPEED;
	public float RUN_SPEED { get { return MoovementSpeed; } }
	public float JUMP_SPEED { get { return JumpSpeed; } }
	public float ACCELERATION { get { return _ACCELERATION; } }
	public float ROTATE_SPEED { get { return _ROTATE_SPEED; } }
	public bool canClimb { get { return climbUpSpeed > 0; } }
}

public class WalkingStats : MonoBehaviour {
	
	public WalkingStatsSerializable data;
	
	public Transform transform_;
	public LayerMask groundMask;
	
	public Transform climbCentralPoint;
	
	void Awake(){
		// Caches this.transform so callers read a field instead of the component property.
		transform_ = this.transform;
	}
}
