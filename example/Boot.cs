// The start's registry: what the engine would take from the built scenes and prefabs. It says which view
// component each scene and each window holds, points the game at the stand-in servers on this machine and
// loads the first scene.
using System;
using System.IO;
using System.Linq;
using Sfs2X;
using UnityEngine;
using WebApi;

public static partial class Boot
{
    public const string FirstScene = "Splash";

    /// <summary>Starts the stand-in servers, registers scenes and windows, loads the first scene; returns the web API's base URL.</summary>
    public static string Start(string prefsFile)
    {
        // The engine and both servers are reset before anything is registered, so each Start
        // begins from their reset state.
        Engine.Reset();
        GameServer.Reset();
        WebApiServer.Reset();
        Engine.PrefsFile = prefsFile;
        Engine.StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        // The web API is started first because setUrlBase takes the address it returns.
        string webApi = WebApiServer.Start();
        ServerWeb.setUrlBase(webApi);

        // The first scene holds the managers. Only UIManager is kept across scene loads here.
        Engine.Scenes[FirstScene] = () =>
        {
            Engine.Build<GameManager>("GameManager");
            Engine.Build<NetworkEngine>("NetworkEngine");
            UnityEngine.Object.DontDestroyOnLoad(Engine.Build<UIManager>("UIManager").gameObject);
            Engine.Build<SplashView>("SplashView");
        };
        RegisterLogin();
        RegisterHall();
        RegisterAccount();
        RegisterTLMN();
        RegisterCardGames();
        RegisterBetting();
        RegisterMiniGames();
        // Any ESceneName without a registration gets an empty builder, so loading it still finds a
        // key.
        foreach (ESceneName scene in Enum.GetValues(typeof(ESceneName)))
        {
            if (!Engine.Scenes.ContainsKey(scene.ToString()))
            {
                Engine.Scenes[scene.ToString()] = () => { };
            }
        }

        Engine.Resources["Prefabs/AudioManager"] = () => Engine.Prefab<AudioManager>("AudioManager");
        Engine.Resources["ui_must_update"] = () => Engine.Prefab<MustUpdateView>("ui_must_update");
        foreach (string art in new[] { "ui_forget_pass", "ui_wifi" })
        {
            string name = art;
            Engine.Resources[name] = () => Engine.Prefab(name);
        }
        // The keys are copied first because the loop writes to the same dictionary. This must run
        // after every registration, or later windows would miss Closable.
        foreach (string window in Engine.Resources.Keys.ToList())
        {
            // The old factory is captured per key, and Closable runs on every object it makes.
            Func<UnityEngine.Object> make = Engine.Resources[window];
            Engine.Resources[window] = () => Closable(make());
        }

        // The scene is loaded, then one frame runs it, and only then is focus broadcast to the
        // built objects.
        Application.LoadLevel(FirstScene);
        Engine.Frame();
        Engine.Broadcast("OnApplicationFocus", true);
        return webApi;
    }

    // Each area's scenes, windows and prefabs (Boot.<Area>.cs).
    static partial void RegisterLogin();
    static partial void RegisterHall();
    static partial void RegisterAccount();
    static partial void RegisterTLMN();
    static partial void RegisterCardGames();
    static partial void RegisterBetting();
    static partial void RegisterMiniGames();

    /// <summary>Puts the placeholders of a panel's controls inside it, as the scene has them.</summary>
    static void Under(GameObject panel, params Component[] controls)
    {
        foreach (Component control in controls)
        {
            control.transform.SetParent(panel.transform);
        }
    }

    /// <summary>A window whose view is a PopupBase has its close button (btnClose), as each window prefab has it.</summary>
    static UnityEngine.Object Closable(UnityEngine.Object asset)
    {
        PopupBase popup = (asset as GameObject)?.GetComponent<PopupBase>();
        // A close button is only added when the view has none, so one already on the prefab is
        // kept.
        if (popup != null && popup.btnClose.Length == 0)
        {
            popup.btnClose = new[] { new GameObject("btnClose").AddComponent<UnityEngine.UI.Button>() };
            Under(popup.gameObject, popup.btnClose[0]);
        }
        return asset;
    }

    /// <summary>The player's commands, and the start's own: server, web, sent.</summary>
    public static string Run(string line)
    {
        // A null answer means the line was not a player command.
        string answer = Player.Run(line);
        if (answer != null)
        {
            return answer;
        }
        // The line is split into at most 3 parts, so the JSON keeps its spaces. For example,
        // "server login {\"a\": 1}" gives "server", "login" and "{\"a\": 1}".
        string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts.Length > 0 ? parts[0] : "")
        {
            case "server":
                if (parts.Length < 2)
                {
                    return "usage: server CMD JSON";
                }
                // Missing JSON is sent as "{}". The frame afterwards lets the client handle the
                // message before "ok" is returned.
                GameServer.Send(parts[1], parts.Length > 2 ? parts[2] : "{}");
                Engine.Frame();
                return "ok";
            case "web":
                if (parts.Length < 2)
                {
                    return "usage: web PATH JSON";
                }
                WebApiServer.Answer(parts[1], parts.Length > 2 ? parts[2] : "{}");
                return "ok";
            case "room":
                // The line is split again with no limit. Words after the group are ignored.
                string[] room = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int id;
                if (room.Length < 3 || !int.TryParse(room[1], out id))
                {
                    return "usage: room ID GROUP (the server puts you at a game table)";
                }
                // The name uses the text as typed, so "room 012 x" gives id 12 but the name
                // "Room012".
                GameServer.CreateRoom(id, "Room" + room[1], room[2], true);
                GameServer.JoinRoom(id);
                Engine.Frame();
                return "ok";
            case "sent":
                // Game server messages come first, then web ones prefixed with "web ".
                return string.Join("\n", GameServer.TakeSent().Concat(WebApiServer.TakeSent().Select(x => "web " + x)));
            // A blank line gets an empty answer.
            case "":
                return "";
            default:
                return "unknown command: " + parts[0] + " (screen, click, type, toggle, wait, server, room, web, sent)";
        }
    }
}
