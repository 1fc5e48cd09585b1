/// <summary>Info about friends is an indicator of online state (and in-room), based on the result of OpFindFriends.</summary>
public class FriendInfo
{
    /// <summary>Name of this player.</summary>
    public string Name { get; protected internal set; }

    /// <summary>If this player is online.</summary>
    public bool IsOnline { get; protected internal set; }

    /// <summary>The room a player is in (null if not in a room).</summary>
    public string Room { get; protected internal set; }

    /// <summary>True if this player is online and currently in a room.</summary>
    public bool IsInRoom
    {
        // An empty room name counts as not in a room, the same as null.
        get { return this.IsOnline && !string.IsNullOrEmpty(this.Room); }
    }


    /// <summary>The basic interpretation of friends results in this string. Useful for debugging.</summary>
    /// <returns>Format is {0}\t is: {1}, with placeholders for Name and IsOnline/IsInRoom/IsOffline.</returns>
    public override string ToString()
    {
        // Name, a tab, then "is: offline", "is: playing" (online and in a room) or "is: on master"
        // (online, no room). Offline wins even if Room is set.
        return string.Format("{0}\t is: {1}", this.Name, (!IsOnline) ? "offline" : (IsInRoom) ? "playing" : "on master");
    }
}
