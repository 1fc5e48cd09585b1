/*
 * Keeps a list of NPCs and hands the player's transform to each non-null one; other components add
 * and remove entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCController : MonoBehaviour {
	
	public List<NPC_AI> npcs;
	
	public void setPlayerObject (Transform playerTf) {
	
		// npcs must be non-null here, unlike in addNPC and removeNPC, which handle a null list.
		int count = npcs.Count;
		
		if (count == 0) {
			return;
		}
		
		for (int i = 0; i < count; i++) {
			if (npcs[i] != null) {
				
				npcs[i].setPlayerObject(playerTf);
				
			}
		}
	}
	
	public void addNPC(NPC_AI ai)
	{
		if (npcs == null)
		{
			npcs = new List<NPC_AI>();
		}
		
		npcs.Add(ai);
	}
	
	public void removeNPC(NPC_AI ai)
	{
		if (npcs == null)
		{
			return;
		}
		
		if (npcs.Contains(ai))
		{
			npcs.Remove(ai);
		}
	}
}
