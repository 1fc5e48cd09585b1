/*
 * Keeps a singleton that survives scene loads and holds four lists of wearable items (hats,
 * collars, shoes, glasses). It syncs each item's StuffParams with PrefsKeys. loadDataFromPrefs
 * replaces each entry's prefsParams with the stored values, sets visibility, and saves them back
 * immediately. Items whose index appears in the matching *_notVissibleByDefault array stay hidden
 * until unlocked, and all others become visible. saveStuffPrefs and saveAllStuff write the current
 * in-memory params back by type. StuffData describes one configured item, and StuffParams is its
 * persisted state.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
public class StuffSingleton : MonoBehaviour {
    public static StuffSingleton instance;
    public static StuffSingleton Instance {
        get
        {
            // Uses an object named StuffSingleton if one exists, adding the component if it lacks
            // one. Otherwise it creates the object. The public static field can also be assigned
            // directly, which bypasses this lookup.
            if (instance == null)
            {
                GameObject go = GameObject.Find("StuffSingleton");
                if (go != null)
                {
                    DontDestroyOnLoad(go);
                    StuffSingleton mhat = go.GetComponent<StuffSingleton>();
                    if (mhat != null)
                    {
                        instance = mhat;
                    }
                    else
                    {
                        instance = go.AddComponent<StuffSingleton>();
                    }

                }
                else
                {
                    go = new GameObject("StuffSingleton");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<StuffSingleton>();

                }




            }
            return instance;
        }
    }




    public List<StuffData> hats;
    public List<StuffData> collars;
    public List<StuffData> shoes;
    public List<StuffData> glasses;


    public bool SAVE;

    /// <summary>
    /// These hold indices into the matching list. loadDataFromPrefs calls Contains on each array
    /// for every item, so each array must be non-null even when it is empty.
    /// </summary>
    public int[] HATS_notVissibleByDefault;
    public int[] COLLARS_notVissibleByDefault;
    public int[] SHOES_notVissibleByDefault;
    public int[] GLASSES_notVissibleByDefault;



    public void loadStuffFromPrefs( int number, List<StuffData> stuff, PrefsKeys.StuffType stuffType, bool vissibleByDefault = true)
    {
        if (number == -1)//-1  means we get no stuff on
        {
            return;
        }

        // An index at or past the list end logs an error and loads nothing.
        if (number >= stuff.Count)
        {
            Debug.LogError("Stuff.loadHatFromPrefs : index is out of range");
            return;
        }

        stuff[number].prefsParams = PrefsKeys.getStuffParams(stuffType, number);

        // Visibility is recomputed and saved on every load. With vissibleByDefault false, a locked
        // item is saved as invisible and an unlocked one as visible, so unlocking an item reveals
        // it on the next load.
        if (vissibleByDefault || stuff[number].prefsParams.unlocked == true)
        {//by default everything is vissible. ecxept hats whitch must be unlocked
            stuff[number].prefsParams.visible = true;
            PrefsKeys.saveStuff(stuff[number].prefsParams);
        }
        else
        {                         
            stuff[number].prefsParams.visible = false;
            PrefsKeys.saveStuff(stuff[number].prefsParams);
        }



    }
    public void loadDataFromPrefs()
    {
        // Each of the four loops checks the index against its own hidden-by-default array. The
        // lists must be assigned before this runs.
        int arrOfHatsLength = hats.Count;
        for (int i = 0; i < arrOfHatsLength; i++)
        {
            if (HATS_notVissibleByDefault.Contains(i))
            {
                loadStuffFromPrefs(i, hats, PrefsKeys.StuffType.Hat, false);
            }
            else
            {
                loadStuffFromPrefs(i, hats, PrefsKeys.StuffType.Hat);
            }

        }

        arrOfHatsLength = collars.Count;
        for (int i = 0; i < arrOfHatsLength; i++)
        {
            if (COLLARS_notVissibleByDefault.Contains(i))
            {
                loadStuffFromPrefs(i, collars, PrefsKeys.StuffType.Collar, false);
            }
            else
            {
                loadStuffFromPrefs(i, collars, PrefsKeys.StuffType.Collar);
            }

        }

        arrOfHatsLength = shoes.Count;
        for (int i = 0; i < arrOfHatsLength; i++)
        {
            if (SHOES_notVissibleByDefault.Contains(i))
            {
                loadStuffFromPrefs(i, shoes, PrefsKeys.StuffType.Shoes, false);
            }
            else
            {
                loadStuffFromPrefs(i, shoes, PrefsKeys.StuffType.Shoes);
            }

        }

        arrOfHatsLength = glasses.Count;
        for (int i = 0; i < arrOfHatsLength; i++)
        {
            if (GLASSES_notVissibleByDefault.Contains(i))
            {
                loadStuffFromPrefs(i, glasses, PrefsKeys.StuffType.Glasses, false);
            }
            else
            {
                loadStuffFromPrefs(i, glasses, PrefsKeys.StuffType.Glasses);
            }

        }
    }
    public void saveStuffPrefs(int number, PrefsKeys.StuffType stuffType)
    {
        // A StuffType outside the four handled here does nothing. An index at or past the list end
        // logs an error and returns without saving.
        if (stuffType == PrefsKeys.StuffType.Hat)
        {

            if (number >= hats.Count)
            {
                Debug.LogError("Hats.loadHatFromPrefs : index is out of range");
                return;
            }
            PrefsKeys.saveStuff(hats[number].prefsParams);
        }

        else if (stuffType == PrefsKeys.StuffType.Collar)
        {

            if (number >= collars.Count)
            {
                Debug.LogError("Collars.loadHatFromPrefs : index is out of range");
                return;
            }
            PrefsKeys.saveStuff(collars[number].prefsParams);
        }
        else if (stuffType == PrefsKeys.StuffType.Glasses)
        {

            if (number >= glasses.Count)
            {
                Debug.LogError("Glasses.loadHatFromPrefs : index is out of range");
                return;
            }
            PrefsKeys.saveStuff(glasses[number].prefsParams);
        }
        else if (stuffType == PrefsKeys.StuffType.Shoes)
        {

            if (number >= shoes.Count)
            {
                Debug.LogError("Shoes.loadHatFromPrefs : index is out of range");
                return;
            }
            PrefsKeys.saveStuff(shoes[number].prefsParams);
        }

    }
    public void saveAllStuff()
    {
        // Saves every item in all four lists by index, so each range check inside saveStuffPrefs
        // passes.
        int arrOfHatsLength = hats.Count;
        for (int i = 0; i < arrOfHatsLength; i++)
        {
            saveStuffPrefs(i, PrefsKeys.StuffType.Hat);
        }

        arrOfHatsLength = collars.Count;
        for (int i = 0; i < arrOfHatsLength; i++)
        {
            saveStuffPrefs(i, PrefsKeys.StuffType.Collar);
        }

        arrOfHatsLength = shoes.Count;
        for (int i = 0; i < arrOfHatsLength; i++)
        {
            saveStuffPrefs(i, PrefsKeys.StuffType.Shoes);
        }

        arrOfHatsLength = glasses.Count;
        for (int i = 0; i < arrOfHatsLength; i++)
        {
            saveStuffPrefs(i, PrefsKeys.StuffType.Glasses);
        }
    }
}
/// <summary>
/// Describes one wearable item as configured: display name, prefab, attachment points, gold and
/// gems values, and the persisted params that loading replaces.
/// </summary>
[System.Serializable]
public class StuffData
{
    public string displayName;
    public Object Prefab;
    public Transform[] CenterPoint;
    public Vector3 Rotation; //rotation when shown in collection
    public int gold;
    public int gems;
    [SerializeField]
    public StuffParams prefsParams;
}
/// <summary>
/// Persisted state of one item, where type and number identify it to PrefsKeys. The parameterless
/// constructor serves serialization. The other constructor leaves id as null.
/// </summary>
[System.Serializable]
public class StuffParams
{
    public PrefsKeys.StuffType type;
    public int number;
    public bool visible;
    public bool unlocked;
    public bool purchased;
    public bool used;
    public string id;

    public StuffParams() { }
    public StuffParams(PrefsKeys.StuffType typ,int nr, bool isVisible, bool isUnlocked, bool wasPurchased, bool wasUsed)
    {
        type = typ;
        number = nr;
        visible = isVisible;
        used = wasUsed;
        purchased = wasPurchased;
        unlocked = isUnlocked;
    }
}
