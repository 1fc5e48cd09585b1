/*
 * A test screen whose single button shows an ad when pressed.
 */
using UnityEngine;

public class StartExample : MonoBehaviour {
		
	void OnGUI(){


		if (GUI.Button (new Rect (400,200,150,50), "show ad"))
		{
				//start ad
				AdvancedAds.Instance.showAd();
		}
	}
}
