/*
 * Holds the live settings of the first in-app special offer as public statics and picks which of
 * two backend-supplied offers applies. setInappOffers makes that choice once, stores it in player
 * prefs through PrefsKeysMain, and reuses it on later calls; handleFirstTimeLogin clears the
 * choice again while the offer has not been displayed. A private static cache mirrors four offer
 * prefs, filled by cacheFirstInappOfferPrefs and written back by saveFirstInappPrefsFromCache.
 */
using System;

using UnityEngine;

using BrainCloud;
using static PrefsKeys;

public class FirstInappOfferConfig : MonoBehaviour {

	public const float CONDITION_CHECK_REPEAT_RATE = 5f; //5 seconds between checks
	public static bool showSpecialOffer = true; //show it?
    public static float minTimePlayed = 420f; //amount of seconds that has to pass until the offer is displayed
    public static string excludedScenes = "levels";//the string, inside the scene name, which makes this feature work only when not played in this level

    //local server control
    public static bool inited = false;
    /// <summary>
    /// Content of the offer in effect, written by setInappOffers from whichever offer it picks.
    /// </summary>
    public static Texture offerTexture = null;
    public static int gems = 0;
    public static int gold = 0;
    public static bool isFirstInapp = true;

    public static bool addStuff = false;
    public static PrefsKeys.StuffType stuff = PrefsKeys.StuffType.Hat;
    public static int stuffIndex = -1;
    
    // STATIC VARIABLES

    private static bool isInappSpecialOffer = false;
	private static int inappSpecialOfferGems = 0;
	private static int inappSpecialOfferGold = 0;
	
	/// <summary>
	/// Set when the class is first used; clearStaticVariables resets it the same way, and
	/// cacheFirstInappOfferPrefs replaces it with the stored value.
	/// </summary>
	private static long inappSpecialOfferFirstTimeShown = DateTime.Now.Ticks;
	private static bool inappSpecialOfferBought = false;
	private static bool inappSpecialOfferValueSet = false;
    private static bool inappSpecialOfferCheaper = true;
    

    /// <summary>
    /// The choice rests on the stored cheaper flag. On the first call after it is unset, the flag
    /// takes the current ads-enabled setting, e.g. ads on gives cheaper true and the first offer;
    /// later calls read the stored flag until handleFirstTimeLogin resets it, so toggling ads
    /// doesn't switch offers. Both textures must be non-null because the log reads
    /// offerTexture.name.
    /// </summary>
    public static void setInappOffers(Texture firstOfferTexture, int firstGems, int firstGold, bool firstAddStuff, string firstStuff, int firstStuffIndex,
                                      Texture secondOfferTexture, int secondGems, int secondGold, bool secondAddStuff, string secondStuff, int secondStuffIndex)
    {
        bool showFirstOffer = true;
        if (!PrefsKeysMain.getInappSpecialOfferValueSet())
        {
            Debug.Log(" <color=magenta>  [ 1 ] </color>");
            PrefsKeysMain.setInappSpecialOfferValueSet(true);
            if (PrefsKeysMain.getAdsEnabled())
            {
                Debug.Log(" <color=magenta>  [ 2 ] </color>");
                PrefsKeysMain.setInappSpecialOfferIsCheaper(true);
                showFirstOffer = true;
            }
            else
            {
                Debug.Log(" <color=magenta>  [ 3 ] </color>");
                PrefsKeysMain.setInappSpecialOfferIsCheaper(false);
                showFirstOffer = false;
            }
        }
        else
        {
            Debug.Log(" <color=magenta>  [ 4 ] </color>");
            showFirstOffer = PrefsKeysMain.getInappSpecialOfferIsCheaper();
        }

        if (showFirstOffer)
        {
            Debug.Log(" <color=magenta>  [ 5 ] </color>");
            offerTexture = firstOfferTexture;
            gems = firstGems;
            gold = firstGold;
            isFirstInapp = true;
            // Assigned before stringToStuffType runs, so an unknown stuff name's reset to -1
            // overrides this index.
            stuffIndex = firstStuffIndex;
            addStuff = firstAddStuff;
            stuff = FirstInappOfferConfig.stringToStuffType(firstStuff);
        }
        else
        {
            Debug.Log(" <color=magenta>  [ 6 ] </color>");
            offerTexture = secondOfferTexture;
            gems = secondGems;
            gold = secondGold;
            isFirstInapp = false;
            stuffIndex = secondStuffIndex;
            addStuff = secondAddStuff;
            stuff = FirstInappOfferConfig.stringToStuffType(secondStuff);
        }

        Debug.Log("<color=cyan> offerTexture" + offerTexture.name + " </color>");
        Debug.Log("<color=cyan> gems" + gems + " </color>");
        Debug.Log("<color=cyan> gold" + gold + " </color>");
        Debug.Log("<color=cyan> isFirstInapp" + isFirstInapp + " </color>");
        Debug.Log("<color=cyan> stuffIndex" + stuffIndex + " </color>");
        Debug.Log("<color=cyan> addStuff" + addStuff + " </color>");
        Debug.Log("<color=cyan> stuff" + stuff + " </color>");

        inited = true;

    }

