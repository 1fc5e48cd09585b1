using UnityEngine;

/// <summary>
/// Hands this object's camera to QualityController so culling distances follow the quality level.
/// </summary>
public class CameraCullingQuality : MonoBehaviour {
	// Use this for initialization
	void Start () {
		QualityController.Instance.setUpCameraDistances(camera);
	}
}
