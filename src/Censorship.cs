/*
 * Offers two static text filters: Rehab swaps a recognized drink name for soda or water, and
 * CorrectName rewrites listed words in a name.
 */
using UnityEngine;

public class Censorship : MonoBehaviour {


	static string alko = "beer,vine,white vine, red vine,whisky,whiskey";

	static string[] replaceWith =  new string[]{"soda","water"};
	static string[] disallowedNames = new string[]{"fuck","bitch","ass","dick","pussy","sex","shit","crap","fag","slut","damn","darn","douche","piss","cunt","cock","arse","whore","bugger","twat"};
	static string replaceSwearWith = "noswear";
	public static string Rehab(string input){

		string testString = input.ToLower ();

		// The lowered input is searched for inside the comma-separated list, so a match is any
		// substring of that list.
		if(alko.Contains(testString)){
			return replaceWith[Random.Range(0,replaceWith.Length)];
		}
		return input;

	}

	public static string CorrectName(string input){
        string testString = input.ToLower();
        int length = disallowedNames.Length;
        bool swearWordFound = false;

        for (int i = 0; i < length; i++) {
            if (testString.Contains(disallowedNames[i])) {
                testString = testString.Replace(disallowedNames[i], replaceSwearWith);
                swearWordFound = true;
            }
        }

        // Names with no listed word keep their case; otherwise the lowered text is returned, e.g.
        // "BigAss" becomes "bignoswear".
        if( !swearWordFound ) { return input; }

        return testString;
	}
}
