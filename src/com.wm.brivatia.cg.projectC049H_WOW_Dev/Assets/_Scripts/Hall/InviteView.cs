/*
 * Builds one unchecked toggle per lobby player held by InviteManager when the popup starts. The
 * invite button then sends the checked players' user names in one request and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cửa sổ "ui_invite": người chơi ở sảnh (InviteManager.users), chọn rồi mời vào bàn đang chơi.
/// </summary>
public class InviteView : PopupBase
{
    public Toggle itemUser;
    public Transform gridUser;
    public Button btnInvite;

    readonly List<Toggle> toggles = new List<Toggle>();

    public override string uiName { get { return "ui_invite"; } }

    public override void Start()
    {
        base.Start();
        foreach (PlayerModel user in ManagerSingleton<InviteManager>.Instance.users)
        {
            Toggle item = Instantiate(itemUser, gridUser);
            // The object name holds the user name, which OnInvite reads back. The label shows the
            // display name when there is one.
            item.name = user.userName;
            item.gameObject.SetActive(true);
            item.isOn = false;
            item.GetComponentInChildren<Text>().text = string.IsNullOrEmpty(user.displayName) ? user.userName : user.displayName;
            toggles.Add(item);
        }
        btnInvite.onClick.AddListener(OnInvite);
    }

    void OnInvite()
    {
        List<string> names = toggles.FindAll(x => x.isOn).ConvertAll(x => x.name);
        // When no player is checked nothing is sent, but the popup still closes.
        if (names.Count > 0)
        {
            NetworkEngine.SendGamePlayExtensionRequest(new InviteAction(names.ToArray()));
        }
        OnClose();
    }
}
