/*
 * Serializable data types that describe texture swaps. A MaterialChange names a material and
 * either one base texture or a list of named texture slots. MaterialsForBundles groups such
 * changes under a bundle name.
 */
using System.Collections.Generic;

[System.Serializable]
public class MaterialChange {
	public bool isFromBundle;
	public string materialToChange;
	public string texturePath;
	/// <summary>
	/// This defaults to true, so a change made with the parameterless constructor replaces the base
	/// texture unless it is set otherwise.
	/// </summary>
	public bool baseTextureChange = true;
	public List<MaterialAdditionalTexture> additionalTextures;

	public MaterialChange() {
	}

	public MaterialChange(string mat, string tex) {
		isFromBundle = false;
		baseTextureChange = true;
		materialToChange = mat;
		texturePath = tex;
	}

	/// <summary>
	/// This sets baseTextureChange to false, so only the listed slots apply, and leaves
	/// isFromBundle false. The next constructor is the same except that the caller sets
	/// isFromBundle.
	/// </summary>
	public MaterialChange(string mat, List<MaterialAdditionalTexture> newTextures) {
		isFromBundle = false;
		materialToChange = mat;
		baseTextureChange = false;
		additionalTextures = newTextures;
	}

	public MaterialChange(bool isFromBund, string mat, List<MaterialAdditionalTexture> newTextures) {
		isFromBundle = isFromBund;
		materialToChange = mat;
		baseTextureChange = false;
		additionalTextures = newTextures;
	}
}

[System.Serializable]
public class MaterialsForBundles {
	public string bundleName;
	public List<MaterialChange> materialsToChange;

	public MaterialsForBundles() {
		// Placeholder bundle name, paired with an empty but non-null change list.
		bundleName = "ERROR";
		materialsToChange = new List<MaterialChange> ();
	}

	public MaterialsForBundles(string bundle, List<MaterialChange> materialsChanger) {
		bundleName = bundle;
		materialsToChange = materialsChanger;
	}
}

[System.Serializable]
public class MaterialAdditionalTexture {
	/// <summary>
	/// textureName is the material's texture property, such as _FrontTex; texturePath names the
	/// texture to put there.
	/// </summary>
	public string textureName;
	public string texturePath;
	public MaterialAdditionalTexture() {
	}

	public MaterialAdditionalTexture(string texName, string texPath) {
		textureName = texName;
		texturePath = texPath;
	}
}
