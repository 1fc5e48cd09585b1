using UnityEngine;

/// <summary>
/// Switches an NPC's AI on and off: on, the NPC_AI runs and its rigidbody is left to physics; off,
/// the AI stops and the body is held still.
/// </summary>
public class ActivateNPC : MonoBehaviour
{
	public NPC_AI npc;

	void Awake()
	{
		if (npc == null)
		{
			npc = GetComponent<NPC_AI>();
		}
	}

	public void ActivateAI()
	{
		if (npc != null)
		{
			npc.enabled = true;
		}
		if (rigidbody != null)
		{
			rigidbody.isKinematic = false;
		}
	}

	public void DesactivateAI()
	{
		if (npc != null)
		{
			npc.enabled = false;
		}
		if (rigidbody != null)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
		}
	}
}
