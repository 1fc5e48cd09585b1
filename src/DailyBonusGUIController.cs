/*
 * Shows the daily reward panel for a given day. It animates in each day tile up to that day, shows
 * ticks for the days before it, and greys the reward labels of days not yet reached. Collect plays
 * a gold or gem sound and hides the button. The hidePopup coroutine then ticks the current day,
 * waits two real-time seconds, tells DailyBonusController to grant the reward and hides the panel.
 * showDay must run before Collect, because it stores the day that the later steps read.
 */
using UnityEngine;
using System.Collections;

public class DailyBonusGUIController : MonoBehaviour {

	public PanelAnimationInfo dailyBonusPanel;

	public PanelAnimationInfo[] daysAnimation;
	public PanelAnimationInfo[] dayTicksAnimation;
	public PanelAnimationInfo collectButton;

	public UILabel[] dayRewardValue;
	public UILabel title;
	public UILabel info;
	public UILabel[] dayNumber;
	public UILabel buttonLabel;

	/// <summary>
	/// Original label colours are captured in Awake, so updateRewardValues can restore a label that
	/// was greyed on an earlier call.
	/// </summary>
	Color[] defaultColors;

	int day;

	void Awake()
	{
		defaultColors = new Color[dayRewardValue.Length];

		for (int i = 0; i < dayRewardValue.Length; i++)
		{
			defaultColors[i] = dayRewardValue[i].color;
		}

		localizeLabels();
	}

	public void showDay(int day)
	{
		this.day = day;

		dailyBonusPanel.Animate(true);
		collectButton.Animate(true);

		updateRewardValues(day);

		// For day 3, tiles 0 to 2 animate in and only ticks 0 and 1 appear; the tick for the
		// current day is added later, in hidePopup.
		for (int i = 0; i < day; i++)
		{
			if (i < daysAnimation.Length)
			{
				daysAnimation[i].Animate(true);

				if (i < day - 1)
					dayTicksAnimation[i].Animate(true);
			}
		}
	}

	public void Collect()
	{
		// Days up to 4 play the gold sound, and day 5 onward plays the gem sound.
		if (day < 5)
			SoundManager.PlayCappedSFX(GAMESounds.goldSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position);
		else
			SoundManager.PlayCappedSFX(GAMESounds.gemSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position);

		collectButton.Animate(false);
		
		StartCoroutine("hidePopup", 2f);
	}

	public IEnumerator hidePopup(float time)
	{
		if (day > 0 && day <= dayTicksAnimation.Length)
			dayTicksAnimation[day - 1].Animate(true);

		// The wait is measured with realtimeSinceStartup, so it still elapses while Time.timeScale
		// is zero.
		float startTime = Time.realtimeSinceStartup;

		while (Time.realtimeSinceStartup < startTime + time)
		{
			yield return null;
		}

		DailyBonusController.collectReward();

		for (int i = 0; i < daysAnimation.Length; i++)
		{
			daysAnimation[i].Animate(false);
			dayTicksAnimation[i].Animate(false);
		}

		dailyBonusPanel.Animate(false);
	}

	private void updateRewardValues(int day)
	{
		for (int i = 0; i < dayRewardValue.Length; i++)
		{
			dayRewardValue[i].text = "+" + DailyBonusController.getRewardForDailyBonus(i+1).value;

			// A label past the current day becomes the mean of its RGB channels, so colour (0.9,
			// 0.6, 0.3) becomes grey (0.6, 0.6, 0.6).
			if (i + 1 > day)
			{
				float avg = (dayRewardValue[i].color.r + dayRewardValue[i].color.g + dayRewardValue[i].color.b)/3;

				dayRewardValue[i].color = new Color(avg, avg, avg);
			}
			else
				dayRewardValue[i].color = defaultColors[i];
		}
	}

	private void localizeLabels()
	{
		for (int i = 0; i < dayNumber.Length; i++)
		{
			dayNumber[i].text = Localization.Get("day") + " " + (i + 1);
		}

		title.text = Localization.Get("daily reward") + "!";
		info.text = Localization.Get("come back tommorow for another reward") + "!";
		buttonLabel.text = Localization.Get("collect") + "!";
	}
}
