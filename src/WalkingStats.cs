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
