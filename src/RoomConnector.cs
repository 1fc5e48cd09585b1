/*
 * Joins or creates Photon rooms in one SQL lobby. Every room carries four lobby-visible
 * properties: C0 is the level string, C1 the time-challenge flag, C2 the tier and C3 the private
 * flag. ConnectToRandom builds an SQL filter from the allowed levels and joins a matching room. If
 * none exists, the failure callback creates a public time-challenge room for the backup level and
 * tier that ConnectToRandom saved, so ConnectToRandom must run first. Custom rooms are created and
 * joined by lower-cased name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomConnector : Photon.PunBehaviour
{
    private LevelParams backupRandomedLevel;
    private Tier tier;
    private static string SQL_LOBBY_NAME = "mainSqlLobby";

    public void ConnectToRandom(List<LevelParams> availableLevels, LevelParams backupRandomedLevel, Tier tier)
    {
        StaticHelpers.Log("Connecting to a random room...");
        this.backupRandomedLevel = backupRandomedLevel;
        this.tier = tier;
        TypedLobby typedLobby = new TypedLobby(SQL_LOBBY_NAME, LobbyType.SqlLobby);
        string sqlLobbyFilter = GetLevelFilter(availableLevels, true, tier, false);

        // Passing 0 as the expected max players accepts matching rooms of any size.
        PhotonNetwork.JoinRandomRoom(null, 0, ExitGames.Client.Photon.MatchmakingMode.SerialMatching, typedLobby, sqlLobbyFilter);
    }
    
    public void CreateCustom(LevelParams level, bool isTimeChallenge, bool isPrivate, string roomName, Tier tier)
    {
        StaticHelpers.Log("Creating custom room...");
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.maxPlayers = (byte)Levels.Instance.getLevelData(level).multiplayerParams.maxRoomSize;
        roomOptions.isVisible = true;
        roomOptions.customRoomProperties = GetLevelProperties(level, isTimeChallenge, tier, isPrivate);
        roomOptions.customRoomPropertiesForLobby = GetLobbyProperties();
        TypedLobby typedLobby = new TypedLobby(SQL_LOBBY_NAME, LobbyType.SqlLobby);
        
        // Lower-casing both here and in JoinCustom makes room names match regardless of how a
        // player types them.
        PhotonNetwork.CreateRoom(roomName.ToLower(), roomOptions, typedLobby);
    }

    public void JoinCustom(string roomName)
    {
        StaticHelpers.Log("Joining custom room...");
        PhotonNetwork.JoinRoom(roomName.ToLower());
    }

    private void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        StaticHelpers.Log("Creating a random room...");
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.maxPlayers = (byte)Levels.Instance.getLevelData(backupRandomedLevel).multiplayerParams.maxRoomSize;
        roomOptions.isVisible = true;
        roomOptions.customRoomProperties = GetLevelProperties(backupRandomedLevel, true, tier, false);
        roomOptions.customRoomPropertiesForLobby = GetLobbyProperties();
        TypedLobby typedLobby = new TypedLobby(SQL_LOBBY_NAME, LobbyType.SqlLobby);

        // A null name lets the server assign the room a name.
        PhotonNetwork.CreateRoom(null, roomOptions, typedLobby);
    }

    private void OnJoinedRoom()
    {
        StaticHelpers.Log("Joined room.");
    }

    private void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        StaticHelpers.Log("Failed to create a room.");
    }

    private void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        StaticHelpers.Log("Failed to join a room.");
    }

    private string[] GetLobbyProperties()
    {
        // All four properties are exposed to the lobby, which is what lets the SQL filter in
        // GetLevelFilter match on C0 to C3.
        return new[] { "C0", "C1", "C2", "C3" };
    }

    private ExitGames.Client.Photon.Hashtable GetLevelProperties(LevelParams level, bool isTimeChallenge, Tier tier, bool isPrivate)
    {
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties.Add("C0", level.makeString());
        roomProperties.Add("C1", isTimeChallenge ? 1 : 0);
        roomProperties.Add("C2", (int)tier);
        roomProperties.Add("C3", isPrivate ? 1 : 0);
        return roomProperties;
    }

    private string GetLevelFilter(List<LevelParams> availableLevels, bool isTimeChallenge, Tier tier, bool isPrivate)
    {
        string filter = "(";
        for (int i = 0; i < availableLevels.Count; i++)
        {
            // Quotes inside a level string are doubled for the SQL literal, and a null string
            // becomes empty.
            filter += "C0 = \"" + (availableLevels[i].makeString() ?? string.Empty).Replace("\"", "\"\"") + "\"";
            if (i < availableLevels.Count - 1) filter += " OR ";
        }
        // Example: levels "a" and "b", time challenge, tier 2 and public give (C0 = "a" OR C0 =
        // "b") AND C1 = 1 AND C2 = 2 AND C3 = 0.
        filter += ") AND C1 = " + (isTimeChallenge ? 1 : 0);
        filter += " AND C2 = " + (int)tier;
        filter += " AND C3 = " + (isPrivate ? 1 : 0);
        Debug.LogWarning("FILTER: " + filter);
        return filter;
    }
}
