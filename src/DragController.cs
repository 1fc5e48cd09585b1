/*
 * Moves a small physics sphere each frame to the point under the mouse on dragLayer. It also
 * offers attack triggers that play animations or set global gravity to zero.
 */
using UnityEngine;

public class DragController : MonoBehaviour {

	public Animation FistAnimation;
	public Animation ArmagedonAnimation;
	public Object ArmagedonBall;
	
	public Camera mainCamera;
	
	private Vector3 deltaPosition;
	
	public TextMesh textMesh;
	public LayerMask dragLayer;
	public Transform TouchSphere;
	private SphereCollider touchSphereCollider;
	private Rigidbody touchSphereRigidbody;
	public float sphereRadius = 0.01f;
	public float sphereMass = 0.1f;

	// Use this for initialization
	void Start () {
		touchSphereCollider = TouchSphere.GetComponent<SphereCollider>();
		touchSphereRigidbody = TouchSphere.rigidbody;
	}
	
	
	public void fistAttack(){
		FistAnimation.Play();
	}
	public void armagedonAttack(){
		ArmagedonAnimation.Play();
	}
	
	public void gravityAttack(){
		Physics.gravity = Vector3.zero;
	}
	
	void Update () {
		Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Only hits within 100 units count; radius and mass are reapplied on every hit, so changed
		// field values take effect immediately.
		if (Physics.Raycast (ray, out hit, 100, dragLayer)) {
			touchSphereCollider.radius = sphereRadius;
			touchSphereRigidbody.mass = sphereMass;
			TouchSphere.transform.position = hit.point;
		} else {
			// With no hit, the sphere is parked at (1000, 1000, 1000), far from the origin.
			TouchSphere.transform.position = Vector3.one * 1000;
		}
		if (Input.GetButtonDown ("Cancel")) {
			Application.LoadLevel ("test");
		}
	}
}
