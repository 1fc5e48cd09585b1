using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class ChasingStatsSerializable : StateStatsSerializable
{
    public bool chasingEnabled;	//should chasing check be enabled
    public List<NPC_AI.AiState> statesWhereCheck;	//in which states should chasing check be performed
    public bool chasingCheckEnabled;	//is chasing check currently performed
	
	public GameObject catchReceiver;		//who reveives catch callback on NPC
	public string catchFunctionName;		//callback name
	
	/// <summary>
	/// Compared against squared distance, so 4 means a catch within 2 units.
	/// </summary>
	public float requiredSqrDistanceToCatchTarget = 4;	//required distance to catch player

	public bool isCatchOnCollision = true;	//catch function is performed o collision

	public float checkFrequency = 1;	//in how often (s) perform state check
	public NPC_AI.AiState stateToChangeAfterCatch = NPC_AI.AiState.Idle;	//state which NPC transition to after catching player
}

[System.Serializable]
public class AttackStatsSerializable : StateStatsSerializable
{
	public bool shouldFaceWhenAttacking = true;		//should NPC face player when attacking
	public bool shouldChaseWhenAttacking;			//when NPC is attacking, should he do chasing checks
	
	public bool performAttackRecursively;			//should NPC execute attack function after every X seconds, makes it attack player even if he doesnt call attack function on NPC
	public float timeBetweenAttacks = 1;			//how often should NPC attack
	public bool shoudPlayAlternateAnimationOnAttack;//should NPC play another animation while attacking
	
	public bool isAttackRangeLimited;				//should attack be performed only in some range
	/// <summary>
	/// Squared range, so 1 means within 1 unit.
	/// </summary>
	public float sqrRange = 1;						//range what is this range
	public GameObject attackReceiver;				//who receives attack callback
	public string attackFunctionName;				//callback name
	
    public bool isAttackTimeLimited;				//should attack state be limited only to some time frame
    public float attackMaxTime = 1;					//how long should attack state last
    public NPC_AI.AiState stateToChangeAfterTime;	//after finising attack state, go to which state

    /// <summary>
    /// Defaults to Attack, so an out-of-range player keeps the NPC attacking unless changed.
    /// </summary>
    public NPC_AI.AiState stateToChangeAfterOutOfRange = NPC_AI.AiState.Attack;	//after attack, if player is out of range go to which state
}

[System.Serializable]
public class DeadStatsSerializable : StateStatsSerializable
{
}


[System.Serializable]
public class FollowStatsSerializable : StateStatsSerializable
{
    public Transform followObject;				//whom to follow
	
	public bool randomFollow;					//when NPC is at his target, should he still walk around him
    public float followSpeed = 6;				//his normal speed
	public float followMaxSpeed = 12;			//speed when he walks around target
	
    public float followRandomRadius = 3;		//how big will be around walk circle, how far away should it be from target
	
    public float constantFollowFrequency = 1;	//while walking around player, how often does he change walking direction.

    /// <summary>
    /// Not serialized because it is private; it starts at 0 until code sets it.
    /// </summary>
    private float tempFollowSpeed;				//internal speed which is switched between normal and max speed	

    public float TempFollowSpeed
    {
        get { return tempFollowSpeed; }
        set { tempFollowSpeed = value; }
    }
}

[System.Serializable]
public class FreeroamStatsSerializable : StateStatsSerializable
{
    public bool isFreeRoamSphereLimited = false;	//should roaming be limited to some area
    public float freeRoamLimitDistance = 5;			//radius

	public float runRandomRadius = 10;		//ball where NPC is walking around
    public float runRandomMaxTime = 3;		//how often to apply next random run
    public float runRandomMinTime = 1;		//not used
}

[System.Serializable]
public class IdleStatsSerializable : StateStatsSerializable
{
    public bool stopCheckEnabled;				//should idle check be enabled
    public List<NPC_AI.AiState> statesWhereCheck;	//in which states should idle check happen
    public bool isFacingPlayer;					//should NPC face player
	
