/// <summary>
/// Holds serializable per-level multiplayer settings: whether the level is offered,
/// randomRoomProbability, point reward values and the room size. The room size is clamped between a
/// fixed minimum of 2 and hardMaxPlayersLimit. Both the getter and the setter clamp, and the getter
/// writes the clamped value back to the field.
/// </summary>
[System.Serializable]
public class MultiplayerLevelStats {
    public bool availableInMultiplayer = true;
    public float randomRoomProbability = 1f;
    public int pointRewardForHit = 100;
    public int pointsRequiredToGetReward = 1000;
    public int maxRoomSize = 6;

    public int hardMaxPlayersLimit = 6;
    private int hardMinPlayerLimit = 2;

    public int HardMinPlayersLimit {
        get { return hardMinPlayerLimit; }
    }

    /// <summary>
    /// The public field can be set directly or by serialization, so the read re-clamps it. Example:
    /// with hardMaxPlayersLimit at 6, a stored 9 reads as 6, a stored 1 reads as 2, and the field
    /// keeps the corrected value.
    /// </summary>
    public int MaxRoomSize {
        get {
            if (maxRoomSize > hardMaxPlayersLimit)
            {
                maxRoomSize = hardMaxPlayersLimit;
            }
            else if (maxRoomSize < hardMinPlayerLimit)
            {
                maxRoomSize = hardMinPlayerLimit;
            }
            
            return maxRoomSize;
        }
        set
        {
            if (value > hardMaxPlayersLimit)
            {
                maxRoomSize = hardMaxPlayersLimit;
            }
            else if (value < hardMinPlayerLimit)
            {
                maxRoomSize = hardMinPlayerLimit;
            }
            else
            {
                maxRoomSize = value;
            }
        }
    }
}
