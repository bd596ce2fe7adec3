/// <summary>
/// Builds a create-game request whose config object holds the bet under "betting", the seat count
/// under "maxPlayers" and, optionally, a game type.
/// </summary>
public class CreateRoomRequest : RequestBase
{
    public CreateRoomRequest(int _id,string _name, string _pass, long _bet, int _maxPlayers, byte _gameType = 3)
    {
        command = Fields.REQUEST.REQUEST_CREATE_GAME;
        gameId = _id;
        name = _name;
        pass = _pass;
        gameConfigs = new Sfs2X.Entities.Data.SFSObject();
        this.gameConfigs.PutLong("betting", _bet);
        this.gameConfigs.PutInt("maxPlayers", _maxPlayers);
        // 3 is the default and leaves gameType out of the config; any other value is sent as a
        // byte.
        if (_gameType != 3)
        {
            this.gameConfigs.PutByte("gameType", _gameType);
        }
    }

    public byte command { get; set; }
    public int gameId { get; set; }
    public string name { get; set; }
    public string pass { get; set; }
    public Sfs2X.Entities.Data.SFSObject gameConfigs { get; set; }
}
