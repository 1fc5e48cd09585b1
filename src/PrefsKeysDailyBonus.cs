/*
 * Reads and writes three daily-bonus values through SimpleCrypt under fixed key strings.
 * cachePrefs copies the stored values into static fields, and savePrefsFromCache writes them back.
 * Calling cachePrefs first therefore lets a caller restore these values after other code changes
 * them. Saving without a prior cachePrefs writes false, 0 and 0.
 */
using UnityEngine;

public class PrefsKeysDailyBonus
{
    private const string dailyBonusLastDate = "keregoWidziolCodziennoNagrodo";
    private const string dailyBonusDayInRow = "keryDzienBonusa";
    private const string dailyBonusCollected = "zebrolCodziennoNagrodo";


    private static int CACHED_dailyBonusDayInRow;
    private static long CACHED_dailyBonusLastDate;
    private static bool CACHED_dailyBonusCollected = false;




    public static void setDailyBonusLastDate(long val)
    {
        SimpleCrypt.SetLong(dailyBonusLastDate, val);
    }

    public static long getDailyBonusLastDate(long defaultVal)
    {
        return SimpleCrypt.GetLong(dailyBonusLastDate, defaultVal);
    }

    public static void setDailyBonusDayInRow(int val)
    {
        SimpleCrypt.SetInt(dailyBonusDayInRow, val);
    }

    public static int getDailyBonusDaysInRow(int defaultVal = 0)
    {
        return SimpleCrypt.GetInt(dailyBonusDayInRow, defaultVal);
    }

    public static void setDailyBonusCollected(bool collected)
    {
        // The collected flag is stored as an int, 1 for true and 0 for false.
        if (collected)
        {
            SimpleCrypt.SetInt(dailyBonusCollected, 1);
        }
        else
        {
            SimpleCrypt.SetInt(dailyBonusCollected, 0);
        }
    }

    public static bool getDailyBonusCollected()
    {
        // Only a stored 1 reads as true, so a missing key or any other number reads as not
        // collected.
        if (SimpleCrypt.GetInt(dailyBonusCollected, 0) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void cachePrefs()
    {
        CACHED_dailyBonusCollected = getDailyBonusCollected();
        CACHED_dailyBonusDayInRow = getDailyBonusDaysInRow(0);
        // A missing value is read as 0 here, so caching before anything is stored makes a later
        // save write 0 for the date.
        CACHED_dailyBonusLastDate = getDailyBonusLastDate(0);
    }

    public static void savePrefsFromCache()
    {
        setDailyBonusCollected(CACHED_dailyBonusCollected);
        setDailyBonusDayInRow(CACHED_dailyBonusDayInRow);
        setDailyBonusLastDate(CACHED_dailyBonusLastDate);
    }

    public static void deletePrefs()
    {

        PlayerPrefs.DeleteKey(dailyBonusLastDate);
        PlayerPrefs.DeleteKey(dailyBonusDayInRow);
    }
}