    /// <summary>
    /// Matches the six known names case-insensitively, e.g. HAT and hat both give Hat. Any other
    /// text logs an error, sets stuffIndex to -1 and falls back to Hat.
    /// </summary>
    private static StuffType stringToStuffType(string type)
    {
        if (type.ToLower() == "cat")
        {
            return StuffType.Cat;
        }
        else if(type.ToLower() == "character")
        {
            return StuffType.Character;
        }
        else if(type.ToLower() == "collar")
        {
            return StuffType.Collar;
        }
        else if(type.ToLower() == "glasses")
        {
            return StuffType.Glasses;
        }
        else if(type.ToLower() == "hat")
        {
            return StuffType.Hat;
        }
        else if(type.ToLower() == "shoes")
        {
            return StuffType.Shoes;
        }

        Debug.LogError("wrong stuff type!");

        stuffIndex = -1;

        return StuffType.Hat;
    }

    /// <summary>
    /// Resets the private cache and inited to their initial values; public offer content is left
    /// unchanged.
    /// </summary>
    private static void clearStaticVariables()
    {
        isInappSpecialOffer = false;
        inappSpecialOfferGems = 0;
        inappSpecialOfferGold = 0;
        inappSpecialOfferFirstTimeShown = DateTime.Now.Ticks;
        inappSpecialOfferBought = false;
        inappSpecialOfferValueSet = false;
        inappSpecialOfferCheaper = true;
        inited = false;
    }

    /// <summary>
    /// The button is hidden and the cache cleared first. The value-set pref is cleared only while
    /// the offer hasn't been displayed, so the next setInappOffers call decides again from the ads
    /// setting.
    /// </summary>
    public static void handleFirstTimeLogin()
    {
        Debug.Log("<color=cyan> handleFirstTimeLogin </color>");

        if (SpecialOfferButton.Instance != null)
        {
            SpecialOfferButton.Instance.show(false);
        }

        clearStaticVariables();

        if (!PrefsKeysMain.getInappSpecialOfferDisplayed())
        {
            Debug.Log("<color=cyan> reset special offer value </color>");
            PrefsKeysMain.setInappSpecialOfferValueSet(false);
        }
    }

    public static void cacheFirstInappOfferPrefs()
    {
        // Passes the current time in ticks to the stored-time getter.
        inappSpecialOfferFirstTimeShown = PrefsKeysMain.getFirstSpecialOfferTime(DateTime.Now.Ticks);
        inappSpecialOfferBought = PrefsKeysMain.getInappSpecialOfferBought();
        inappSpecialOfferValueSet = PrefsKeysMain.getInappSpecialOfferValueSet();
        inappSpecialOfferCheaper = PrefsKeysMain.getInappSpecialOfferIsCheaper();
    }

    /// <summary>
    /// Writes back whatever the cache holds; without a prior cacheFirstInappOfferPrefs call that is
    /// the initial values, cheaper true and value-set false, overwriting the stored choice.
    /// </summary>
    public static void saveFirstInappPrefsFromCache()
    {
        PrefsKeysMain.setFirstSpecialOfferTime(inappSpecialOfferFirstTimeShown);
        PrefsKeysMain.setInappSpecialOfferBought(inappSpecialOfferBought);
        PrefsKeysMain.setInappSpecialOfferValueSet(inappSpecialOfferValueSet);
        PrefsKeysMain.setInappSpecialOfferIsCheaper(inappSpecialOfferCheaper);
    }


}
