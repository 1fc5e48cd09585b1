/*
 * Picks where the banner is anchored, either per scene or per active special event, and makes
 * itself available as a lazily created singleton that survives scene loads. Turning an event on
 * asks InHouseAdController to re-check whether an ad should be shown, and turning it off closes
 * the banner.
 */
using UnityEngine;
using System.Collections.Generic;
// Easy Call: accessible through component, instance, persistent and singleton

public class InHouseAdDisplaySettings : MonoBehaviour {
    
    [System.Serializable]public class BannerDisplayParams{
        public BannerAnchor bannerAnchor;
        public string SceneOrEvent=string.Empty;
    }
    
    public BannerAnchor defaultBannerAnchor= BannerAnchor.BottomLeft;
    public List<BannerDisplayParams> bannerDisplaySettings;
    public string currentSpecialEvent=string.Empty;
	private static InHouseAdDisplaySettings instance; 

	/// <summary>
	/// The lookup runs only while the cached reference is null. It tries an instance already in the
	/// scene first, then creates a new GameObject. Whichever it finds is marked DontDestroyOnLoad,
	/// so later scene loads keep it.
	/// </summary>
	public static InHouseAdDisplaySettings Instance {
        get {
            if (instance == null) {
                //if none, try to find one in the scene
                instance = GameObject.FindObjectOfType<InHouseAdDisplaySettings>();

                //if still none, add a new object
                if (instance == null) {
                    instance = new GameObject("InHouseAdDisplaySettings").AddComponent<InHouseAdDisplaySettings>();
                }
                
                if (instance != null) {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        } 
    }

    /// <summary>
    /// An active special event takes the place of the scene name. With currentSpecialEvent "Sale",
    /// an entry whose SceneOrEvent is "Sale" is used even on a scene that has its own entry. The
    /// first match wins, and defaultBannerAnchor is returned when the list is null, empty or has no
    /// match.
    /// </summary>
    public BannerAnchor getBannerAnchorForSceneOrOverrideWithEvent(string scene){
        BannerAnchor result= defaultBannerAnchor;
        if (bannerDisplaySettings==null || bannerDisplaySettings.Count<1){
            return result;
        }

        if (currentSpecialEvent!=string.Empty){
            scene= currentSpecialEvent;
        }
        
        for (int i = 0; i < bannerDisplaySettings.Count; i++) {
            if (scene==bannerDisplaySettings[i].SceneOrEvent){
                return bannerDisplaySettings[i].bannerAnchor;
            }
        }
        return result;
    }
    
    /// <summary>
    /// The event is stored before the controller check runs, so any ad shown by that check already
    /// sees the event as current.
    /// </summary>
    public void enableSpecialEvent(string eventName){
        currentSpecialEvent= eventName;
        InHouseAdController.Instance.checkIfShouldShowAd();
    }
    
    public void disableSpecialEvent(){
        currentSpecialEvent= string.Empty;
        InHouseAdController.Instance.closeBanner();
    }
    
    public string CurrentSpecialEvent{get{return currentSpecialEvent;}}
}
