/*
 * Assigns materials from maleMaterials to the skinned mesh renderers on this object's direct
 * children, cycling through the list. The index is kept between calls, so each call continues
 * where the last one stopped.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwapNPCMaterial : MonoBehaviour
{

    #region PUBLIC_VARIABLES

    public List<Material> maleMaterials;

    #endregion



    #region PRIVATE_VARIABLES

    private int lastMaterialIndex;
    private SkinnedMeshRenderer skinnedMeshRenderer;

    #endregion

    #region PUBLIC_METHODS

    public void swapMaterial()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<SkinnedMeshRenderer>() != null)
            {
                skinnedMeshRenderer = transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
                // With three materials and two skinned children, the first call uses indexes 0 and
                // 1 and the next call uses 2 and 0. An empty list throws on the first child that
                // has a renderer.
                skinnedMeshRenderer.material = maleMaterials[lastMaterialIndex];
                lastMaterialIndex++;
                if (lastMaterialIndex == maleMaterials.Count)
                {
                    lastMaterialIndex = 0;
                }
            }
        }
    }

    #endregion
}
