using UnityEngine;

/// <summary>
/// Gives the object newMaterial from quality level minimumQualityToChange up; multiplayer's reset
/// hands both on to the fresh fractured copy (ChangeColorFractured).
/// </summary>
public class ChangeCustomColor : MonoBehaviour
{
	public int minimumQualityToChange = 1;
	public Material newMaterial;

	void Start()
	{
		if (newMaterial != null && renderer != null && minimumQualityToChange <= QualityController.Instance.QualityLevel)
		{
			renderer.material = newMaterial;
		}
	}
}
