// The login area's scene and windows: the Login scene (its two panels) and the server list window with its item
// (opened from the Hall's menu).
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    static partial void RegisterLogin()
    {
        Engine.Scenes[ESceneName.Login.ToString()] = () => Engine.Build<LoginView>("LoginView", v =>
        {
            Under(v.panel_login, v.txtUserName, v.txtPassword, v.btnLogin, v.btnRegister, v.btnLoginFacebook, v.btnLoginGoogle, v.btnForgetPass);
            Under(v.panel_register, v.txtReName, v.txtReEmail, v.txtRePass, v.txtReComPass, v.btnSendRegister, v.btnCancel);
        });
        Engine.Resources["ui_server_list"] = () => Engine.Prefab<ServerListView>("ui_server_list", v =>
        {
            v.serverItem.AddComponent<Button>();
            Engine.Fill(v.serverItem.AddComponent<ServerGameItem>());
            v.serverItem.GetComponent<ServerGameItem>().imgSelected.gameObject.SetActive(false);
            v.serverItem.SetActive(false);
        });
    }
}
