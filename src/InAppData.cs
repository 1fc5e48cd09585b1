/*
 * At Start, fills one shop entry for the chosen Type with its gems, gold, title and cost from
 * InAppValues, with a dollar sign appended to the cost. When the pack holds only one resource, the
 * empty container is hidden and the other is moved to x = 10 so it sits alone.
 */
using UnityEngine;

public class InAppData : MonoBehaviour
{
	private static float OneResourcePositionX = 10f;

	public InAppValues.InAppType Type;
	public InAppGUISerialized InAppGUI;	

	void Start()
	{
		int tmpGold = 0;
		int tmpGems = 0;

		// The two labels are looked up under their containers at runtime, so only the containers,
		// title and cost need inspector references.
		InAppGUI.Gems = InAppGUI.GemContainer.GetComponentInChildren<UILabel>();
		InAppGUI.Gold = InAppGUI.GoldContainer.GetComponentInChildren<UILabel>();

		tmpGems = InAppValues.getGems(Type);
		tmpGold = InAppValues.getGold(Type);

		InAppGUI.Gems.text = tmpGems.ToString();
		InAppGUI.Gold.text = tmpGold.ToString();

		InAppGUI.Title.text = InAppValues.getName(Type);
		
		InAppGUI.Cost.text = InAppValues.getCost(Type).ToString() + "$";

		// If both amounts are zero, only this gold branch runs.
		if(tmpGold == 0) {
			NGUITools.SetActive(InAppGUI.GoldContainer.gameObject ,false);
			InAppGUI.Gold.text = string.Empty;
			InAppGUI.GemContainer.transform.localPosition = new Vector3(OneResourcePositionX, InAppGUI.GemContainer.transform.localPosition.y, InAppGUI.GemContainer.transform.localPosition.z);
		} else if(tmpGems == 0) {
			NGUITools.SetActive(InAppGUI.GemContainer.gameObject, false);
			InAppGUI.Gems.text = string.Empty;
			InAppGUI.GoldContainer.transform.localPosition = new Vector3(OneResourcePositionX, InAppGUI.GemContainer.transform.localPosition.y, InAppGUI.GemContainer.transform.localPosition.z);
		}
	}
}
