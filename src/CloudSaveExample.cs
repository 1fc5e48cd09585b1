using UnityEngine;

/// <summary>
/// Start has no body, so this component adds no behaviour.
/// </summary>
public class CloudSaveExample : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
}
