/*
 * Points materials loaded from Resources at new textures, taken either from a downloaded asset
 * bundle or from backup copies in Resources. Each bundle's list of changes comes from
 * MaterialChangersList.materialChangesMain. BundleDownloader calls replaceMaterialsInBundle after
 * it stores a bundle. The other public entry points take a MaterialsForBundles directly: one tries
 * the bundle route and falls back to Resources, and the other uses Resources alone.
 */
using UnityEngine;

public class MaterialChangerFromResources : MonoBehaviour {
    /// <summary>
    /// Returns quietly when no list entry matches the bundle or the entry has no changes. Otherwise
    /// it applies each change and ignores failures of single items.
    /// </summary>
    public static void replaceMaterialsInBundle(string bundleName)
    {
        StaticHelpers.Log("replaceMaterialsInBundle : " + bundleName);

        MaterialsForBundles matsForBundle = getMaterialChangersForBundle(bundleName);
        if (matsForBundle.bundleName == "ERROR")
        {
            return;
        }

        if (matsForBundle.materialsToChange == null || matsForBundle.materialsToChange.Count < 1)
        {
            return;
        }

        int count = matsForBundle.materialsToChange.Count;
        for (int i = 0; i < count; i++)
        {
            replaceMaterial(matsForBundle.materialsToChange[i], bundleName);
        }
    }
    
    /// <summary>
    /// Takes the first entry whose bundleName matches. When none matches, the result is a newly
    /// constructed MaterialsForBundles.
    /// </summary>
    private static MaterialsForBundles getMaterialChangersForBundle(string bundleName)
    {
        MaterialsForBundles matsTemp = new MaterialsForBundles();

        for (int i = 0; i < MaterialChangersList.materialChangesMain.Count; i++)
        {
            if (MaterialChangersList.materialChangesMain[i].bundleName == bundleName)
            {
                matsTemp = MaterialChangersList.materialChangesMain[i];
                break;
            }
        }

        return matsTemp;
    }

    /// <summary>
    /// For each change, a failed bundle-based replacement falls back to the Resources backup
    /// through loadStaticMaterial.
    /// </summary>
    public static void replaceGivenMaterialsForBundle(MaterialsForBundles matBundles)
    {
        int count = matBundles.materialsToChange.Count;
        for (int i = 0; i < count; i++)
        {
            if (!replaceMaterial(matBundles.materialsToChange[i], matBundles.bundleName))
            {
                loadStaticMaterial(matBundles.materialsToChange[i], matBundles.bundleName);
            }
        }
    }

    public static string getPathToMaterial(string bundleName, string matName)
    {
        StaticHelpers.Log("getPathToMaterial: " + bundleName + "/Static/Materials/" + matName);
        // Example: ("FirstBundle", "Fur") gives "FirstBundle/Static/Materials/Fur". Resources.Load
        // takes this path without a file extension.
        return bundleName + "/Static/Materials/" + matName;
    }

    public static string getPathToBackupTexture(string bundleName, string texName)
    {
        return bundleName + "/Static/Textures/" + texName;
    }

    public static void loadStaticMaterialsForBundle(MaterialsForBundles matBundles)
    {
        StaticHelpers.Log("<color='lime'>loadStaticMaterialsForBundle : " + matBundles.bundleName + "</color>");
        int count = matBundles.materialsToChange.Count;
        for (int i = 0; i < count; i++)
        {
            loadStaticMaterial(matBundles.materialsToChange[i], matBundles.bundleName);
        }
    }

    /// <summary>
    /// Returns true only when the change has baseTextureChange set and both the material and the
    /// backup texture load from Resources. Changes that use additionalTextures are not handled here
    /// and return false.
    /// </summary>
    private static bool loadStaticMaterial(MaterialChange matChanger, string bundleName)
    {
        Object obj = Resources.Load(getPathToMaterial(bundleName, matChanger.materialToChange));
        if (obj == null)
        {
            return false;
        }
        StaticHelpers.Log("loadStaticMaterial");
        Material mat = (Material)obj;
        if (mat == null)
        {
            return false;
        }

        if (matChanger.baseTextureChange)
        {
            obj = Resources.Load(getPathToBackupTexture(bundleName, matChanger.texturePath));
            if (obj == null)
            {
                return false;
            }
            StaticHelpers.Log("loadStaticMaterial2");

            Texture2D mainTexture = (Texture2D)obj; 
            if (mainTexture == null)
            {
                return false;
            }

            StaticHelpers.Log("loadStaticMaterial OK");

            mat.mainTexture = mainTexture;
            return true;

        }

        return false;
    }

    /// <summary>
    /// Returns false at the first asset that fails to load, so a change with several textures may
    /// be left partly applied. The material is the asset that Resources.Load returned, so its new
    /// textures show wherever that material is used.
    /// </summary>
    private static bool replaceMaterial(MaterialChange matChanger, string bundleName)
    {
        StaticHelpers.Log("replaceMaterial : " + matChanger.materialToChange);

        Object obj = Resources.Load(getPathToMaterial(bundleName, matChanger.materialToChange));
        if (obj == null)
        {
            return false;
        }
        StaticHelpers.Log("replaceMaterial2");

        Material mat = (Material)obj;
        if (mat == null)
        {
            return false;
        }

        if (matChanger.baseTextureChange)
        {
            // A downloaded bundle is the texture source when one exists; otherwise the backup copy
            // in Resources is used.
            if (BundleDownloader.Instance.getIfBundleWasDownloaded(bundleName))
			{
              obj = BundleDownloader.Instance.getObjectFromBundle(bundleName, matChanger.texturePath);
			} else {
                obj = Resources.Load(getPathToBackupTexture(bundleName, matChanger.texturePath));
			}

            if (obj == null)
            {
                return false;
            }
            StaticHelpers.Log("replaceMaterial4");

            Texture2D tex = (Texture2D)obj;
            if (tex == null)
            {
                return false;
            }

            StaticHelpers.Log("replaceMaterialOK");

            mat.mainTexture = tex;
        } else {
            Texture2D tex = null;

            // Without a base-texture change, at least one additional texture is required. Each one
            // is read only from the downloaded bundle and set on the shader property named by
            // textureName.
            if (matChanger.additionalTextures == null || matChanger.additionalTextures.Count < 1)
            {
                return false;
            }
            for (int i = 0; i < matChanger.additionalTextures.Count; i++)
            {
                obj = BundleDownloader.Instance.getObjectFromBundle(bundleName, matChanger.additionalTextures[i].texturePath);
                if (obj == null)
                {
                    return false;
                }
                tex = (Texture2D)obj;
                if (tex == null)
                {
                    return false;
                }
                mat.SetTexture(matChanger.additionalTextures[i].textureName, tex);
            }

            StaticHelpers.Log("REPLACE ADDITIONAL TEXTURES OK!!");
        }

        return true;
    }
}
