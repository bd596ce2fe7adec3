using System;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using MVC.entrance.gate;
using MVC.Layer.Notications;

/// <summary>
/// Phòng hiện tại ở màn Lobby (GameManager.currentRoom): nhận danh sách bàn cược và danh sách phòng
/// của game đã chọn ở Hall, kết quả tạo phòng / vào phòng; vào được một phòng chơi thì mở scene của game đó.
/// </summary>
public class LobbyManager : ManagerSingleton<LobbyManager>, IRoom
{
    public List<IPlayer> playersInRoom { get { return null; } }

    public void OnEventHandler(BaseEvent evt)
    {
        if (evt.Type != SFSEvent.EXTENSION_RESPONSE)
        {
            return;
        }

        SFSObject dataObj = (SFSObject)evt.Params["params"];
        if (!dataObj.ContainsKey("command"))
        {
            return;
        }

        switch (dataObj.GetByte("command"))
        {
            case Fields.REQUEST.GET_LIST_TABLE:
                // các mức cược theo loại tiền: mỗi mức là một bàn
                BettingTableModel tables = SFSDataModelFactory.CreateDataModel<BettingTableModel>(dataObj);
                if (tables != null && tables.result != null)
                {
                    Gate.instance.sendNotification((uint)HallNotication.LOBBY_LIST_TABLE, tables);
                }
                break;
            case Fields.REQUEST.GET_ROOM_LIST:
                LobbyModel lobby = SFSDataModelFactory.CreateDataModel<LobbyModel>(dataObj);
                if (lobby != null && lobby.rooms != null)
                {
                    Gate.instance.sendNotification((uint)HallNotication.LOBBY_LIST_ROOM, lobby);
                }
                break;
            case (byte)ELobbyCommand.LOBBY_CREATE_ROOM:
                ShowFail(dataObj, "Tạo phòng không thành công!");
                break;
            case (byte)eProtocals.Um_EVT_ROOM_JOIN:
            case (byte)eProtocals.Um_EVT_ROOM_JOIN_WITH_BET:
                ShowFail(dataObj, Fields.MESSAGE.JOINROOM_FAIL);
                break;
        }
    }

    /// <summary>
    /// Server trả result khác 1: báo lỗi (message của server nếu có).
    /// </summary>
    void ShowFail(SFSObject dataObj, string defaultMessage)
    {
        if (dataObj.ContainsKey("result") && dataObj.GetInt("result") != 1)
        {
            string message = defaultMessage;
            if (dataObj.ContainsKey("message"))
            {
                message = dataObj.GetUtfString("message");
            }
            UIManager.Instance.closeWaitting();
            UIManager.Instance.ShowMessage(message);
        }
    }

    public void OnJoinZoom(Room room)
    {
        // đã vào bàn chơi (bàn cược, phòng chọn, phòng vừa tạo): mở scene của game theo nhóm phòng
        if (room != null && room.IsGame)
        {
            Utility.ShowDebugLog(room.Name + "  " + room.Id + " " + room.GroupId);
            GameManager.Instance.LoadLevel((ESceneName)Convert.ToInt32(room.GroupId));
        }
    }

    public void Dispose()
    {
        // Lobby không giữ gì giữa hai lần vào: các danh sách đi thẳng tới view qua Gate.
    }
}
