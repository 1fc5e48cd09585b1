using UnityEngine;

/// <summary>
/// Recolours the chunks of a fractured object: their outside faces use the first material slot,
/// the inside (broken) faces the second.
/// </summary>
public class ChangeColorFractured : MonoBehaviour
{
	public bool changeOutsideColor = true;
	public bool changeInsideColor;

	public void changeColorOutside(Material material)
	{
		setMaterial(0, material);
	}

	public void changeColorInside(Material material)
	{
		setMaterial(1, material);
	}

	void setMaterial(int slot, Material material)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Material[] materials = renderers[i].sharedMaterials;
			if (slot < materials.Length)
			{
				materials[slot] = material;
				renderers[i].sharedMaterials = materials;
			}
		}
	}
}
