/*
 * Holds two strings and a flag for inspector editing; defines no methods.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LowercaseTEst : MonoBehaviour {

	public string inString;
	public string outString;
	public bool check;
}
