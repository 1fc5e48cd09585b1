/*
 * Identifies a level by type, number and part number, and converts that to and from an
 * underscore-joined text key that Levels uses to look levels up.
 */
using System;
using UnityEngine;
[Serializable]
public class LevelParams
{
    public PrefsKeys.LevelType type;
    public int number;
    public int partNumber;

    public LevelParams(PrefsKeys.LevelType typ, int nr, int floorNr)
    {
        type = typ;
        number = nr;
        partNumber = floorNr;
    }

    /// <summary>
    /// Joins the three fields with underscores; for example House, 2, 1 gives "House_2_1".
    /// </summary>
    public string makeString()
    {
        string typeString = "unknown";


        typeString = type.ToString() + "_" + number + "_" + partNumber;


        return typeString;
    }

    /// <summary>
    /// Reverses makeString: the first type name found, checked as House, then Garden, then Map, is
    /// kept and its prefix removed, so "Garden_3_0" gives Garden, 3, 0; the rest must be two
    /// integers split by '_' or int.Parse or the index throws.
    /// </summary>
    public static LevelParams getLevelParamsFromString(string levelString)
    {
        string typeString = "None";
        if (levelString.Contains("House"))
        {
            typeString = "House";
            levelString = levelString.Replace("House_", string.Empty);
        }
        else if (levelString.Contains("Garden"))
        {
            typeString = "Garden";
            levelString = levelString.Replace("Garden_", string.Empty);
        }
        else if (levelString.Contains("Map"))
        {
            typeString = "Map";
            levelString = levelString.Replace("Map_", string.Empty);
        }


        string[] levelParamsString = levelString.Split('_');
        PrefsKeys.LevelType ltyp = PrefsKeys.LevelType.None;

        ltyp = (PrefsKeys.LevelType)Enum.Parse(typeof(PrefsKeys.LevelType), typeString, true);
        int num = int.Parse(levelParamsString[0]);
        int part = int.Parse(levelParamsString[1]);

        return new LevelParams(ltyp, num, part);


    }


}