    public float maxDistance = 80;				//radius for idle check
    /// <summary>
    /// Must stay the square of maxDistance (80 * 80 = 6400); changing maxDistance in the inspector
    /// does not update it.
    /// </summary>
    private float sqrMaxDistance = 6400;		//as above, only sqrMagnitude, changed in code
	
    public float checkFrequency  = 5;			//how often should we perform state check

    public float SqrMaxDistance
    {
        get { return sqrMaxDistance; }
        set { sqrMaxDistance = value; }
    }
}

[System.Serializable]
public class RandomrunStatsSerializable : StateStatsSerializable
{
    public bool checkRandomrun;						//should random run check be enabled
    public List<NPC_AI.AiState> statesWhereCheck;	//in which states should random run check happen

    public float checkFrequency  = 5;				//how often should check be performed

    public float randomRunDistance = 30;			//radius for random run check
    /// <summary>
    /// Must stay the square of randomRunDistance (30 * 30 = 900); it is only kept in step by code
    /// that sets it.
    /// </summary>
    private float sqrRandomRunDistance = 900;		//sqr radius, changed in code

    public float runRandomRadius = 10;				//ball where NPC is walking around (not used here, anyway its same as in normal run)
    public float runRandomMaxTime = 3;				//how often to apply next random run (not used here)
    public float runRandomMinTime = 1;				//not used

    public float SqrRandomRunDistance
    {
        get { return sqrRandomRunDistance; }
        set { sqrRandomRunDistance = value; }
    }
}

[System.Serializable]
public class RunningStatsSerializable : StateStatsSerializable
{
    public bool runningAwayEnabled;					//should running away check be enabled
    public bool runningAwayCheckEnabled;			//is NPC currently checked for running away
    public List<NPC_AI.AiState> statesWhereCheck;	//in which states should runningAway check happen

    public bool isRunRandom;						//should NPC be running away from player by not straight line, but some random direction
    public float checkFrequency  = 1;				//how often should check be performed

    public float runRandomRadius = 10;				//ball where NPC is walking around when running away
    public float runRandomMaxTime = 3;				//how often to apply next random run
    public float runRandomMinTime = 1;				//not used
}

[System.Serializable]
public class TweenStatsSerializable : StateStatsSerializable
{
    public FakeTweenPath fakePath;			//which FakePath to follow
    public int fakePathPoint;				//which FakePath point to go tu

    public int FakePathPoint
    {
        get { return fakePathPoint; }
        set { fakePathPoint = value; }
    }
}

[System.Serializable]
public class RaycastDataSerializable
{	//data which enables NPC to scan if he can walk in some direction or is there an obstacle on his way
	
    public bool RaycastsEnabled
    {
        get { return raycastsEnabled; }
        set { raycastsEnabled = value; }
    }

    public bool RaycastEnabledByQuality
    {
        get { return raycastEnabledByQuality; }
        set { raycastEnabledByQuality = value; }
    }

    public bool shouldUseMiddleRay;		//if we should include middle raycast in our scanning
    public LayerMask navigationMask;			//which mask should our raycast recognize as an obstacle
    public LayerMask navigationDisabledMask;	//which mask should our raycast ignore
    public LayerMask sightMask;					//not used

    /// <summary>
    /// Both raycast flags are private and so not serialized; they start false until set through the
    /// properties.
    /// </summary>
    private bool raycastsEnabled;				//internal
    private bool raycastEnabledByQuality;		//internal

    /// <summary>
    /// Compared with the graphics quality level to decide whether raycasts run.
    /// </summary>
    public int minimumQualityToRaycast;			//if we should actually raycast NPC environment, depending on our graphics settings

    public float rayDistance = 1;				//how far away will be our raycasts
    public float shoulderMultiplier = 0.4f;		//how far wil be our shoulder raycasts - left and right
    public float enemyHeight = 0.1f;			//at which position (height) our raycastd would be
}
