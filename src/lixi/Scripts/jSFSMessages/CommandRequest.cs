/*
 * Builds a request that carries a command byte plus either a variable list of parameters or a game
 * id. Each constructor sets only its own pair of values.
 */
using Newtonsoft.Json;

public class CommandRequest : RequestBase
{
    public CommandRequest(byte cmd, params object[] paramObject)
    {
        this.command = cmd;
        this.param = paramObject;
    }
    public CommandRequest(byte cmd, int _gameId)
    {
        this.command = cmd;
        this.gameId = _gameId;
    }

    public byte command { get; set; }
    public int gameId { get; set; }
    /// <summary>
    /// Passes straight through to the storage in RequestBase.
    /// </summary>
    public override object[] param
    {
        get
        {
            return base.param;
        }
        set
        {
            base.param = value;
        }
    }
}
