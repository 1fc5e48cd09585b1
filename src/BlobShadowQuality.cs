/*
 * At start, scales the blob shadow projector by the parent's Y scale, or turns the projector off
 * when the quality settings enable real shadows.
 */
using UnityEngine;

public class BlobShadowQuality : MonoBehaviour {
	private Projector shadowProjector;
	// Use this for initialization
	void Start () {
		shadowProjector = gameObject.GetComponent<Projector>();
		adjustSizeAndVisibility(transform.parent.transform.localScale.y);
	}
	
	public void adjustSizeAndVisibility (float scale ) {
		if (QualityController.Instance.getShadowsEnabled()) {
			shadowProjector.enabled = false;
		} else {
			shadowProjector.orthographicSize *= scale;
			shadowProjector.farClipPlane *= scale;
		}
		return;
	}	
}
