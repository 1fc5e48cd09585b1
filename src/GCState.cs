using UnityEngine;

/// <summary>
/// Marks the Game Center state object; LogoutHandler keeps every object that carries it.
/// </summary>
public class GCState : MonoBehaviour
{
}
