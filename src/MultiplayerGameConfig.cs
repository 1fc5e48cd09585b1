/// <summary>
/// Static room settings read when connecting: create or join, challenge mode, privacy and room
/// name.
/// </summary>
public static class MultiplayerGameConfig
{
    public static bool Create = false;
    public static bool TimeChallenge = true;
    public static bool Private = false;
    public static string RoomName = null;
}
