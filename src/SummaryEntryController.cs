using UnityEngine;

/// <summary>
/// One line of the round summary: place and name, points, the reward (an amount with a gold or a gem
/// icon, hidden when there is none), the winner's crown and the local player's highlight.
/// </summary>
public class SummaryEntryController : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel pointsLabel;
	public GameObject reward;
	public UILabel rewardLabel;
	public GameObject goldIcon;
	public GameObject gemIcon;
	public GameObject crown;
	public Color actualPlayerColor = Color.yellow;

	void Awake()
	{
		reward.SetActive(false);
	}

	public void setReward(int amount, bool isGold)
	{
		rewardLabel.text = amount.ToString();
		goldIcon.SetActive(isGold);
		gemIcon.SetActive(!isGold);
		reward.SetActive(true);
	}

	public void markAsActualPlayer()
	{
		nameLabel.color = actualPlayerColor;
		pointsLabel.color = actualPlayerColor;
	}

	public void setPlayerData(string playerName, string points)
	{
		nameLabel.text = playerName;
		pointsLabel.text = points;
	}

	public void showCrown(bool show)
	{
		crown.SetActive(show);
	}
}
