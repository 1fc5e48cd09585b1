/*
 * Stores strings and numbers in PlayerPrefs as encoded text and decodes them on read. Numbers
 * first become their ToString text. The text is then written as the decimal code of each ASCII
 * byte, with a separator picked at random from stringSeparators between codes. Reading splits on
 * all separators and turns each code back into a character. Getters without a default return an
 * empty string or zero when the key is missing or will not parse. The overloads with a default
 * return it only when the key is absent.
 */
using UnityEngine;
using System.Text;

public static class SimpleCrypt
{
	private const bool useCrypt = true;
	/// <summary>
	/// Reading splits on every entry here, so changing or removing one breaks values already stored
	/// with it.
	/// </summary>
	private static string[] stringSeparators = {"!#<031>?","#<029>!","#<920>#","#<820##","#<075>#"};
	/// <summary>
	/// A stored value equal to this is read back as an empty string.
	/// </summary>
	private static string empty_string = "$%$";
	
	private static bool debug_enabled = false;
	
	/// <summary>
	/// Checks PlayerPrefs directly, so it is true for keys written by any code, not only by this
	/// class.
	/// </summary>
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}
	
	public static void SetString (string key,string value)
	{
		if (debug_enabled)
		{
			Debug.Log("setstring key "+key+" value "+value);	
		}
		
		string asciistr = stringToASCII(value);
		
		PlayerPrefs.SetString(key,asciistr);
	}
	
	public static void SetFloat (string key,float value)
	{
		string asciistr = floatToASCII(value);
		
		PlayerPrefs.SetString(key,asciistr);
	}
	
	public static void SetLong (string key,long value)
	{
		string asciistr = longToASCII(value);
		
		PlayerPrefs.SetString(key,asciistr);
	}
	
	public static void SetInt (string key,int value)
	{
		string asciistr = intToASCII(value);
		
		PlayerPrefs.SetString(key,asciistr);
	}
	
	public static string GetString (string key)
	{
		if (debug_enabled)
		{
			Debug.Log("getstring key "+key);	
		}
		
		// A missing key gives an empty stored string, which decodes to an empty string.
		return getStringFromASCII(PlayerPrefs.GetString(key));
	}
	
	public static string GetString (string key,string default_value)
	{			
		if (debug_enabled)
		{
			Debug.Log("getstring key "+key+" default value "+default_value);	
		}
		
		if (PlayerPrefs.HasKey(key))
		{
			return getStringFromASCII(PlayerPrefs.GetString(key));	
		}
		return default_value;
	}
	
	public static int GetInt (string key)
	{
		if (debug_enabled)
		{
			Debug.Log("getint start "+key);
		}
		
		// A missing or non-numeric value gives 0, because the parse fails.
		return getIntFromASCII(PlayerPrefs.GetString(key));
	}

	public static int GetInt (string key,int default_value)
	{			
		if (debug_enabled)
		{
			Debug.Log("getint start "+key+" default value "+default_value);
		}
		
		if (PlayerPrefs.HasKey(key))
		{			
			if (debug_enabled)
			{
				Debug.Log("HAS KEY , VALUE IS "+PlayerPrefs.GetString(key));
			}			
			return getIntFromASCII(PlayerPrefs.GetString(key));
		}
		else
		{
			if (debug_enabled)
			{
				Debug.Log(" NO KEY! RETURNING DEFAULT");	
			}
		}
		return default_value;
	}
	
	public static float GetFloat (string key)
	{
		if (debug_enabled)
		{
			Debug.Log("getfloat start "+key);	
		}
		
		return getFloatFromASCII(PlayerPrefs.GetString(key));			
	}
	
	public static float GetFloat (string key,float default_value)
	{			
		if (debug_enabled)
		{
			Debug.Log("getfloat start "+key);	
		}
		
		if (PlayerPrefs.HasKey(key))
		{
			return getFloatFromASCII(PlayerPrefs.GetString(key));	
		}
		return default_value;
	}
	
	public static long GetLong (string key)
	{
		if (debug_enabled)
		{
			Debug.Log("getlong start "+key);	
		}
		
		return getLongFromASCII(PlayerPrefs.GetString(key));			
	}
	
	public static long GetLong (string key,long default_value)
	{			
		if (debug_enabled)
		{
			Debug.Log("getlong start "+key);	
		}
		
		if (PlayerPrefs.HasKey(key))
		{
			return getLongFromASCII(PlayerPrefs.GetString(key));	
		}
		return default_value;
	}
	
	private static string floatToASCII(float input)
	{
		if (debug_enabled)
		{
			Debug.Log("floatToASCII start "+input);
		}
		
		return stringToASCII(input.ToString());
	}
	
	private static string intToASCII(int input)
	{
		if (debug_enabled)
		{
			Debug.Log("intToASCII start "+input);
		}
		
		return stringToASCII(input.ToString());
	}
	
	private static string longToASCII(long input)
	{
		if (debug_enabled)
		{
			Debug.Log("longToASCII start "+input);	
		}
		
		return stringToASCII(input.ToString());
	}
	
	/// <summary>
	/// Example: "Hi" has the ASCII bytes 72 and 105, so it becomes "72", then a random separator,
	/// then "105". The same value can therefore be stored as different text on each write. An empty
	/// input gives an empty result, and characters outside ASCII are encoded as the '?' byte, 63.
	/// </summary>
	private static string stringToASCII(string input)
	{
		if (debug_enabled)
		{
			Debug.Log("stringToASCII start "+input +" input length "+input.Length);	
		}			
		
		bool firstpass = true; 
		
		string final = string.Empty;
		
		byte[] arr = ASCIIEncoding.ASCII.GetBytes(input);

		for(int i = 0; i < arr.Length; i++)
		{			
			if (firstpass)
			{
				final += arr[i].ToString();
				firstpass = false;
			}
			else
			{
				int index = System.Convert.ToInt32(Random.Range(0,stringSeparators.Length-1));					
				final = final +(stringSeparators[index])+(arr[i] .ToString());				
			}
		}
		
		return final; 
	}
	
	private static string getStringFromASCII(string input)
	{
		if (input == empty_string || input == string.Empty)
		{
			return string.Empty;	
		}
		
		if (debug_enabled)
		{
			Debug.Log("getStringFromASCII start "+input+" length "+input.Length);
		}
		
		string final = string.Empty;
		
		// StringSplitOptions.None keeps empty pieces, and int.Parse throws on them and on any
		// non-numeric piece. Stored text must therefore be exactly the codes and separators
		// written by stringToASCII.
		string[] splitted = input.Split(stringSeparators,System.StringSplitOptions.None);
						
		for (int i=0;i<splitted.Length;i++)
		{
			// Each code becomes the char with that value, which reverses the byte step for ASCII
			// text.
			string temp = System.Convert.ToChar(int.Parse(splitted[i])).ToString();
			final = final + temp;			
		}							
		
		return final;
	}
	
	/// <summary>
	/// TryParse sets result to zero when it fails, so both branches return 0 for unreadable text.
	/// The int and long versions below behave the same way.
	/// </summary>
	private static float getFloatFromASCII(string input)
	{
		if (debug_enabled)
		{
			Debug.Log("getFloatFromASCII "+input);		
		}
		
		float result = 0.0f;
		if (float.TryParse(getStringFromASCII(input),out result))
		{
			return result;
		}
		return result;
	}
	
	private static int getIntFromASCII(string input)
	{
		if (debug_enabled)
		{
			Debug.Log("getIntFromASCII "+input);		
		}
		
		int result = 0 ;
		if (int.TryParse(getStringFromASCII(input),out result))
		{
			return result;
		}
		return result;
	}
	
	private static long getLongFromASCII(string input)
	{
		if (debug_enabled)
		{
			Debug.Log("getLongFromASCII "+input);			
		}
		
		long result = 0 ;
		if (long.TryParse(getStringFromASCII(input),out result))
		{
			return result;
		}
		return result;
	}
}
