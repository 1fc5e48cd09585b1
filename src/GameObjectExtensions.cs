/*
 * Reports a GameObject as active only when it and every parent are active.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static bool GetActive(this GameObject target)
    {
        return target.activeInHierarchy; //activeInHierarchy
    }
}
