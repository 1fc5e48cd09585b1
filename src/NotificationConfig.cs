/*
 * Supplies notification delays, the title, message texts and sound file names as static members.
 * Each of the five delay properties returns either a production delay in seconds or a short test
 * delay. TEST_MODE decides which at the moment of reading, so changing the flag affects only later
 * reads. The texts and the array are public and not readonly, so any code can replace them at run
 * time.
 */
using UnityEngine;

public class NotificationConfig : MonoBehaviour {

	/// <summary>
	/// When true, every delay property returns its test value, e.g. Notification_delay_seconds_fast
	/// gives 4 instead of 3600.
	/// </summary>
	public static bool TEST_MODE = false;

	private static int notification_delay_seconds_fast = 3600; //1h
	private static int notification_delay_seconds_medium = 85600; //24h
	private static int notification_delay_seconds_slow = 258800; //3d
	private static int notification_delay_seconds_mega_slow = 604200; // 7d
	private static int notification_delay_seconds_ultra_slow = 2677200; //31d

	/// <summary>
	/// Test delays are also in seconds and rise from 4 to 60 in the same order as the production
	/// tiers, so fast stays shortest and ultra slow longest.
	/// </summary>
	private static int test_notification_delay_seconds_fast = 4;
	private static int test_notification_delay_seconds_medium = 8;
	private static int test_notification_delay_seconds_slow = 16;
	private static int test_notification_delay_seconds_mega_slow = 30;
	private static int test_notification_delay_seconds_ultra_slow = 60;

	/// <summary>
	/// Each property checks the flag on every get instead of caching, so the five stay consistent
	/// with TEST_MODE.
	/// </summary>
	public static int Notification_delay_seconds_fast
	{
		get
		{
			if(TEST_MODE)
			{
				return test_notification_delay_seconds_fast;
			}
			return notification_delay_seconds_fast;
		}
	}
	public static int Notification_delay_seconds_medium
	{
		get
		{
			if(TEST_MODE)
			{
				return test_notification_delay_seconds_medium;
			}
			return notification_delay_seconds_medium;
		}
	}
	public static int Notification_delay_seconds_slow
	{
		get
		{
			if(TEST_MODE)
			{
				return test_notification_delay_seconds_slow;
			}
			return notification_delay_seconds_slow;
		}
	}
	public static int Notification_delay_seconds_mega_slow
	{
		get
		{
			if(TEST_MODE)
			{
				return test_notification_delay_seconds_mega_slow;
			}
			return notification_delay_seconds_mega_slow;
		}
	}
	public static int Notification_delay_seconds_ultra_slow
	{
		get
		{
			if(TEST_MODE)
			{
				return test_notification_delay_seconds_ultra_slow;
			}
			return notification_delay_seconds_ultra_slow;
		}
	}

	public static string notification_title="Dog Simulator";
	public static string notification_key_fast="Hey! Come back now!";
	public static string notification_key_medium="Hey! Come back now!";
	public static string notification_key_slow="Lets play together!";
	public static string notification_key_mega_slow="No time to explain! Come back!";
	public static string notification_key_ultra_slow="Dont you miss me?";

	public static string[] soundNames=new string[]{"doodle_dog1_caf.caf","small_bark1_caf.caf","small_bark2_caf.caf"};

}
