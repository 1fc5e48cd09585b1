using UnityEngine;
using LitJson;

/// <summary>
/// Decides from the brainCloud server time whether a daily bonus is due and tracks the streak day.
/// The state is static, so it lasts across scenes.
/// </summary>
public class DailyBonusController : MonoBehaviour
{
	/// <summary>
	/// Added in checkConditions where one day minus one day leaves zero. So the "next day" window
	/// opens 30 s after the last date, not 24 h.
	/// </summary>
	public const int TEST_MODE_DAY_IN_SECONDS = 30;

	private const string JSON_DATA = "data";
	private const string JSON_SERVER_TIME = "server_time";

	private static int daysInRow = 0;
	
	// Si esta a true puedes ganar un bono diario cuando acabes el nivel.
	private static bool rewardAvailable = false;

	private static LevelParams rewardInLevel = new LevelParams(PrefsKeys.LevelType.None, 0, 0);

	// Datos para el brain cloud
	private static long time = 0;
	private static float realTimeOnLastServerTime = 0;
	private static bool timeHasBeenRead = false;
	
	/// <summary>
	/// Expects {"data":{"server_time":&lt;long ms&gt;}}. Anything else leaves time at its last
	/// value and timeHasBeenRead unchanged.
	/// </summary>
	public static void onSuccessTime(string message, object obj) {
		JsonData json = JsonMapper.ToObject(message);
		
		if(json != null && BrainCloudJsonHelper.JsonDataContainsKey(json, JSON_DATA)) {
			JsonData subdata = json[JSON_DATA];
			
			if(BrainCloudJsonHelper.JsonDataContainsKey(subdata, JSON_SERVER_TIME)) {
				JsonData timeReturn = subdata[JSON_SERVER_TIME];
				
				if (timeReturn.IsLong) {
					time = (long)timeReturn;
					// Saves when the server time arrived, so later code can measure the seconds
					// that have passed since then.
					realTimeOnLastServerTime = Time.realtimeSinceStartup;
					timeHasBeenRead = true;
					checkConditions();
				}
			}
		}
	}
	
	public static void onFailureTime(int code1, int code2, string message, object obj) {
		Debug.Log("DailyBonusController, getTime(), FAILURE");
		Debug.Log("TIME: " + message);
		Debug.Log("CODE1: " + code1);
		Debug.Log("CODE2: " + code2);
		timeHasBeenRead = false;
	}
	
	
	
	// Comprueba si al iniciar el juego se consigue un bono diario
	public static void checkConditions()
	{
		// Comprobamos que el tiempo oficial se haya leido correctamente y que tengamos activado el daily bonus en el config.
		if(time != 0 && DailyBonusConfig.DAILY_BONUS_ENABLED) {
			if(checkConditions(time)) {
				daysInRow = PrefsKeysDailyBonus.getDailyBonusDaysInRow();
				rewardAvailable = true;
			} else {
				daysInRow = 0;
				rewardAvailable = false;
			}
		}
		
		Debug.Log("Days in row: " + daysInRow);
	}
		
	private static bool checkConditions(long time)
	{
		// Server time is Unix milliseconds. The current local offset is then added to get local
		// time.
		System.DateTime test = new System.DateTime(1970,1,1).AddMilliseconds((double)time);
		System.DateTime test2 = test.Add(System.DateTime.Now.Subtract(System.DateTime.UtcNow));

		// Este tiempo es el que tenemos de registro.
		long lastTimeRegistered = PrefsKeysDailyBonus.getDailyBonusLastDate(test2.Ticks);
		System.DateTime  dateLastTimeRegistered = new System.DateTime(lastTimeRegistered);
		
		// Sumamos o restamos un dia para saber si estamos en la ventana de tiempo para sumar el DailyBonus.
		System.DateTime dateLastDayComparisionPlusOne =  dateLastTimeRegistered.AddDays(1);
		// AddDays(1) then AddDays(-1) cancel out, so this is the last date plus 30 s. For example,
		// last 10:00:00 gives a window start of 10:00:30.
		System.DateTime dateLastDayComparisionPlusOneWithSecondsMinusOne = dateLastDayComparisionPlusOne.AddDays(-1);
		dateLastDayComparisionPlusOneWithSecondsMinusOne = dateLastDayComparisionPlusOneWithSecondsMinusOne.AddSeconds(TEST_MODE_DAY_IN_SECONDS);

		System.DateTime dateLastDayComparisionMinusOne = dateLastDayComparisionPlusOneWithSecondsMinusOne.AddDays(-1);
		dateLastDayComparisionMinusOne = dateLastTimeRegistered;

		// Again cancels to window start plus 30 s. With 10:00:00 stored, that is 10:01:00.
		System.DateTime timePlusOneDayPlusOneDay = dateLastDayComparisionPlusOneWithSecondsMinusOne.AddDays(1);
		timePlusOneDayPlusOneDay = timePlusOneDayPlusOneDay.AddDays(-1);
		timePlusOneDayPlusOneDay = timePlusOneDayPlusOneDay.AddSeconds(TEST_MODE_DAY_IN_SECONDS);

		Debug.Log("LastDay: " + dateLastTimeRegistered);
		Debug.Log("Today: " + dateLastDayComparisionMinusOne);
		Debug.Log("DayAfter: " + dateLastDayComparisionPlusOneWithSecondsMinusOne);
		Debug.Log("TwoDaysAfter: " + timePlusOneDayPlusOneDay);
		Debug.Log("==NOW==: " + test2);


		// A first run, or a run with no saved date, starts a new streak at day 1.
		if(test2.Ticks == lastTimeRegistered)
		{
			return conditionReset(test2.Ticks);
		}
		else 
		{
			// Now is the server time moved forward by the real seconds since it was read.
			test2 = test2.AddSeconds(Time.realtimeSinceStartup - realTimeOnLastServerTime);
			
			if(test2 >= dateLastDayComparisionPlusOneWithSecondsMinusOne)
			{
				if(test2 < timePlusOneDayPlusOneDay)
				{
					if(PrefsKeysDailyBonus.getDailyBonusCollected())
					{
						Debug.Log("DAILY BONUS NEXT DAY!");
						// The streak runs over the five reward days and then starts again.
						int nextDay = PrefsKeysDailyBonus.getDailyBonusDaysInRow() % 5 + 1;
						conditionReset(test2.Ticks);
						PrefsKeysDailyBonus.setDailyBonusDayInRow(nextDay);
						return true;
					}
					else
					{
						Debug.Log("PREVIOUS DAILY BONUS NOT COLLECTED - RESET!");
						return conditionReset(test2.Ticks);
					}
				}
				else
				{
					Debug.Log("DAILY BONUS TWO DAYS LATER - RESET!");
					return conditionReset(test2.Ticks);
				}
			}
			else if(test2 < dateLastDayComparisionMinusOne)
			{
				Debug.Log("DAILY BONUS ERROR - DO NOTHING!");
				return false;
			}
			
			return false;
		}
	}

