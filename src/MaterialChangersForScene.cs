/*
 * Holds scene flags and bundle material changes; on Awake, changeMaterials runs only when
 * ConfigData.USE_ASSET_BUNDLES is true.
 */
using UnityEngine;

public class MaterialChangersForScene : MonoBehaviour {

	public bool usePrimaryMaterials;
	public bool useSecondaryMaterials;
	public bool useThirdMaterials;

	public System.Collections.Generic.List<MaterialsForBundles> materialChangers;

	void Awake() {

		if (ConfigData.USE_ASSET_BUNDLES) {
			changeMaterials ();
		}
	}

	void changeMaterials() {
	}
}
