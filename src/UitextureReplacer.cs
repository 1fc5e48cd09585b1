/*
 * On Awake, swaps this object's UITexture main texture for the asset named texName in bundle
 * bundleName. It stops quietly if the component, the downloaded bundle or the asset is missing.
 */
using UnityEngine;

public class UitextureReplacer : MonoBehaviour {

	UITexture uiTexture; 
	public string texName;
	public string bundleName;

	void Awake() {
		uiTexture = GetComponent<UITexture> ();
		if (uiTexture == null) {
			return;
		}
		if (!BundleDownloader.Instance.getIfBundleWasDownloaded (bundleName)) {
			return;
		}
		Object finalObj = BundleDownloader.Instance.getObjectFromBundle (bundleName, texName);
		if (finalObj == null) {
			return;
		}
		Texture newTex = (Texture)finalObj;
		if (newTex == null) {
			return;
		}
		uiTexture.mainTexture = newTex;
	}
}
