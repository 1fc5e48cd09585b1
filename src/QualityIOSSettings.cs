/*
 * Holds a quality level for each iOS device model, set in the inspector. The deprecated models and
 * defaultOther have no initializer, so they are 0 unless set.
 */
using UnityEngine;

public class QualityIOSSettings : MonoBehaviour {
	public int iphone4s = 1;
	
	public int iphone5 = 2;
	
	public int iphone5c = 2;
	
	public int iphone5s = 3;
	
	public int iphone6 = 3;
	public int iphone6plus = 3;
	public int iphoneNew = 3;
	
	// iPod:
	public int ipod5 = 1;
	public int ipodNew = 2;
	
	// iPad:
	public int ipad2 = 1;
	public int ipad3 = 1;
	public int ipad4 = 2;
	
	public int ipadMini1 = 1;
	public int ipadMini2 = 2;
	public int ipadMini3 = 3;
	
	public int ipadAir = 3;
	public int ipadAir2 = 3;
	public int ipadNew = 3;
	
	// deprecated devices

	public int iphone3GS;
	public int iphone4;
	
	public int ipod4;
	
	public int ipad1;
	
	// default quality for other new devices
	public int defaultOther;
}
