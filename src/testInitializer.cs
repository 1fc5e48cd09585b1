/*
 * A component with one GameObject field, toggleActive, and an empty Awake, so it does nothing at
 * run time.
 */
using UnityEngine;

public class testInitializer : MonoBehaviour {

	public GameObject toggleActive;

	void Awake ()
	{

	}
	
}
