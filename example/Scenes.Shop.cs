using UnityEngine;

/// <summary>
/// The shop's part of a menu's scene, for the menus' builders to add: the in-app controller that
/// connects the store when the scene starts, the hidden shop panel with its seven packs, and the
/// first-offer button. A pack is bought with "send InAppController InApp_N" (its button's message).
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Adds "InAppController" and the "Shop" panel under menu; the menu's builder wires the returned
	/// panel (ChooseLevelController.inAppController, CharacterCustomizationGUI's inAppsGUI,
	/// MultiplayerMenuGUIController.shop).
	/// </summary>
	public static InAppGUIController AddShop(GameObject menu)
	{
		InAppController controller = MenuChild(menu, "InAppController").AddComponent<InAppController>();
		controller.Gems = MenuChild(controller.gameObject, "Gems").AddComponent<UILabel>();
		controller.Gold = MenuChild(controller.gameObject, "Gold").AddComponent<UILabel>();

		GameObject shop = MenuChild(menu, "Shop");
		shop.AddComponent<PanelAnimationInfo>();
		shop.AddComponent<MenuStartsHidden>();
		for (int i = 0; i < 7; i++)
		{
			GameObject pack = MenuChild(shop, "InApp_" + (i + 1));
			InAppData data = pack.AddComponent<InAppData>();
			data.Type = (InAppValues.InAppType)i;
			data.InAppGUI = new InAppGUISerialized();
			data.InAppGUI.GemContainer = MenuChild(pack, "Gems").transform;
			MenuChild(data.InAppGUI.GemContainer.gameObject, "Value").AddComponent<UILabel>();
			data.InAppGUI.GoldContainer = MenuChild(pack, "Gold").transform;
			MenuChild(data.InAppGUI.GoldContainer.gameObject, "Value").AddComponent<UILabel>();
			data.InAppGUI.Title = MenuChild(pack, "Title").AddComponent<UILabel>();
			data.InAppGUI.Cost = MenuChild(pack, "Cost").AddComponent<UILabel>();
		}
		return shop.AddComponent<InAppGUIController>();
	}

	/// <summary>
	/// The first-offer button with its time label; its click is "send SpecialOfferButton buttonPressed".
	/// </summary>
	public static SpecialOfferButton AddSpecialOfferButton(GameObject menu)
	{
		GameObject holder = MenuChild(menu, "SpecialOfferButton");
		SpecialOfferButton button = holder.AddComponent<SpecialOfferButton>();
		button.buttonPanelAnimation = MenuPanel(holder, "SpecialOfferPanel", false);
		button.offerTime = MenuChild(button.buttonPanelAnimation.gameObject, "OfferTime").AddComponent<UILabel>();
		return button;
	}
}
