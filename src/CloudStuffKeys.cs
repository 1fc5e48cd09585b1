/*
 * Field names shared by accessory and character JSON, used by CloudEntity for both export and
 * import.
 */
using UnityEngine;

public class CloudStuffKeys : MonoBehaviour {
	
	public static string type = "type";
    public static string number = "number";
    public static string visible = "visible";
    public static string unlocked = "unlocked";
    public static string purchased = "purchased";
    public static string used = "used";
    public static string id = "id";
}
