/*
 * Static backend defaults for the special offer: visibility, timing and scene filter, image file
 * names, and rewards for the first and next offers, which FirstInappBackendManager reads and
 * forwards to FirstInappOfferConfig.
 */
using UnityEngine;

public class FirstInapBackendConfig : MonoBehaviour {

	public static bool showSpecialOffer = false;
    public static Texture offerTexture = null;

    public static float minTimePlayed = 60f;
    public static string excludedScenes = "levels";
    public static string firstTextureNameBase = "ChristmasOfferFirst";
    public static int firstGems = 0;
    public static int firstGold = 0;
    public static string firstStuffType = "Hat";
    public static int firstStuffIndex = -1;
    public static bool firstAddStuff = false;
    public static string nextTextureNameBase = "ChristmasOfferNext";
    public static int nextGems = 0;
    public static int nextGold = 0;
    public static string nextStuffType = "Hat";
    public static int nextStuffIndex = -1;
    public static bool nextAddStuff = false;
}
