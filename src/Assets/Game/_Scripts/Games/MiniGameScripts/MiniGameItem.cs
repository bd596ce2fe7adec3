/*
 * Backs one button in the mini-game list: SetData stores a room model, shows its name and icon,
 * and shows the button only when the game id is in the open-game list. The icon comes from a local
 * resource first, then from the model's cached texture, and otherwise from a download of the
 * model's logo; a loaded or downloaded texture is also saved on the model. The button's click runs
 * OnJoinGame, which opens a web view URL with user parameters or else starts or reshows the native
 * window for the room's game. ShowTime and ShowFree toggle the timer and free badges from outside.
 */
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using MVC.entrance.gate;

// data cho nut mini game
public class MiniGameItem : MonoBehaviour
{
    public RawImage image;
    public Text txtGameName;
    /// <summary>
    /// Set by SetData and read by OnJoinGame, so SetData must run before the button is clicked.
    /// </summary>
    public HallRoomModel roomInfo;

    public MiniGameView view;
    public Text txtFree;
    public Text txtTime;
    public Image imgFree;
    public Image imgTime;
    public bool isXoSo;

    void Start()
    {
        // The click handler is attached in Start rather than in SetData, so it is attached once
        // per item no matter how often SetData runs.
        gameObject.GetComponent<Button>().onClick.AddListener(delegate { this.OnJoinGame(); });
        txtGameName.gameObject.SetActive(false);

    }

    /// <summary>
    /// A null model leaves the item unchanged, including its active state.
    /// </summary>
    public void SetData(HallRoomModel model)
    {
        if (model != null)
        {
            roomInfo = model;

            txtGameName.text = model.name;

            Texture2D icon = null;
            // Local icons are looked up under Resources by game id; for example game id 9 loads
            // "IconGame/9".
            string path = "IconGame/" + model.gameId;
            icon = Resources.Load(path) as Texture2D;

            if (icon != null) //load local
            {
                if (image == null)
                {
                    image = GetComponent<RawImage>();
                }
                if (image != null)
                {
                    image.texture = icon;
                    // Writing the texture to roomInfo also writes it to model, since both fields
                    // refer to the same object; a later SetData with this model then takes the
                    // cached branch.
                    roomInfo.image = icon;
                }

            }
            else
            if (model.image == null)//khong ton tai trong cach
            {
                // The image is filled in only when the download callback runs, so the item shows
                // its previous texture until then.
                ServerWeb.GetImageFromUrl(model.logo, null, delegate(Texture texture)
                {
                    if (!this.image.IsDestroyed())
                    {
                        if (image == null)
                        {
                            image = GetComponent<RawImage>();
                        }

                        if (image != null)
                        {
                            image.texture = texture;
                            roomInfo.image = (Texture2D)texture;
                        }
                    }
                });
            }
            else //da ton tai trong cache
            {

                if (image == null)
                {
                    image = GetComponent<RawImage>();
                }

                if (image != null)
                {
                    image.texture = model.image;
                }
            }

            // The icon and name are already applied before this check; a game that isn't open
            // returns here with its active state left as it was.
            if (!Singleton<GameManager>.Instance.lstOpenGameID.Contains(model.gameId))
            {
                return;
            }

            this.gameObject.SetActive(true);
            if (model.gameId == 9) //Xoso
            {
                imgFree.gameObject.SetActive(true);
            }
        }
    }

    public void ShowTime(string time)
    {
        if (!imgTime.IsActive())
        {
            imgTime.gameObject.SetActive(true);
        }

        // The value is shown as seconds after a fixed zero-minute prefix; for example "45"
        // displays as "00:45".
        txtTime.text = "00:" + time;
    }

    public void ShowFree(bool hasFree)
    {
        imgFree.gameObject.SetActive(hasFree);
    }

    #region BUTTON
    /// <summary>
    /// The mini-game view, if one is linked, is hidden before anything else, so it closes even when
    /// the room opens a web page.
    /// </summary>
    void OnJoinGame()
    {
        if (view != null)
        { // neu  mo  tu  minigame
            view.HideMiniGame();
        }

        // A non-empty web view URL takes priority over the native game switch below.
        if (roomInfo.webview_url.Length > 0)
        {
            string url = roomInfo.webview_url;
            // The user parameters join an existing fragment with '&' when the URL already holds a
            // '#', and otherwise start a new fragment with '#'; for example "page#a=1" becomes
            // "page#a=1&username=…", and "page" becomes "page#username=…".
            for (int i = 0; i < url.Length; i++)
            {
                var temp = url[i];
                if (temp.ToString().Equals("#"))
                {
                    url += "&username=" + Singleton<GameManager>.Instance.userInfo.username + "&accesstoken=" + Singleton<GameManager>.Instance.userInfo.accessToken + "&cp=" + Singleton<GameManager>.Instance.stt.cp;
                    Utility.ShowErrorLog("full: " + roomInfo.webview_url);
                    OpenWeb(url);

                    return;
                }
            }
            // khong tim thay #
            url += "#username=" + Singleton<GameManager>.Instance.userInfo.username + "&accesstoken=" + Singleton<GameManager>.Instance.userInfo.accessToken + "&cp=" + Singleton<GameManager>.Instance.stt.cp;
            Utility.ShowErrorLog(roomInfo.webview_url);
            OpenWeb(url);
        }
        else
        {
            if (roomInfo != null)
            {
                // Game ids that match no case here do nothing.
                switch ((EGame)roomInfo.gameId)
                {
                    case EGame.TaiXiu:
                        // Tai Xiu reacts only for daemon rooms; when its window isn't in the scene
                        // it asks the server to open the mini-game, and otherwise it notifies the
                        // existing view.
                        if (roomInfo.isDaemonRoom)
                        {
                            var view = GameObject.Find("ui_MiniGame_TaiXiu");
                            if (view == null)
                            {
                                CommandRequest request = new CommandRequest(Command.P2M_OPEN_MINIGAME, roomInfo.gameId);
                                NetworkEngine.SendExtentionRequest(request);
                            }
                            else
                            {
                                Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_CLICK_OPEN_MINIGAME_TAIXIU);
                            }
                        }
                        break;
                    case EGame.MiniPoker:
                        // Mini Poker and the wheel react only for non-daemon rooms, the opposite
                        // of Tai Xiu.
                        if (!roomInfo.isDaemonRoom)
                        {
                            var view = GameObject.Find("ui_MiniGame_MiniPoker");
                            if (view == null)
                            {
                                Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_JOIN_MINIPOKER, roomInfo.gameId);
                            }
                            else
                            {
                                // An existing window is reshown by resetting these objects to full
                                // scale instead of being reloaded.
                                view.GetComponent<MiniPokerView>().objBg.transform.localScale = new Vector3(1f, 1f, 1f);
                                view.GetComponent<MiniPokerView>().objBanChoi.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                        }
                        break;
                    case EGame.Wheel:
                        if (!roomInfo.isDaemonRoom)
                        {
                            var view = GameObject.Find("ui_MiniGame_VongQuay");
                            if (view == null)
                            {
                                Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_JOIN_VQMM, roomInfo.gameId);
                            }
                            else
                            {
                                view.GetComponent<VongQuayView>().bgGame.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                        }
                        break;
                    case EGame.XoSo:
                        // Xo So opens its window for daemon and non-daemon rooms alike.
                        UIManager.Instance.openWindow("ui_MiniGame_XoSo");
                        break;
                }
            }
        }
    }

    // chuc nang mo web
    void OpenWeb(string _url)
    {

    }
    #endregion
}
