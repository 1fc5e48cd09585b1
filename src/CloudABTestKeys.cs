using UnityEngine;

/// <summary>
/// Field names of one A/B test inside the stored multipleABTests record. Changing a value breaks
/// reading records saved with the old name.
/// </summary>
public class CloudABTestKeys : MonoBehaviour {

	public static string dimension = "dimension";
	public static string id = "id";
	public static string isActive = "isActive";
	public static string variant = "variant";
}
