/*
 * Links the ad UI to InHouseAdController. It shows and hides the interstitial panel and the banner
 * with the texture they are given, and it reports presses back to the controller. Banner calls go
 * through InHouseAdBanner.instance and do nothing when it or its banner is null. The interstitial
 * uses the texture and animation fields set on this component.
 */
using UnityEngine;

public class InHouseAdGUIController : MonoBehaviour
{
	private string adURL;	
	public UITexture adGraphicsInterstitial;

	private void setAdDataInterstitial(Texture adGraphics) {
		
		adGraphicsInterstitial.mainTexture = adGraphics;

	}
	
	private void setAdDataBanner(Texture adGraphics) {
		if (InHouseAdBanner.instance!=null && InHouseAdBanner.instance.banner!=null && InHouseAdBanner.instance.banner.bannerTexture!=null) {
			InHouseAdBanner.instance.banner.bannerTexture.mainTexture = adGraphics;
		}
	}
		
	public void showInHouseAdPanelInterstitial(Texture adGraphics) {
		setAdDataInterstitial(adGraphics);
		inHouseAdPanelAnimation_Interstitial.Animate(true, false);		

	}

	public void showInHouseAdPanelBanner(Texture adGraphics) {
		setAdDataBanner(adGraphics);
		if (InHouseAdBanner.instance!=null && InHouseAdBanner.instance.banner!=null) {
				InHouseAdBanner.instance.banner.bannerAnimation.Animate(true, false);
		}
	}
	
	/// <summary>
	/// Hiding always reports interstitialClosed to the controller, whether the ad was pressed or
	/// dismissed.
	/// </summary>
	public void hideInHouseAdInterstitial() {
		inHouseAdPanelAnimation_Interstitial.Animate(false, false);		

		InHouseAdController.Instance.interstitialClosed();
	}

	
	public void hideInHouseAdBanner() {
		if (InHouseAdBanner.instance!=null && InHouseAdBanner.instance.banner!=null) {
				InHouseAdBanner.instance.banner.bannerAnimation.Animate(false, false);
		}
	}
	
	
	public PanelAnimationInfo inHouseAdPanelAnimation_Interstitial;


	
	/// <summary>
	/// The click is reported before hiding, so the controller receives interstitialClicked and then
	/// interstitialClosed.
	/// </summary>
	public void inHouseAdPressed_Interstitial() {
		InHouseAdController.Instance.interstitialClicked();
		hideInHouseAdInterstitial();		
	}

	public void inHouseAdPressed_Banner() {
		InHouseAdController.Instance.bannerClicked();
		hideInHouseAdBanner();		
	}
}
