using UnityEngine;

/// <summary>
/// One more object that a Combo tells of its completion: method is sent to receiver with the
/// combo's object as argument.
/// </summary>
[System.Serializable]
public class ComboReceiverData
{
	public GameObject receiver;
	public string method;
}
