using UnityEngine;

/// <summary>
/// Marks the push notification service object; LogoutHandler keeps every object that carries it.
/// </summary>
public class PushNotificationsController : MonoBehaviour
{
}
