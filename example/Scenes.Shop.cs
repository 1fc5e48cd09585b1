using UnityEngine;

/// <summary>
/// The shop's part of a menu's scene, for the menus' builders to add: the in-app controller that
/// connects the store when the scene starts, the hidden shop panel with its seven packs, and the
/// first-offer button. A pack is bought with "send InAppController InApp_N" (its button's message).
/// </summary>
public static partial class Scenes
{
	/// <summary>A panel that the scene shows hidden: it takes its hidden state once its scripts are awake.</summary>
	public class ShopStartsHidden : MonoBehaviour
	{
		void Start()
		{
			GetComponent<PanelAnimationInfo>().Animate(false, true);
			Destroy(this);
		}
	}

	/// <summary>
	/// Adds "InAppController" and the "Shop" panel under menu; the menu's builder wires the returned
	/// panel (ChooseLevelController.inAppController, CharacterCustomizationGUI's inAppsGUI,
	/// MultiplayerMenuGUIController.shop).
	/// </summary>
	public static InAppGUIController AddShop(GameObject menu)
	{
		InAppController controller = Child(menu, "InAppController").AddComponent<InAppController>();
		controller.Gems = Child(controller.gameObject, "Gems").AddComponent<UILabel>();
		controller.Gold = Child(controller.gameObject, "Gold").AddComponent<UILabel>();

		GameObject shop = Child(menu, "Shop");
		shop.AddComponent<PanelAnimationInfo>();
		shop.AddComponent<ShopStartsHidden>();
		for (int i = 0; i < 7; i++)
		{
			GameObject pack = Child(shop, "InApp_" + (i + 1));
			InAppData data = pack.AddComponent<InAppData>();
			data.Type = (InAppValues.InAppType)i;
			data.InAppGUI = new InAppGUISerialized();
			data.InAppGUI.GemContainer = Child(pack, "Gems").transform;
			Child(data.InAppGUI.GemContainer.gameObject, "Value").AddComponent<UILabel>();
			data.InAppGUI.GoldContainer = Child(pack, "Gold").transform;
			Child(data.InAppGUI.GoldContainer.gameObject, "Value").AddComponent<UILabel>();
			data.InAppGUI.Title = Child(pack, "Title").AddComponent<UILabel>();
			data.InAppGUI.Cost = Child(pack, "Cost").AddComponent<UILabel>();
		}
		return shop.AddComponent<InAppGUIController>();
	}

	/// <summary>
	/// The first-offer button with its time label; its click is "send SpecialOfferButton buttonPressed".
	/// </summary>
	public static SpecialOfferButton AddSpecialOfferButton(GameObject menu)
	{
		GameObject holder = Child(menu, "SpecialOfferButton");
		SpecialOfferButton button = holder.AddComponent<SpecialOfferButton>();
		button.buttonPanelAnimation = Panel(holder, "SpecialOfferPanel");
		button.offerTime = Child(button.buttonPanelAnimation.gameObject, "OfferTime").AddComponent<UILabel>();
		return button;
	}
}
