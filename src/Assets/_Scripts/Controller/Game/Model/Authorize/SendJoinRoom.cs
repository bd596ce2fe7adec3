/*
 * Room-join request that carries a game id, a room id, a password and, optionally, a game type.
 */
using Sfs2X.Entities.Data;

public class SendJoinRoom : RequestBase
{
    public SendJoinRoom(int _gameId, int _id, string _pass)
    {
        command = (byte) eProtocals.Um_EVT_ROOM_JOIN;
        gameId = _gameId;
        roomId = _id;
        pass = _pass;
    }


    /// <summary>
    /// Only this overload creates gameConfigs; with the three-argument constructor that property
    /// stays null.
    /// </summary>
    public SendJoinRoom(int _gameId, int _id, string _pass, byte _gameType)
    {
        command = (byte) eProtocals.Um_EVT_ROOM_JOIN;
        gameId = _gameId;
        roomId = _id;
        pass = _pass;
        gameConfigs = new SFSObject();
        gameConfigs.PutByte("gameType", _gameType);
    }

    public byte command { get; set; }
    public string pass { get; set; }

    public int roomId { get; set; }

    public int gameId { get; set; }

    public SFSObject gameConfigs { get; set; }
}
