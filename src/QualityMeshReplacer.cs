/*
 * On Awake, keeps either the high-quality or the low-quality skinned mesh according to
 * QualityController's level. It destroys the other mesh and plays this object's animation.
 */
using UnityEngine;

public class QualityMeshReplacer : MonoBehaviour 
{
	public int minimumQualityToReplace;
	public SkinnedMeshRenderer lqMesh;
	public SkinnedMeshRenderer hqMesh;
	
	public void Awake () 
	{
		// The comparison is strict. With minimumQualityToReplace 2, level 3 keeps the high mesh
		// and level 2 keeps the low one.
		if (minimumQualityToReplace < QualityController.Instance.QualityLevel)
		{
			SetHQSkinnedMesh();
		}			
		else
		{
			SetLQSkinnedMesh();
		}			
    }
	
	public void SetHQSkinnedMesh()
	{
		hqMesh.gameObject.SetActive(true);
		// When the two meshes use separate skeletons, the unused skeleton is destroyed too,
		// starting from the parent of its root bone. A shared skeleton is kept.
		if (hqMesh.rootBone != lqMesh.rootBone)
		{
			Destroy(lqMesh.rootBone.parent.gameObject);
		}
		Destroy(lqMesh.gameObject);
		animation.Play();
	}
	
	public void SetLQSkinnedMesh()
	{
		lqMesh.gameObject.SetActive(true);
		if (hqMesh.rootBone != lqMesh.rootBone)
		{
			Destroy(hqMesh.rootBone.parent.gameObject);
		}	
		Destroy(hqMesh.gameObject);
		animation.Play();
	}
}
