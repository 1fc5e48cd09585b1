/*
 * Picks a starting quality level from 0 to 2 from the screen resolution. It also checks whether
 * the screen diagonal, from pixels and dpi, is at least 6.7 inches, and gives tablets one level
 * lower.
 */
using UnityEngine;

public class QualityAndroidSettings : MonoBehaviour {
	public float[] qualityLevelMultiplier = {5f, 30f, 80f, 130f, 200f, 320f}; //low - mid - high - 1080p - 2k - 4k
	public int AutoChooseQualityLevel(int maxLevel){
		int level = 0;
			Resolution res = Screen.currentResolution;
			// E.g. at 1920x1080 a phone gets 2 and a tablet 1; at 1280x720 a phone gets 1 and a
			// tablet 0; below 1150 on both sides every device gets 0.
			if (res.height >= 1700 || res.width >= 1700) {
				//Mid | High
				if (IsTablet()) {
					level = 1;
				} else {
					level = 2;
				}
			} else if (res.height >= 1150 || res.width >= 1150){
				//Low | Mid
				if (IsTablet()) {
					level = 0;
				} else {
					level = 1;
				}
			} else {
				//safemode - for small or unusual screens
				level = 0;
			}	

		return level;
	}
	private bool IsTablet() {
		float screenWidth = (float)Screen.width/(float)Screen.dpi;
		float screenHeight = (float)Screen.height/(float)Screen.dpi;
		
		double size = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) +  Mathf.Pow(screenHeight, 2));        
		if (size >= 6.7f) {
			return true;
		} else {
			return false;
		}
	}
}
