/*
 * Shows daily bonus debug values on three labels, refreshed every second from one second after
 * Start: the controller's days in a row, two clock times, and a green or red colour for ready. The
 * object survives scene loads.
 */
using UnityEngine;
using System;

public class DailyBonusTestCounter : MonoBehaviour {
    public UILabel time;
    public UILabel daysInRow;
    public UILabel ready;
	private long lastTime;

    void Start () {
        DontDestroyOnLoad(gameObject);
        InvokeRepeating("refresh", 1f, 1f);
    }


    void refresh()
    {
        daysInRow.text = "Days in row: " + DailyBonusController.DaysInRow;

        // _Time is read as milliseconds since the Unix epoch; adding Now minus UtcNow moves it to
        // local time.
        DateTime currentTime = new DateTime(1970, 1, 1).AddMilliseconds(DailyBonusController._Time);
        currentTime = currentTime.Add(DateTime.Now.Subtract(DateTime.UtcNow));

        long test = currentTime.Ticks;
        long testDailyBonusLastDate = PrefsKeysDailyBonus.getDailyBonusLastDate(test);
        DateTime dailyBonusLastDate = new DateTime(testDailyBonusLastDate);

        TimeSpan day = new TimeSpan(24, 0, 0);  // 24 hours
		// The 30-second span replaces the 24-hour one, so only 30 seconds are subtracted below.
		day = new TimeSpan(0, 0, 30);

        // For example, a last date of 10:00:00 and 45 seconds since startup give 10:00:15.
        DateTime dTest = dailyBonusLastDate.AddSeconds(Time.realtimeSinceStartup) - day;


        time.text = "Time: " + String.Format("{0:00}", dTest.Hour) + ":" + String.Format("{0:00}", dTest.Minute) + ":" + String.Format("{0:00}", dTest.Second)
            + " / " + String.Format("{0:00}", dailyBonusLastDate.Hour) + ":" + String.Format("{0:00}", dailyBonusLastDate.Minute) + ":" + String.Format("{0:00}", dailyBonusLastDate.Second);


        if (DailyBonusController.DailyBonusReady) {
            ready.color = Color.green;
        } else {
            ready.color = Color.red;
        }
    }

}
