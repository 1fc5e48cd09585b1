/*
 * Reports whether the device can reach the internet. It first asks the platform reachability APIs,
 * and only if they report nothing does it make two blocking HTTP requests in turn to the fixed
 * URL, each with a one-second timeout.
 */
using UnityEngine;

public class ConnectionChecker 
{

	public static bool overrideResponse = true;
	public static bool alwaysTRue = true;
	private static string URL = "https://www.google.com";



	
	public static bool isConnectedToInternet() 
	{


		// WiFi reachability returns at once, without any request.
		if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork) {
			return true;
		}
		switch (Application.internetReachability) 
		{
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			return true;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			return true;
		}
		
		// Reached only when no reachability is reported, so the calling thread can block for up to
		// about a second per request here.
		if (hasConnection()) 
		{
			return true;
		}

		if (checkConnectionResponse(URL)) 
		{
			return true;
		}
		return false;
	}

	private static bool checkConnectionResponse(string url)
	{
		
		try 
		{
			System.Net.HttpWebRequest request = 
				(System.Net.HttpWebRequest) 
					System.Net.WebRequest.Create(URL);
			// Timeout is in milliseconds, so the wait is at most one second.
			request.Timeout = 1000;
			request.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
			System.Net.HttpWebResponse response = 
				(System.Net.HttpWebResponse) request.GetResponse();

			if (response.StatusCode == System.Net.HttpStatusCode.OK)
				return true;
			else
				return false;
		} 
		catch 
		{
			return false;
		}

	}
	
	private static bool hasConnection()
	{
		
		try 
		{
			System.Net.HttpWebRequest request = 
				(System.Net.HttpWebRequest) 
					System.Net.WebRequest.Create(URL);
			request.Timeout = 1000;
			System.Net.WebResponse response = request.GetResponse();
			// Closing releases the connection; any response without an exception counts as
			// connected, whatever its status.
			response.Close();
		} 
		catch 
		{
			return false;
		}
		return true;
		
	}
}
