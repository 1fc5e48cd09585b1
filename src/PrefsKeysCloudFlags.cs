/*
 * Keeps a login-used flag in SimpleCrypt storage as the integer 1 or 0.
 */
using UnityEngine;

//klasa odpowiedzialna za przechowywanie danych tyczacych sie znacznikow dla los#

public class PrefsKeysCloudFlags : MonoBehaviour {
	
	private static string last_flag_key = "_XMostRecent";
	
	private static string usedLogin = "usedLogin";
	
	public static void setUsedLogin(bool usedLogin){
		if(usedLogin)
			SimpleCrypt.SetInt(PrefsKeysCloudFlags.usedLogin, 1);
		else 
			SimpleCrypt.SetInt(PrefsKeysCloudFlags.usedLogin, 0);
	}
	
	public static bool getUsedLogin(){
		// A missing key reads as the default 0, so both it and any value other than 1 return
		// false.
		if(SimpleCrypt.GetInt(usedLogin, 0) == 1)
			return true;
		return false;
	}
			
}
