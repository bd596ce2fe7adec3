/*
 * Drives one game tile in the hall. SetData stores the room model, flags solo games from the game
 * code, and fills the tile's RawImage from a bundled icon, the model's cached texture or a
 * downloaded logo. OnJoinRoom then routes a tap: to a web view when the room has a webview_url, to
 * a mini-game popup, lobby request or window for mini games, or to a JOIN_GAME_ROOM notification
 * that HallMediator hands to HallManager. SetData must run before OnJoinRoom, which reads roomInfo
 * and isSolo.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.Layer.Notications;

public class HallItem : MonoBehaviour {

    public RawImage image;
    public Text txtGameName;
    public HallRoomModel roomInfo;
    /// <summary>
    /// Set true by SetData when the game code ends in Solo, and copied into
    /// GameManager.Instance.isSolo when a non-web room is joined.
    /// </summary>
    public bool isSolo;

    private void Start() {
    }
    

    public void SetData(HallRoomModel model, bool showName, bool isHall)
    {
        roomInfo = model;
        txtGameName.text = model.name;
        if (!string.IsNullOrEmpty(model.gameCode))
        {
            // Needs more than four characters, so a code of exactly "Solo" is not flagged. For
            // "PokerSolo" the last four characters are "Solo", so isSolo becomes true.
            if (model.gameCode.Length > 4)
            {
                string str = model.gameCode.Substring(model.gameCode.Length - 4, 4);
                if (str.Equals("Solo"))
                {
                    isSolo = true;
                }
            }
        }
       
        Texture2D iconLocal = null;
        // A local icon is only looked up for hall tiles. For example, gameId 12 loads the
        // Resources path IconGame/12. A missing asset leaves iconLocal null, so the cached model
        // image or the logo URL is used instead.
        if (isHall)
        {
            string iconPath = "IconGame/" + model.gameId; 
            iconLocal = (Texture2D)Resources.Load(iconPath);
        }

        if (iconLocal != null)
        {
            // Falls back to a RawImage on this object when the inspector field is unset. If
            // neither exists, the texture is skipped but the name visibility is still applied.
            if (image == null)
            {
                image = GetComponent<RawImage>();
            }

            if (image != null)
            {
                image.texture = iconLocal;
                // Stores the icon on roomInfo.image, the same field the last branch reads as
                // model.image.
                roomInfo.image = iconLocal;
            }
            txtGameName.gameObject.SetActive(showName);
        }
        else if (model.image == null)
        {
            // With no local icon and nothing cached, the logo is fetched by URL, and the tile is
            // filled in the callback after SetData has already returned.
            ServerWeb.GetImageFromUrl(model.logo, null, (Texture texture) =>
            {
                // The callback can run after the tile is gone, so it does nothing when
                // image.IsDestroyed() reports true.
                if (!image.IsDestroyed())
                {
                    if (image == null)
                    {
                        image = GetComponent<RawImage>();
                    }

                    if (image != null)
                    {
                        image.texture = texture;
                        // Keeping the downloaded texture on roomInfo.image is what the cached
                        // branch below reads as model.image.
                        roomInfo.image = (Texture2D)texture;
                    }
                    txtGameName.gameObject.SetActive(showName);
                }

            });
        }
        else
        {
            // A cached texture hides the game name whatever showName says.
            txtGameName.gameObject.SetActive(false);

            if (image == null)
            {
                image = GetComponent<RawImage>();
            }

            if (image != null)
            {
                image.texture = model.image;
            }
        }

    }

    private void OpenWeb(string _url) {

        UIManager.Instance.OpenWebView(_url);
    }

    /// <summary>
    /// Coming-soon rooms only show a message or the XoSo window. Other rooms open a web view when
    /// webview_url is non-empty, and otherwise dispatch on isMiniGame and gameId.
    /// </summary>
    public void OnJoinRoom()
    {
        if (!roomInfo.isComingSoon)
        {
            if (roomInfo.webview_url.Length > 0)
            {
                string url = roomInfo.webview_url;
                // Scans the URL one character at a time for '?'. If one exists, the user
                // parameters are appended with '&' and the method returns. If not, the loop ends
                // and the parameters start a new query with '?'. For example, "play?x=1" becomes
                // "play?x=1&username=…".
                foreach (var item in url)
                {
                    if (item.ToString().Equals("?"))
                    {
                        url += "&username=" + GameManager.Instance.userInfo.username + "&accesstoken=" + GameManager.Instance.userInfo.accessToken + "&cp=" + GameManager.Instance.stt.cp;
                        Utility.ShowErrorLog("full: " + roomInfo.webview_url);
                        OpenWeb(url);
                        return;
                    }
                }
                url += "?username=" + GameManager.Instance.userInfo.username + "&accesstoken=" + GameManager.Instance.userInfo.accessToken + "&cp=" + GameManager.Instance.stt.cp;
                Utility.ShowErrorLog(roomInfo.webview_url);
                OpenWeb(url);
            }
            else
            {
                // Set before any game is opened, so the solo flag from SetData is visible to
                // whatever the join starts.
                GameManager.Instance.isSolo = isSolo;
                if (roomInfo.isMiniGame)
                {
                    switch ((EGame)roomInfo.gameId)
                    {
                        case EGame.MiniPoker:
                            // MiniPoker and Wheel open only for non-daemon rooms. An existing
                            // popup object is scaled back to 1 instead of creating another;
                            // otherwise a notification asks for the popup.
                            if (!roomInfo.isDaemonRoom)
                            {
                                GameObject objPre = GameObject.Find("ui_MiniGame_MiniPoker");
                                if (objPre == null)
                                {
                                    MVC.entrance.gate.Gate.instance.sendNotification((uint)PopupNotication.SHOW_MINI_POKER, roomInfo.gameId);
                                }
                                else
                                {
                                    objPre.GetComponent<MiniPokerView>().objBg.transform.localScale = new Vector3(1, 1, 1);
                                    objPre.GetComponent<MiniPokerView>().objBanChoi.transform.localScale = new Vector3(1, 1, 1);
                                }
                            }
                            break;
                        case EGame.Wheel:
                            if (!roomInfo.isDaemonRoom)
                            {
                                GameObject objPre = GameObject.Find("ui_MiniGame_VongQuay");
                                if (objPre == null)
                                {
                                    MVC.entrance.gate.Gate.instance.sendNotification((uint)PopupNotication.SHOW_VONG_QUAY, roomInfo.gameId);
                                }
                                else
                                {
                                    objPre.GetComponent<VongQuayView>().bgGame.transform.localScale = new Vector3(1, 1, 1);
                                }
                            }
                            break;
                        case EGame.TaiXiu:
                            // TaiXiu, in contrast, acts only for daemon rooms. With no TaiXiu
                            // object in the scene the server is asked to open the game; otherwise
                            // the existing popup is shown through a notification.
                            if (roomInfo.isDaemonRoom)
                            {
                                GameObject objPreTaiXiu = GameObject.Find("ui_MiniGame_TaiXiu");
                                if (objPreTaiXiu == null)
                                {
                                    NetworkEngine.SendExtentionRequest(new CommandRequest((byte)ELobbyCommand.LOBBY_OPEN_GAME, roomInfo.gameId));
                                }
                                else
                                {
                                    MVC.entrance.gate.Gate.instance.sendNotification((uint)PopupNotication.SHOW_TAIXIU_DAEMON);
                                }
                            }
                            break;
                        case EGame.XoSo:
                            UIManager.Instance.openWindow("ui_MiniGame_XoSo");
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    switch ((EGame)roomInfo.gameId)
                    {
                        case EGame.ChickenFeed:
                            // nuoi ga room
                            NetworkEngine.SendExtentionRequest(new CreatNuoiGaRoomRequest(roomInfo.gameId));
                            break;

                        default:
                            // Every other non-mini game goes through HallMediator, which passes
                            // the model to HallManager.Instance.OnJoinRoom.
                            MVC.entrance.gate.Gate.instance.sendNotification((uint)HallNotication.JOIN_GAME_ROOM, roomInfo);
                            break;
                    }
                }

            }
        }
        else
        {
            // For coming-soon rooms, only a negative id with the XoSo game id opens a window.
            // Every other case shows the same update message.
            if (roomInfo.id < 0)
            {
                if (roomInfo.gameId == (int)EGame.XoSo)
                {
                    UIManager.Instance.openWindow("ui_MiniGame_XoSo");
                }
                else
                {
                    UIManager.Instance.ShowMessage("Game sẽ xuất hiện trong bản cập nhật tới!");
                }
            }
            else
            {
                UIManager.Instance.ShowMessage("Game sẽ xuất hiện trong bản cập nhật tới!");
            }
        }
        
	}
}
