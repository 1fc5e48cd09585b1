/*
 * Holds animation names, flags and tuning numbers for idle, walk, run, jump, double jump, climb
 * and attack as plain public fields, with no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class WalkAnimations : MonoBehaviour
{
	public bool shouldAdjustAnimationsForScale = false;
	
	public string idle;
	public bool isIdleDivided = false;
	public bool isIdleChangedAfterRandomTime = false;
	public string idle1To2;
	public string idle2;
	public bool isIdleWithRandom = false;
	public bool isIdle2WithRandom = false;
	public float idleMinTimeRange;
	public float idleMaxTimeRange;
	public float idleChangeMinTimeRange;
	public float idleChangeMaxTimeRange;
	public List<string> randomIdles1;
	public List<string> randomIdles2;
	
	public float walkBaseSpeed = 2.0f;

	public bool isWalkDivided = false;
	/// <summary>
	/// Each entry pairs an animation name with a character speed range and a base playback speed.
	/// </summary>
	public List<MovementAnimationSerialized> movementAnimations;

	public string walk;
	
	public float runBaseSpeed = 4.0f;

	public string run;
	
	public string jump;
	public bool isJumpDivided = false;
	public string jumpStart;
	public string jumpFly;
	public string jumpFly2;
	public string jumpLand;

	public string doubleJump;

    public bool isClimbDivided = false;
    public string climbStart;
    public string climbMiddle;
    public string climbEnd;
    public float climbBaseSpeed = 1f;

    //attack
    public bool isAttackAnimRandom;
    public List<string> attackAnimations;


}
