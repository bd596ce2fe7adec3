/*
 * Exercises shared pieces outside a game table: the confirm dialog raising its events, the web
 * client against a scripted server and an unreachable port, SFSObject data reaching a typed model
 * through JSON, and money formatting inside text. The dialog and web tests reset the engine first;
 * the last two work on plain data.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using UnityEngine;
using WebApi;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void ConfirmOkAndCancelRaiseTheirEventsWithTheDialogType()
    {
        Engine.Reset();
        Engine.Build<UIManager>("UIManager");
        EventDispatcher events = ManagerSingleton<EventDispatcher>.Instance;
        string raised = "";
        System.Action<eDialogSureType> onOk = t => raised += "ok:" + t + " ";
        System.Action<eDialogSureType> onCancel = t => raised += "cancel:" + t + " ";
        // Handlers go on the shared dispatcher and are removed in finally, so they stay off later
        // tests even when an assertion throws.
        events.EventDialogConfirm += onOk;
        events.EventDialogCancel += onCancel;
        try
        {
            UIManager.Instance.ShowConfirm(eDialogSureType.eQuit, "Bạn có muốn thoát?");
            Assert.Contains("\"Bạn có muốn thoát?\"", Player.Screen());
            Assert.Equal("ok", Player.Click("UIManager/panelConfirm/btnConfirmOk"));
            UIManager.Instance.ShowConfirm(eDialogSureType.eLogout, "Đăng xuất?");
            // OK on the first dialog raised the confirm event with eQuit. Cancel on the second
            // raises the cancel event with eLogout and closes that dialog.
            Assert.Equal("ok", Player.Click("UIManager/panelConfirm/btnConfirmCancel"));
        }
        finally
        {
            events.EventDialogConfirm -= onOk;
            events.EventDialogCancel -= onCancel;
        }
        Assert.Equal("ok:eQuit cancel:eLogout ", raised);
        Assert.DoesNotContain("Đăng xuất?", Player.Screen());
    }

    [Fact]
    public void ServerWebDecodesTheReplyAndReportsANetworkError()
    {
        Engine.Reset();
        ServerWeb.setUrlBase(WebApiServer.Start());
        WebApiServer.Answer("get_server_list", "{\"status\":1,\"data\":{\"api_sv\":{\"url\":\"x\"},\"realtime\":[{\"ip\":\"a\"},{\"ip\":\"b\"}]}}");
        IDictionary reply = null;
        bool? done = null;
        // The callback gets the done flag and the JSON decoded into Hashtable and ArrayList
        // values.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_SERVER_LIST, null, (isDone, www, json) => { done = isDone; reply = json; });
        Engine.Wait(0.2f);
        Assert.True(done);
        Assert.Equal("1", reply[ServerWeb.STATUS].ToString());
        ArrayList realtime = (ArrayList)((Hashtable)reply[ServerWeb.DATA])["realtime"];
        Assert.Equal("b", ((Hashtable)realtime[1])["ip"]);
        Assert.Contains("GET /get_server_list", WebApiServer.TakeSent());

        // Nothing answers on loopback port 1, so the callback reports false with no reply.
        ServerWeb.setUrlBase("http://127.0.0.1:1/");
        done = null;
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_LOGIN, new WWWForm(), (isDone, www, json) => { done = isDone; reply = json; });
        Engine.Wait(0.2f);
        Assert.False(done);
        Assert.Null(reply);
    }

    [Fact]
    public void SfsObjectReachesAModelThroughItsJson()
    {
        SFSObject room = SFSObject.NewInstance();
        room.PutInt("id", 12);
        room.PutUtfString("name", "Phòng 12");
        room.PutBool("locked", true);
        SFSObject config = SFSObject.NewInstance();
        // 5000000000 is beyond the int range, so this checks that a long survives the JSON round
        // trip into gameConfigs.betting.
        config.PutLong("betting", 5000000000L);
        room.PutSFSObject("gameConfigs", config);
        SFSArray rooms = SFSArray.NewInstance();
        rooms.AddSFSObject(room);
        SFSObject data = SFSObject.NewInstance();
        data.PutByte("command", 7);
        data.PutInt("gameId", 18);
        data.PutSFSArray("rooms", rooms);

        LobbyModel model = SFSDataModelFactory.CreateDataModel<LobbyModel>(SFSObject.NewFromJsonData(data.ToJson()));

        Assert.Equal(7, model.command);
        Assert.Equal(18, model.gameId);
        Assert.Equal("Phòng 12", model.rooms[0].name);
        Assert.True(model.rooms[0].locked);
        Assert.Equal(5000000000L, model.rooms[0].gameConfigs.betting);
    }

    [Fact]
    public void MoneyInTextIsFormattedOnceWhetherOrNotItAlreadyWas()
    {
        // The unformatted 2500000 gets dot separators, while the already formatted -1.000 is left
        // alone.
        Assert.Equal("Thắng 2.500.000 IP, thua -1.000 IP", Utility.Convert.ChangeTextToCurrentMoney("Thắng 2500000 IP, thua -1.000 IP"));
    }
}
