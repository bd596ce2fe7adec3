// The Hall and Lobby scenes and their windows; the Hall's menu of windows and its scrolling notices.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    // The Hall scene's menu: a button a window (btn_top for ui_top, ...), its onClick set in the scene to UIManager.openWindow(the window's name).
    static readonly string[] HallMenu = { "ui_top", "ui_buddy", "ui_daily", "ui_exchange", "ui_profile", "ui_invite_friend", "ui_event", "ui_mail",
        "ui_recharge", "ui_recharge_sms", "ui_setting", "ui_help", "ui_server_list" };

    /// <summary>
    /// Fills the engine's scene and resource tables for the Hall and Lobby. Boot.Start runs this
    /// before it wraps every resource factory with Closable, so these windows get a close button
    /// too.
    /// </summary>
    static partial void RegisterHall()
    {
        Engine.Scenes[ESceneName.Hall.ToString()] = () => Engine.Build<HallView>("HallView", v =>
        {
            // HallView.AddGame copies itemGame for each game and reads the copy's Button, so the
            // template needs a Button here.
            Engine.MakeAsset(v.itemGame.gameObject).AddComponent<Button>();
            v.banner.gameObject.AddComponent<Button>();
            // Each of these starts hidden, and HallView shows it later: new mail on notice, the
            // wheel when lstMiniGame has EGame.Wheel, and the effect when lstEF is not empty.
            foreach (GameObject art in new[] { v.objNewMail, v.objVongQuay, v.objEF })
            {
                art.AddComponent<Image>().sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
                art.GetComponent<Image>().sprite.name = art.name;
                art.SetActive(false);
            }
            Transform menu = new GameObject("menu").transform;
            Under(v.gameObject, menu);
            foreach (string window in HallMenu)
            {
                // For example, "ui_buddy" becomes "btn_buddy".
                Button item = new GameObject(window.Replace("ui_", "btn_")).AddComponent<Button>();
                // Each pass of the foreach has its own window variable, so each button opens its
                // own window.
                item.onClick.AddListener(() => UIManager.Instance.openWindow(window));
                Under(menu.gameObject, item);
            }
            // RunningMessageView is built in the same scene load as HallView, so it only exists in
            // the Hall.
            Engine.Build<RunningMessageView>("RunningMessageView", r =>
            {
                r.background.AddComponent<Button>();
                Under(r.background, r.txtRunning.AddComponent<Text>());
                // The notice stays hidden until something turns its background on.
                r.background.SetActive(false);
            });
        });
        foreach (int gameId in Enum.GetValues(typeof(EGame)))
        {
            // Each EGame value gets its own key; a value of 3 gives "IconGame/3".
            string icon = "IconGame/" + gameId;
            Engine.Resources[icon] = () => new Texture2D(2, 2) { name = icon };
        }
        Engine.Scenes[ESceneName.Lobby.ToString()] = () => Engine.Build<LobbyView>("LobbyView", v =>
        {
            Engine.MakeAsset(v.itemTable.gameObject).AddComponent<Button>();
            LobbyItem r = v.itemRoom;
            Engine.MakeAsset(r.gameObject);
            r.gameObject.AddComponent<Button>();
            r.gameObject.AddComponent<Image>();
            foreach (string label in new[] { "txtNumber", "txtName", "txtInfor", "txtDetail" })
            {
                new GameObject(label).AddComponent<Text>().transform.SetParent(r.transform);
            }
            // The sprites are added in this order, so index 0 is "locked" and index 5 is
            // "row_odd".
            foreach (string sprite in new[] { "locked", "open", "playing", "waiting", "row_even", "row_odd" })
            {
                r.lstSprite.Add(Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f)));
                r.lstSprite[r.lstSprite.Count - 1].name = sprite;
            }
        });
        foreach (string popup in new[] { "ui_chon_kieu_choi", "ui_chon_kieu_choi_xito", "ui_chon_kieu_choi_phom" })
        {
            string name = popup;
            Engine.Resources[name] = () => Engine.Prefab<PopUpChonKieuChoi>(name);
        }
        Engine.Resources["ui_invite"] = () => Engine.Prefab<InviteView>("ui_invite", v =>
        {
            Engine.MakeAsset(v.itemUser.gameObject);
            // The invite window's user template gets a child Text label.
            new GameObject("label").AddComponent<Text>().transform.SetParent(v.itemUser.transform);
        });
    }
}
