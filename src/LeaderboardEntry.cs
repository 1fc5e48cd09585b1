using UnityEngine;

/// <summary>
/// One line of the in-round score table: a name label (whose height spaces the lines) and a points
/// label, coloured together.
/// </summary>
public class LeaderboardEntry : MonoBehaviour
{
	public new UILabel name;
	public UILabel points;

	public void setNameAndPoints(string playerName, string playerPoints)
	{
		name.text = playerName;
		points.text = playerPoints;
	}

	public void setColor(Color color)
	{
		name.color = color;
		points.color = color;
	}
}
