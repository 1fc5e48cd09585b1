/// <summary>
/// A scene object that multiplayer's ResetScene puts back to its start state between rounds.
/// </summary>
public interface ResetObjectInterface
{
	void reset();
}
