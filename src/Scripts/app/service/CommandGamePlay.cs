/*
 * Pairs a one-byte command code with its SFSObject payload; both can be reassigned after
 * construction.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Util;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class CommandGamePlay
{
    public byte command { get; set; }
    public SFSObject sfsObject { get; set; }

    public CommandGamePlay(byte cmd, SFSObject obj)
    {
        command = cmd;
        sfsObject = obj;
    }
}
