/*
 * Holds the storage keys for multiplayer statistics and flags, with static get, set and add
 * helpers that read and write them through SimpleCrypt. Counters are ints except total play time,
 * which is a float. Flags are stored as 1 or 0, and any other stored value reads as false. The add
 * helpers read the current value with a default of 0 and store the sum. The win-streak helper
 * either extends the streak or resets it to zero.
 */
using UnityEngine;

//major keys
public static class PrefsKeysMultiplayer {
    //common
    public const string isHacker = "zhaczyu";
    /// <summary>
    /// Each constant is the exact key used for storage. Renaming a value makes anything saved under
    /// the old string unreachable, so its getter falls back to the default.
    /// </summary>
    public const string multiplayerGamesStarted = "multiplayerGamesStarted";
    public const string multiplayerRoundsStarted = "multiplayerRoundsStarted";
    public const string multiplayerRoundsCompleted = "multiplayerRoundsCompleted";
    public const string multiplayerRoundsWon = "multiplayerRoundsWon";
    public const string multiplayerTotalTimePlayed = "multiplayerTotalTimePlayed";
    public const string totalPointsMultiplayer = "totalPointsMultiplayer";

    public const string playedMultiplayer = "playedMultiplayer";
    public const string attemptedToPlayMultiplayer = "attemptedToPlayMultiplayer";

    public const string playedMultiplayerWithOthers = "playedMultiplayerWithOthers";

    public const string multiButtonClicked = "multiButtonClicked";
    public const string singleButtonClicked = "singleButtonClicked";
    public const string multiPlayerSceneOpened = "multiPlayerSceneOpened";


    public const string multiplayerOptionPresented = "multiplayerOptionPresented";

    /// <summary>
    /// The stored key string differs from the constant's name, so search for the constant rather
    /// than the text when tracing uses.
    /// </summary>
    public const string gamesWonInTheRow = "wonInTheRowCnt";

    public static void setMultiplayerGamesStarted(int val)
    {
        SimpleCrypt.SetInt(multiplayerGamesStarted, val);
    }

    /// <summary>
    /// Returns defaultVal only when nothing is stored under the key.
    /// </summary>
    public static int getMultiplayerGamesStarted(int defaultVal = 0)
    {
        int res = SimpleCrypt.GetInt(multiplayerGamesStarted, defaultVal);
        return res;
    }

    public static void addMultiplayerGamesStarted(int val)
    {
        // Reads with the default of 0 and writes back the sum. A negative val lowers the count,
        // and sums past int.MaxValue wrap in an unchecked context.
        val = val + getMultiplayerGamesStarted();
        setMultiplayerGamesStarted(val);
    }


    public static void setMultiplayerRoundsStarted(int val)
    {
        SimpleCrypt.SetInt(multiplayerRoundsStarted, val);
    }

    public static int getMultiplayerRoundsStarted(int defaultVal = 0)
    {
        return SimpleCrypt.GetInt(multiplayerRoundsStarted, defaultVal);
    }

    public static void addMultiplayerRoundsStarted(int val)
    {
        val = val + getMultiplayerRoundsStarted();
        setMultiplayerRoundsStarted(val);
    }


    public static void setMultiplayerRoundsCompleted(int val)
    {
        SimpleCrypt.SetInt(multiplayerRoundsCompleted, val);
    }

    public static int getMultiplayerRoundsCompleted(int defaultVal = 0)
    {
        return SimpleCrypt.GetInt(multiplayerRoundsCompleted, defaultVal);
    }

    public static void addMultiplayerRoundsCompleted(int val)
    {
        val = val + getMultiplayerRoundsCompleted();
        setMultiplayerRoundsCompleted(val);
    }

    public static void setMultiplayerRoundsWon(int val)
    {
        SimpleCrypt.SetInt(multiplayerRoundsWon, val);
    }

    public static int getMultiplayerRoundsWon(int defaultVal = 0)
    {
        return SimpleCrypt.GetInt(multiplayerRoundsWon, defaultVal);
    }

    public static void addMultiplayerRoundsWon(int val)
    {
        val = val + getMultiplayerRoundsWon();
        setMultiplayerRoundsWon(val);
    }



    /// <summary>
    /// Play time is a float, unlike the other counters, and it accumulates through the add helper
    /// in the same way.
    /// </summary>
    public static void setMultiplayerTotalTimePlayed(float val)
    {
        SimpleCrypt.SetFloat(multiplayerTotalTimePlayed, val);
    }

    public static float getMultiplayerTotalTimePlayed(float defaultVal = 0)
    {
        return SimpleCrypt.GetFloat(multiplayerTotalTimePlayed, defaultVal);
    }

    public static void addMultiplayerTotalTimePlayed(float val)
    {
        val = val + getMultiplayerTotalTimePlayed();
        setMultiplayerTotalTimePlayed(val);
    }


