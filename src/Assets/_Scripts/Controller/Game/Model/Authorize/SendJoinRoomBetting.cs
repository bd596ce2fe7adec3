/*
 * Join-by-bet request that stores the stake, the currency and a boolean flag in a new gameConfigs
 * object; a second overload also adds a game type byte.
 */
using Sfs2X.Entities.Data;

public class SendJoinRoomBetting : RequestBase
{
    public SendJoinRoomBetting(int _gameId, long _money, string _currency, bool _isSolo)
    {
        command = (byte) eProtocals.Um_EVT_ROOM_JOIN_WITH_BET;
        gameId = _gameId;
        gameConfigs = new SFSObject();
        gameConfigs.PutLong("betting", _money);
        gameConfigs.PutUtfString("currency", _currency);
        // For game id 19 the flag is written under acceptUTron instead of isSolo. The
        // five-argument overload always writes isSolo and also adds gameType.
        if (_gameId != 19)
            gameConfigs.PutBool("isSolo", _isSolo);
        else
            gameConfigs.PutBool("acceptUTron", _isSolo);
    }

    public SendJoinRoomBetting(int _gameId, long _money, string _currency, bool _isSolo, byte _type)
    {
        command = (byte) eProtocals.Um_EVT_ROOM_JOIN_WITH_BET;
        gameId = _gameId;
        gameConfigs = new SFSObject();
        gameConfigs.PutLong("betting", _money);
        gameConfigs.PutUtfString("currency", _currency);
        gameConfigs.PutBool("isSolo", _isSolo);
        gameConfigs.PutByte("gameType", _type);
    }


    public byte command { get; set; }

    public int gameId { get; set; }

    public SFSObject gameConfigs { get; set; }
}
