/// <summary>
/// States of a networked level's round cycle. None: no state set yet. Freerun: free play (alone, or in
/// rooms without rounds); then Countdown, Round and Summary, driven by NetworkGameStateController.
/// </summary>
public enum NetworkGameState
{
	None,
	Freerun,
	Countdown,
	Round,
	Summary,
	Paused
}
