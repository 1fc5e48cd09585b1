/*
 * When it awakes, spawns one accessory model as a child of this object, taking the item from the
 * StuffSingleton list for stuffType at index stuffNumber.
 */
using System;
using UnityEngine;

public class StuffCustomizationInitializer : MonoBehaviour
{
    public int stuffNumber;
    public PrefsKeys.StuffType stuffType;

    private void Awake()
    {
        // Types other than these four spawn nothing, and stuffNumber must be a valid index into
        // the list chosen.
        if (this.stuffType == PrefsKeys.StuffType.Collar)
        {
            this.InitializeStuff(StuffSingleton.Instance.collars[this.stuffNumber]);
        }
        else if (this.stuffType == PrefsKeys.StuffType.Glasses)
        {
            this.InitializeStuff(StuffSingleton.Instance.glasses[this.stuffNumber]);
        }
        else if (this.stuffType == PrefsKeys.StuffType.Hat)
        {
            this.InitializeStuff(StuffSingleton.Instance.hats[this.stuffNumber]);
        }
        else if (this.stuffType == PrefsKeys.StuffType.Shoes)
        {
            this.InitializeStuff(StuffSingleton.Instance.shoes[this.stuffNumber]);
        }
    }

    public GameObject InitializeStuff(StuffData stuff)
    {
        GameObject obj2 = null;
        obj2 = UnityEngine.Object.Instantiate(stuff.Prefab, Vector3.zero, Quaternion.identity) as GameObject;
        // Parented before the local values are set, so the rotation and zero offset are relative
        // to this object.
        obj2.transform.parent = base.transform;
        obj2.transform.localRotation = Quaternion.Euler(stuff.Rotation);
        obj2.transform.localPosition = Vector3.zero;
        obj2.name = stuff.displayName;
        return obj2;
    }
}
