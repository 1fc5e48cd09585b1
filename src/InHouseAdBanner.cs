/*
 * Each Awake sets the static instance, so the last banner created wins; it exposes its texture and
 * animation and passes presses on to InfoFeedback.
 */
using UnityEngine;

public class InHouseAdBanner : MonoBehaviour {
		
	public static InHouseAdBanner instance;

	public BannerAnchors banner;
	
	void Awake()
	{
		instance = this;
	}
	
	
	public BannerAnchors getBanner()
	{
		return banner;
	}
	
	public void bannerPressed()
	{
		InfoFeedback.Instance.inHouseAdBannerPressed();
	}
}

[System.Serializable]
public class BannerAnchors
{		
	public PanelAnimationInfo bannerAnimation;
	
	public UITexture bannerTexture;
}
