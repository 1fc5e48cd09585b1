using UnityEngine;

/// <summary>
/// The level's day or night mode. Night levels are numbered from NIGHT_LEVELS_START up, as the
/// level chooser counts them. Instance is null in a scene without one.
/// </summary>
public class GameModeController : MonoBehaviour
{
	public const int NIGHT_LEVELS_START = 1000;

	private static GameModeController instance;

	public static GameModeController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<GameModeController>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public bool isNightMode()
	{
		return Levels.Instance != null && Levels.Instance.getActiveLevel().number >= NIGHT_LEVELS_START;
	}
}
