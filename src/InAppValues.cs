/*
 * Maps the store's in-app packs to the gems, gold, price in USD and localized title of each. A
 * pack is found by its position: an InAppType value indexes productIds, costs and names, and the
 * gems and gold switches follow the same order, so all four must stay aligned. Lookups by product
 * id first find the id's index, then answer as for that InAppType. The amount fields are public
 * and writable, so the switches return whatever was last assigned.
 */
using UnityEngine;

/// <summary>
/// The seven in-app packs: store product id, price in USD, title, and the gems and gold each one
/// gives (remote config overwrites the amounts). A product id that is not a pack gives nothing.
/// </summary>
public static class InAppValues
{
	/// <summary>
	/// Declaration order is the index into the arrays: for example, InApp_3 is index 2, whose
	/// product id is "gold_pack_10_dog" and whose cost is 9.99.
	/// </summary>
	public enum InAppType { InApp_1, InApp_2, InApp_3, InApp_4, InApp_5, InApp_6, InApp_7 }

	public static int InApp_1_Gems = 10;
	public static int InApp_1_Gold = 2000;
	public static int InApp_2_Gems = 25;
	public static int InApp_2_Gold = 0;
	public static int InApp_3_Gems = 0;
	public static int InApp_3_Gold = 12000;
	public static int InApp_4_Gems = 55;
	public static int InApp_4_Gold = 0;
	public static int InApp_5_Gems = 120;
	public static int InApp_5_Gold = 0;
	public static int InApp_6_Gems = 300;
	public static int InApp_6_Gold = 60000;
	public static int InApp_7_Gems = 650;
	public static int InApp_7_Gold = 140000;

	/// <summary>
	/// A new pack needs an enum member, an entry in each of the three arrays at the same position,
	/// and a case in both switches.
	/// </summary>
	private static readonly string[] productIds = { "mixed_pack_2_dog", "gem_pack_5_dog", "gold_pack_10_dog",
		"gem_pack_10_dog", "gem_pack_20_dog", "mixed_pack_50_dog", "mixed_pack_100_dog" };
	private static readonly float[] costs = { 1.99f, 4.99f, 9.99f, 9.99f, 19.99f, 49.99f, 99.99f };
	private static readonly string[] names = { StringKeys.INAPP_TITLE_STARTER_PACK, StringKeys.INAPP_TITLE_SMALL_BOX_OF_GEMS,
		StringKeys.INAPP_TITLE_BOWL_OF_GOLD, StringKeys.INAPP_TITLE_BOWL_OF_GEMS, StringKeys.INAPP_TITLE_BOX_OF_GEMS,
		StringKeys.INAPP_TITLE_BILL_DOGS, StringKeys.INAPP_TITLE_DOG_OF_WALL_STREET };

	public static int getGems(InAppType type)
	{
		switch (type)
		{
			case InAppType.InApp_1: return InApp_1_Gems;
			case InAppType.InApp_2: return InApp_2_Gems;
			case InAppType.InApp_3: return InApp_3_Gems;
			case InAppType.InApp_4: return InApp_4_Gems;
			case InAppType.InApp_5: return InApp_5_Gems;
			case InAppType.InApp_6: return InApp_6_Gems;
			// This also catches any value cast past InApp_7, which then gets pack 7's gems.
			default: return InApp_7_Gems;
		}
	}

	public static int getGold(InAppType type)
	{
		switch (type)
		{
			case InAppType.InApp_1: return InApp_1_Gold;
			case InAppType.InApp_2: return InApp_2_Gold;
			case InAppType.InApp_3: return InApp_3_Gold;
			case InAppType.InApp_4: return InApp_4_Gold;
			case InAppType.InApp_5: return InApp_5_Gold;
			case InAppType.InApp_6: return InApp_6_Gold;
			default: return InApp_7_Gold;
		}
	}

	public static float getCost(InAppType type)
	{
		// The array is indexed directly, so a value cast beyond 6 throws IndexOutOfRangeException,
		// where the switches fall back to pack 7.
		return costs[(int)type];
	}

	public static string getName(InAppType type)
	{
		return Localization.Get(names[(int)type]);
	}

	public static int getGems(string productId)
	{
		int i = indexOf(productId);
		// An unknown id gives index -1, so it gives no gems.
		return i < 0 ? 0 : getGems((InAppType)i);
	}

	public static int getGold(string productId)
	{
		int i = indexOf(productId);
		return i < 0 ? 0 : getGold((InAppType)i);
	}

	public static float getCost(string productId)
	{
		int i = indexOf(productId);
		return i < 0 ? 0f : costs[i];
	}

	/// <summary>
	/// An unknown product id is returned as it is.
	/// </summary>
	public static string getName(string productId)
	{
		int i = indexOf(productId);
		return i < 0 ? productId : getName((InAppType)i);
	}

	private static int indexOf(string productId)
	{
		// Array.IndexOf matches by string equality, so ids must match exactly, case included.
		return System.Array.IndexOf(productIds, productId);
	}
}
