using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using WebApi;

/// <summary>What every job's test goes through first: a launch of the program, the splash's web answers, the login screen.</summary>
static class Play
{
    public static string Prefs()
    {
        // A new file name for every launch, so no saved preference carries over from another test.
        return Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Guid.NewGuid() + ".json");
    }

    /// <summary>A new launch: the given static singletons (ManagerSingleton / GamePlayBase) are forgotten as a new process would.</summary>
    public static void Forget(params Type[] singletons)
    {
        foreach (Type singleton in singletons)
        {
            // Throws if the type has no private static "_instance" field, since GetField then
            // returns null.
            singleton.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    /// <summary>Starts the program (no game chosen in the Hall yet, as in a new process) with one game server on this machine and answers the splash's other web calls
    /// and the Hall's events after login (none: the events window closes itself).</summary>
    public static string Start()
    {
        // The Hall manager outlives a test; clearing its selection makes this launch start with no
        // game chosen.
        typeof(HallManager).GetProperty("currrentSelect").SetValue(HallManager.Instance, null);
        string webApi = Boot.Start(Prefs());
        // The server list sends the API back to the address Boot.Start returned, so later web
        // calls reach the same test server.
        WebApiServer.Answer("get_server_list", "{\"status\":1,\"data\":{\"api_sv\":{\"url\":\"" + webApi + "\"},\"realtime\":[{\"ip_address\":\"localhost\",\"port\":9933,\"zone\":\"Game\",\"type\":\"default\",\"name\":\"Máy chủ 1\"}]}}");
        WebApiServer.Answer("get_pb", "{\"status\":1,\"data\":{\"force_update\":0,\"download_link\":\"\"}}");
        WebApiServer.Answer("get_local_push", "{\"status\":1,\"data\":[]}");
        WebApiServer.Answer("event", "{\"status\":1,\"data\":[]}");
        WebApiServer.Answer("get_contact_info", "{\"status\":1,\"data\":{\"address\":\"HN\",\"mobile\":\"1\",\"email\":\"a@b.vn\",\"fb_page\":\"fb\"}}");
        return webApi;
    }

    /// <summary>From the splash through the login screen; the web's login answer carries this user data, and the Hall loads.</summary>
    public static void LogIn(string user, string pass, string userData)
    {
        WebApiServer.Answer("login", "{\"status\":1,\"data\":" + userData + "}");
        // Five seconds for the splash to finish its web calls and show the login view.
        Engine.Wait(5);
        Player.Type("LoginView/panel_login/txtUserName", user);
        Player.Type("LoginView/panel_login/txtPassword", pass);
        Player.Click("LoginView/panel_login/btnLogin");
        Engine.Wait(2);
    }
}
