using Sfs2X.Entities.Data;

/// <summary>
/// Một lệnh gửi lên extension của server.
/// </summary>
public interface IClientRequest
{
    SFSObject getSFSObject();
}