	private static bool conditionReset(long currentTimeTicks)
	{
		// Actualizamos el ultimo dia registrado.
		PrefsKeysDailyBonus.setDailyBonusLastDate(currentTimeTicks);

		// Reseteamos los dias en racha para los Prefs de daily reward.
		PrefsKeysDailyBonus.setDailyBonusDayInRow(1);
		
		// Dejamos preparado para el siguiente regalo diario.
		PrefsKeysDailyBonus.setDailyBonusCollected(false);
		
		return true;
	}

	// Nos devuelve la recompensa para el dia diario en el que estemos.
	public static DailyBonusReward getRewardForDailyBonus(int day)
	{
		// 5 dias en total
		
		int value = 0;
		bool gold = true;
		
		if(day > 0 && day < 5) {
			gold = true;
			value = DailyBonusConfig.BASE_GOLD_REWARD + (DailyBonusConfig.GOLD_PER_DAY * (day-1));
		} else if(day == 5) {
			gold = false;
			value = DailyBonusConfig.BASE_GEMS_REWARD;
		}
		
		return new DailyBonusReward(gold, value);
	}

	public static int DaysInRow
	{
		get
		{
			return daysInRow;
		}
	}

	public static bool DailyBonusReady
	{
		get { return rewardAvailable; }
	}

	public class DailyBonusReward {
		public bool gold;
		public int value;

		public DailyBonusReward(bool gold, int value) {
			this.gold = gold;
			this.value = value;
		}
	}

	/// <summary>
	/// Pays out the reward for the current streak day, then clears the pending reward. The
	/// collected flag is set last, which the next-day check reads.
	/// </summary>
	public static void collectReward()
	{
		DailyBonusReward reward = getRewardForDailyBonus(daysInRow);
		
		if(reward.gold) {
			PrefsKeysMain.addGoldPositive(reward.value);

            // The prefs are already credited. This only updates the live counters when a gameplay
            // scene is loaded.
            if (GameplayResources.Instance != null)
            {
                GameplayResources.Instance.addResourcesWithoutPrefs(reward.value, 0);
            }
		} else {
			PrefsKeysMain.addTotalGemsBought(reward.value);

            if (GameplayResources.Instance != null)
            {
                GameplayResources.Instance.addResourcesWithoutPrefs(0, reward.value);
            }
		}

		resetDailyReward();
			
		PrefsKeysDailyBonus.setDailyBonusCollected(true);

        GameflowController gCont = Object.FindObjectOfType<GameflowController>();

        if (gCont != null)
        {
            gCont.resumeGame();
        }

        DailyBonusCollectible dBCollectible = Object.FindObjectOfType<DailyBonusCollectible>();

        if(dBCollectible != null)
    	{
            Object.Destroy(dBCollectible.gameObject);
    	}

    }

	public static void deleteDailyRewardPrefs()
	{
		Debug.Log("Deleted Daily Reward Prefs");
		daysInRow = 0;
		PrefsKeysDailyBonus.deletePrefs();
	}

	public static void resetDailyReward()
	{
		Debug.Log("Reset Daily Reward");
		
		// Cancelamos el reward de daily bonus
		rewardAvailable = false;
		
		// Cancelamos el nivel
		rewardInLevel = new LevelParams(PrefsKeys.LevelType.None, 0, 0);
	}

	public static void setRewardInLevel(LevelParams level)
	{
		rewardInLevel = level;
	}

	public static LevelParams getRewardInLevel()
	{
		return rewardInLevel;
	}

	// Funcion para lanzar el regalo.
	public static void dailyRewardEntered()
	{
		if (GameState.MultiplayerMode)
		{
            InfoFeedback.Instance.showDailyBonus(daysInRow);
		}
		else
		{
			GameflowController gCont = Object.FindObjectOfType<GameflowController> ();
	
			if (gCont != null) {
				gCont.showDailyReward();
			}
		}
	}

	public static long _Time {
		get {
			return DailyBonusController.time;
		}
	}
}
