using UnityEngine;

/// <summary>
/// Marks an object that breaks into a copy of fracturedObject, the prefab that multiplayer's reset
/// instantiates again once it has broken; such an object needs no network rigidbody nor view of
/// its own.
/// </summary>
public class FractureReplace : MonoBehaviour
{
	public Object fracturedObject;
}
