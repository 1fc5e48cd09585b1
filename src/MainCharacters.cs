/*
 * Keeps a singleton that survives scene loads and holds the list of characters. It moves each
 * character's stored parameters between that list and PrefsKeys. Loading replaces each entry's
 * prefsParams with PrefsKeys.getStuffParams for the Character type at that list index. Saving
 * passes each entry's prefsParams to PrefsKeys.saveStuff. The characters list must be assigned
 * before either loop runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainCharacters : MonoBehaviour {
    private static MainCharacters instance;
    public static MainCharacters Instance {
        get
        {
            if (instance == null)
            {
                // Uses an object named MainCharactersSingleton if one exists, adding the component
                // if it lacks one. Otherwise it creates the object. In both cases the object
                // survives scene loads.
                GameObject go = GameObject.Find("MainCharactersSingleton");
                if (go != null)
                {
                    DontDestroyOnLoad(go);
                    MainCharacters mhat = go.GetComponent<MainCharacters>();
                    if (mhat != null)
                    {
                        instance = mhat;
                    }
                    else
                    {
                        instance = go.AddComponent<MainCharacters>();
                    }

                }
                else
                {
                    go = new GameObject("MainCharactersSingleton");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MainCharacters>();

                }




            }
            return instance;
        }
    }
    public List<CharacterData> characters;

    public void loadCharacterFromPrefs(int number)
    {
        // The list index doubles as the number under which the character is stored. An
        // out-of-range index logs an error and changes nothing.
        if (number >= characters.Count || number < 0)
        {
            Debug.LogError("MainCharacters.loadCharacterFromPrefs : index is out of range");
            return;
        }

        characters[number].prefsParams = PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, number);

    }
    public void loadDataFromPrefs()
    {
        // Loads every entry in list order. Each index is in range, so the per-item check always
        // passes here.
        int arrOfLength = characters.Count;
        for (int i = 0; i < arrOfLength; i++)
        {
            loadCharacterFromPrefs(i);
        }
    }
    public void saveCharacters()
    {

        int arrOfLength = characters.Count;
        for (int i = 0; i < arrOfLength; i++)
        {
            saveCharacterPrefs(i);
        }


    }
    /// <summary>
    /// Writes the in-memory prefsParams exactly as they are, so any changes must be made on the
    /// list entry before this call.
    /// </summary>
    public void saveCharacterPrefs(int number)
    {
        if (number >= characters.Count || number < 0)
        {
            Debug.LogError("Character.saves : index is out of range");
            return;
        }
        PrefsKeys.saveStuff(characters[number].prefsParams);
    }

}
