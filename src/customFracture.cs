using UnityEngine;

/// <summary>
/// Breaks its object once: every FracturedChunk under it comes off (detached, loose in the scene,
/// falling under physics) and the whole object goes, so multiplayer's reset finds it gone and
/// brings a fresh copy.
/// </summary>
public class customFracture : MonoBehaviour
{
	private bool fractured;

	public void fractureObject()
	{
		if (fractured)
		{
			return;
		}
		fractured = true;
		FracturedChunk[] chunks = GetComponentsInChildren<FracturedChunk>();
		for (int i = 0; i < chunks.Length; i++)
		{
			chunks[i].IsDetachedChunk = true;
			chunks[i].transform.parent = null;
			if (chunks[i].rigidbody != null)
			{
				chunks[i].rigidbody.isKinematic = false;
			}
		}
		Destroy(gameObject);
	}
}
