/*
 * Replaces one material slot on each listed renderer and can restore the originals, but only when
 * the current quality level is at least minQualityToSwap. The first Swap snapshots each renderer's
 * material array in rendererMappings order, and Revert restores by that same index. A
 * SwapShaderController can register itself, and swapInController then hands the exchange over to
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwapShader : MonoBehaviour {
    [System.Serializable]
	public class RendererMapping {
		public Renderer targetRenderer;
		public Material newMaterial;
		public int materialToSwap;
	}
	
	public int minQualityToSwap;
	
	public List<RendererMapping> rendererMappings;
	private List<Material[]> baseMaterials = new List<Material[]>();
	
	private SwapShaderController swapController;
	
	public void Swap() {
		if(QualityController.Instance.QualityLevel < minQualityToSwap) return;

		if(baseMaterials == null) baseMaterials = new List<Material[]>();

		// The snapshot is taken once, so repeated swaps still revert to the originals.
		if(baseMaterials.Count == 0) {
			foreach(RendererMapping r in rendererMappings) baseMaterials.Add(r.targetRenderer.materials);
		}

		foreach(RendererMapping r in rendererMappings) {
			// Builds a copy with only the chosen slot replaced; materialToSwap must be within the
			// renderer's material count.
			Material[] materials = new Material[r.targetRenderer.materials.Length];
			materials[r.materialToSwap] = r.newMaterial;
			StaticHelpers.Log("Swap " + gameObject.name);
			for (int i=0;i<materials.Length;i++)
			{
				if (i!=r.materialToSwap) materials[i] = r.targetRenderer.materials[i];
			}
			r.targetRenderer.materials = materials;
		}
	}
	
	public void Revert() {
		if(QualityController.Instance.QualityLevel < minQualityToSwap) return;

		// Renderers that are null are skipped, and the others keep their snapshot position.
		for(int i = 0; i<baseMaterials.Count;i++) {
			if(rendererMappings[i].targetRenderer != null)
				rendererMappings[i].targetRenderer.materials = baseMaterials[i];
		}
	}
	
	//Swap Shader interface
	public void swapInController(SwapShader newSwapper) {
		if(swapController != null) swapController.swapSwapShaders(this, newSwapper);
	}
	
	public void registerController(SwapShaderController swapContr)  {
		swapController = swapContr;
	}

	public SwapShaderController SwapController {
		get {return swapController;}
	}
	
}