    public static bool getIsHacker()
    {
        // Only a stored 1 reads as true. The setter writes 1 or 0.
        return (SimpleCrypt.GetInt(isHacker, 0) == 1) ? true : false;
    }
    public static void setIsHacker(bool val)
    {
        int res = (val == true) ? 1 : 0;
        SimpleCrypt.SetInt(isHacker, res);
    }

    //disputed leaderboards
    public static void setTotalPointsMultiplayer(int val)
    {
        SimpleCrypt.SetInt(totalPointsMultiplayer, val);
    }

    public static int getTotalPointsMultiplayer(int defaultVal = 0)
    {
        return SimpleCrypt.GetInt(totalPointsMultiplayer, defaultVal);
    }

    public static void addTotalPointsMultiplayer(int val)
    {
        // Reads directly with a default of 0 rather than through the getter, so no caller-chosen
        // default affects the sum. Example: stored 1200, val 100, stores 1300.
        int prevVal = SimpleCrypt.GetInt(totalPointsMultiplayer, 0);
        SimpleCrypt.SetInt(totalPointsMultiplayer, prevVal + val);
    }
    //ach triggers
    public static bool getMultiplayerPlayed()
    {
        // Each flag pair below follows one pattern: the setter stores 1 or 0, and the getter reads
        // a missing key as false.
        return (SimpleCrypt.GetInt(playedMultiplayer, 0) == 1) ? true : false;
    }
    public static void setMultiplayerPlayed(bool val)
    {
        int res = (val == true) ? 1 : 0;
        SimpleCrypt.SetInt(playedMultiplayer, res);
    }


    public static bool getMultiplayerPlayedWithOthers()
    {
        return (SimpleCrypt.GetInt(playedMultiplayerWithOthers, 0) == 1) ? true : false;
    }
    public static void setMultiplayerPlayedWithOthers(bool val)
    {
        int res = (val == true) ? 1 : 0;
        SimpleCrypt.SetInt(playedMultiplayerWithOthers, res);
    }


    public static bool getMultiplayerButtonClicked()
    {
        return (SimpleCrypt.GetInt(multiButtonClicked, 0) == 1) ? true : false;
    }
    public static void setMultiplayerButtonClicked(bool val)
    {
        int res = (val == true) ? 1 : 0;
        SimpleCrypt.SetInt(multiButtonClicked, res);
    }

    public static bool getSingleplayerButtonClicked()
    {
        return (SimpleCrypt.GetInt(singleButtonClicked, 0) == 1) ? true : false;
    }
    public static void setSingleplayerButtonClicked(bool val)
    {
        int res = (val == true) ? 1 : 0;
        SimpleCrypt.SetInt(singleButtonClicked, res);
    }
    public static bool getMultiplayerSceneOpened()
    {
        return (SimpleCrypt.GetInt(multiPlayerSceneOpened, 0) == 1) ? true : false;
    }
    public static void setMultiplayerSceneOpened(bool val)
    {
        int res = (val == true) ? 1 : 0;
        SimpleCrypt.SetInt(multiPlayerSceneOpened, res);
    }

    public static bool getMultiplayerOptionPresented()
    {
        return (SimpleCrypt.GetInt(multiplayerOptionPresented, 0) == 1) ? true : false;
    }
    public static void setMultiplayerOptionPresented(bool val)
    {
        int res = (val == true) ? 1 : 0;
        SimpleCrypt.SetInt(multiplayerOptionPresented, res);
    }


    public static bool getAttemptedToPlayMultiplayer()
    {
        return (SimpleCrypt.GetInt(attemptedToPlayMultiplayer, 0) == 1) ? true : false;
    }
    public static void setAttemptedToPlayMultiplayer(bool val)
    {
        int res = (val == true) ? 1 : 0;
        SimpleCrypt.SetInt(attemptedToPlayMultiplayer, res);
    }

    public static int getGamesWonInTheRow(int defaultVal = 0)
    {
        // Returns the current streak, or defaultVal when none is stored.
        int res = SimpleCrypt.GetInt(gamesWonInTheRow, defaultVal);

        return res;

    }
    public static void addOrResetGamesWonInTheRow(int wonCnt = 0)
    {
        // A positive wonCnt extends the stored streak, while zero or a negative value resets it.
        // Example: with 3 stored, passing 1 stores 4, and passing nothing or -2 stores 0.
        wonCnt = (wonCnt > 0) ? wonCnt + getGamesWonInTheRow() : 0;
        // Catches a negative sum. Example: a stored -5 plus 2 gives -3, which is stored as 0.
        if (wonCnt < 0)
        {
            wonCnt = 0;
        }

        SimpleCrypt.SetInt(gamesWonInTheRow, wonCnt);
    }


}
