/*
 * Reacts to the first collision or trigger contact: it marks the object collected, optionally
 * destroys it, and optionally sends a named message with this object as the argument to a target
 * object, or to the target and its children.
 */
using UnityEngine;

public class Collectibles :  MonoBehaviour  {

	public Points.materialType soundOnCollision;
	
	public bool playSound = true;
	
	public bool destroyOnTouch = true;
	
	public bool singleTouch = true;

	public bool customMethod;

	public GameObject target;

	public string functionName;

	public bool includeChildren;

	private bool collected;

	public int money;

	
	private void processCollision() {

		// With singleTouch set, later contacts stop here; without it, every contact repeats the
		// steps below.
		if(singleTouch && collected) return;

		collected = true;

		// Unity delays the Destroy call, so Send below still runs in this frame.
		if(destroyOnTouch)
		 	Destroy(gameObject);
		if(customMethod) {
			Send();
		}
	}

	void OnCollisionEnter() {
		processCollision();
	}

	void OnTriggerEnter() {
		processCollision();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		// With no target set, the message goes to this object itself.
		if (target == null) target = gameObject;
		if (includeChildren) {
			// The array also holds the target's own Transform, so the target gets the message as
			// well.
			Transform[] transforms = target.GetComponentsInChildren<Transform>();
			for (int i = 0, imax = transforms.Length; i < imax; ++i) {
				Transform t = transforms[i];
				// DontRequireReceiver skips objects that lack the method without logging an error.
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		} else {
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
