/*
 * When hitTable is called, it waits 0.7 seconds and activates the NPC's AI. After another 0.35
 * seconds, it launches the table with a random upward and backward force.
 */
using UnityEngine;

public class HitTable : MonoBehaviour {

	public ActivateNPC npcActivator;
	public Rigidbody tableRigidbody;
	public TipInvoke tipInvoke;

	public void hitTable()
	{
		if(npcActivator == null)
		{
			npcActivator = gameObject.GetComponent<ActivateNPC>();
		}

		// Bails out when either the rigidbody or the activator is missing.
		if(tableRigidbody == null || npcActivator == null)
			return;

		Invoke("actualActivate", 0.7f);

		if(tipInvoke != null)
			tipInvoke.breakInvoke();
	}

	public void actualHit()
	{
		tableRigidbody.isKinematic = false;
		// The force has y between 2500 and 17500 and z between -1500 and -500.
		tableRigidbody.AddForce(new Vector3(0, 2500.0f + Random.value * 15000.0f, -500.0f - Random.value * 1000.0f));
	}

	public void actualActivate()
	{
		npcActivator.ActivateAI();

		Invoke("actualHit", 0.35f);
	}


}
