/*
 * Holds per-character settings: movement and attack stats, camera framing values, and the renderer
 * and transforms where accessories and shoes attach.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour {
	public WalkingStats walkStats;
	public AttackStats attackStats;
	public float cameraDistance;
	public Transform followTransform;
	public float lookatHeight = 0.2f;
	public Renderer characterRenderer;
	public Transform collarGrip;
	public Transform hatGrip;
	public Transform glassesGrip;
	public Transform shoesFrontLeft;
	public Transform shoesFrontRight;
	public Transform shoesBackLeft;
	public Transform shoesBackRight;

	/// <summary>
	/// Falls back to this object when no follow target is set.
	/// </summary>
	void Awake(){
		if(followTransform == null){
			followTransform = transform;
		}
	}
}
