/*
 * Holds five static star-threshold tables, one per difficulty variant, and applies the one named
 * by a variant string to the game's level data. processDifficultyTest maps the string to a table
 * and passes it to processModifiersList, which looks up each entry's level through Levels.Instance
 * and overwrites that level's one-, two- and three-star point requirements. Every table lists the
 * same twelve level keys in the same order, each entry being a LevelParams key followed by its
 * three thresholds, and within every entry those thresholds increase from star1 to star3.
 */
using UnityEngine;
using System.Collections.Generic;

public class DifficultyTestProcessor : MonoBehaviour
{
    /// <summary>
    /// Hard variant. For example the Garden, 2 entry demands 27000, 40000 and 60000 points, against
    /// 16000, 30000 and 45000 in easyModifier; the House, 0 entry starts star1 at 1 here as in all
    /// five tables.
    /// </summary>
    public static List<LevelDifficultyModifier> hardModifier = new List<LevelDifficultyModifier>() 
    { 
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 0, 0), 1, 6000, 12000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 0, 0), 6000, 12000, 18000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1, 0), 12000, 20000, 30000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 2, 0), 27000, 40000, 60000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 3, 0), 40000, 55000, 75000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 4, 0), 60000, 75000, 100000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1000, 0), 57000, 62000, 67000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1000, 0), 60000, 65000, 70000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1001, 0), 85000, 95000, 110000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1002, 0), 120000, 135000, 145000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1003, 0), 140000, 160000, 180000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1004, 0), 175000, 220000, 250000)
    };

    /// <summary>
    /// Quite-hard variant, a step below hardModifier on most rows, e.g. House, 1 needs 10000, 20000
    /// and 30000 instead of 12000, 20000 and 30000; the Garden, 1003 row is identical in both.
    /// </summary>
    public static List<LevelDifficultyModifier> quiteHardModifier = new List<LevelDifficultyModifier>() 
    { 
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 0, 0), 1, 5000, 10000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 0, 0), 5000, 10000, 16000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1, 0), 10000, 20000, 30000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 2, 0), 24000, 36000, 60000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 3, 0), 38000, 55000, 75000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 4, 0), 55000, 70000, 100000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1000, 0), 54000, 60000, 65000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1000, 0), 58000, 64000, 67000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1001, 0), 80000, 95000, 110000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1002, 0), 115000, 130000, 145000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1003, 0), 140000, 160000, 180000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1004, 0), 170000, 205000, 245000)
    };
    
    /// <summary>
    /// Normal variant. Its first four rows match quiteEasyModifier exactly; the two tables diverge
    /// from the Garden, 3 entry onward, which asks 35000, 55000 and 75000 here against 30000, 45000
    /// and 70000 there.
    /// </summary>
    public static List<LevelDifficultyModifier> normalModifier = new List<LevelDifficultyModifier>() 
    {
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 0, 0), 1, 5000, 8000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 0, 0), 4000, 8000, 12000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1, 0), 8000, 14000, 25000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 2, 0), 20000, 35000, 55000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 3, 0), 35000, 55000, 75000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 4, 0), 50000, 65000, 100000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1000, 0), 50000, 58000, 65000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1000, 0), 55000, 60000, 65000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1001, 0), 75000, 90000, 110000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1002, 0), 110000, 125000, 140000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1003, 0), 140000, 160000, 180000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1004, 0), 160000, 200000, 240000)
    };

    /// <summary>
    /// Easy variant. Every star1 value here is at or below the matching one in quiteEasyModifier,
    /// e.g. Garden, 0 needs 3200, 7000 and 10000 compared with 4000, 8000 and 12000.
    /// </summary>
    public static List<LevelDifficultyModifier> easyModifier = new List<LevelDifficultyModifier>() 
    {
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 0, 0), 1, 5000, 8000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 0, 0), 3200, 7000, 10000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1, 0), 6500, 12000, 20000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 2, 0), 16000, 30000, 45000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 3, 0), 22500, 40000, 60000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 4, 0), 35000, 55000, 80000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1000, 0), 40000, 48000, 55000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1000, 0), 40000, 50000, 60000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1001, 0), 60000, 75000, 100000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1002, 0), 90000, 110000, 120000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1003, 0), 100000, 125000, 150000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1004, 0), 130000, 160000, 200000)
    };
    
    /// <summary>
    /// Quite-easy variant. From the Garden, 3 row onward each value lies between the easy and
    /// normal values or equals one of them, e.g. Garden, 4 gives 42000, 60000 and 80000, between
    /// 35000, 55000, 80000 and 50000, 65000, 100000.
    /// </summary>
    public static List<LevelDifficultyModifier> quiteEasyModifier = new List<LevelDifficultyModifier>() 
    {
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 0, 0), 1, 5000, 8000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 0, 0), 4000, 8000, 12000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1, 0), 8000, 14000, 25000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 2, 0), 20000, 35000, 55000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 3, 0), 30000, 45000, 70000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 4, 0), 42000, 60000, 80000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1000, 0), 45000, 52000, 60000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1000, 0), 48000, 55000, 62000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.House, 1001, 0), 67000, 80000, 100000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1002, 0), 100000, 115000, 125000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1003, 0), 110000, 130000, 150000),
        new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1004, 0), 140000, 170000, 200000)
    };

    /// <summary>
    /// Entries are applied in list order, and the LevelData returned for each key gets its three
    /// star fields overwritten with that entry's values. A key that resolves to no data, to data
    /// without levelParams, or to a None level type is skipped without any message, so an entry for
    /// an unknown level changes nothing and the remaining entries still apply.
    /// </summary>
    public static void processModifiersList(List<LevelDifficultyModifier> modifiers) {
        LevelData data = new LevelData();
        for (int i = 0 ; i < modifiers.Count ; i++) {
            data = Levels.Instance.getLevelData(modifiers[i].levelParams);
            if (data != null && data.levelParams != null && data.levelParams.type != PrefsKeys.LevelType.None) {
                data.pointsOneStar = modifiers[i].star1;
                data.pointsTwoStar = modifiers[i].star2;
                data.pointsThreeStar = modifiers[i].star3;
            }
        }
    }
    
    /// <summary>
    /// Accepts exactly five case-sensitive names: easy, hard, quiteEasy, quiteHard and normal. Any
    /// other value, including null or a differently cased name such as Easy, falls to the default
    /// branch, clears process and leaves every level's thresholds as they were.
    /// </summary>
    public static void processDifficultyTest(string variant) {
        List<LevelDifficultyModifier> modifier = new List<LevelDifficultyModifier>();
        bool process = true;
        switch (variant) {
        case "easy":
            modifier = easyModifier;
            break;
        case "hard":
            modifier = hardModifier;
            break;
        case "quiteEasy":
            modifier = quiteEasyModifier;
            break;
        case "quiteHard":
            modifier = quiteHardModifier;
            break;
        case "normal":
            modifier = normalModifier;
            break;
        default:
            process = false;
            break;
        }
        if (process) {
            processModifiersList(modifier);
        }
    }
}
