/*
 * Names a Photon lobby together with its type. IsDefault is true only for the Default type with a
 * null or empty name, which is what the parameterless constructor and the shared Default instance
 * produce.
 */
using System;

public class TypedLobby
{
    public string Name;
    public LobbyType Type;
    public static readonly TypedLobby Default = new TypedLobby();
    public bool IsDefault { get { return this.Type == LobbyType.Default && String.IsNullOrEmpty(this.Name); } }

    public TypedLobby() { this.Name = string.Empty; this.Type = LobbyType.Default; }
    public TypedLobby(string name, LobbyType type) { this.Name = name; this.Type = type; }

    public override string ToString()
    {
        return String.Format("lobby '{0}'[{1}]", this.Name, this.Type);
    }

}
