/// <summary>
/// Builds a create-game request for the given game id, with an empty name, an empty password and an
/// empty config object.
/// </summary>
public class CreatNuoiGaRoomRequest : RequestBase
{
    public CreatNuoiGaRoomRequest(int _id)
    {
        command = Fields.REQUEST.REQUEST_CREATE_GAME;
        gameId = _id;
        name = string.Empty;
        pass = string.Empty;
        gameConfigs = new Sfs2X.Entities.Data.SFSObject();
    }

    public byte command { get; set; }
    public string name { get; set; }
    public string pass { get; set; }
    public int gameId { get; set; }
    public Sfs2X.Entities.Data.SFSObject gameConfigs { get; set; }

}
