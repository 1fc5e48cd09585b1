/*
 * Applies one shared visibility setting and, optionally, one material to a list of renderers
 * whenever changeRenderers is called from outside. Start fills a null or empty list with this
 * object's own renderer, so the component also works without setup in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeRendererProperties : MonoBehaviour {

	public bool enabled = true;
	public bool changeMaterial = true;
	public Material newMaterial;
	public List<Renderer> renderersToChange;

	// Use this for initialization
	void Start () {
		if (renderer!=null) {
			if (renderersToChange==null) {
				renderersToChange = new List<Renderer>();
			}
			// Only an empty list gets the own renderer; a list filled in the Inspector is kept as
			// it is.
			if (renderersToChange.Count==0) renderersToChange.Add(renderer);
		}
	}
	
	public void changeRenderers () {
		if ((renderersToChange!=null) && (renderersToChange.Count > 0)) {
			for (int i = renderersToChange.Count, k = 0; k<i; k++) {
				changeRenderer(renderersToChange[k]);
			}
		}
	}

	private void changeRenderer(Renderer rend) {
		// The enabled field is copied straight to each renderer, so false hides all of them.
		if (enabled) rend.enabled = true;
		else rend.enabled = false;
		if (changeMaterial) {
			rend.material = newMaterial;
		}
	}
}
