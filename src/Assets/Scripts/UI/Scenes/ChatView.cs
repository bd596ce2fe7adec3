using MVC.entrance.gate;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cửa sổ chat trong bàn chơi (prefab "UI/Chat/ui_chat"), do view bàn chơi tạo ra.
/// Bàn chơi giao cho nó ô hiện lời chat (txtSingleChat) và các ghế (player_views, banker: ghế nhà cái của Xóc Đĩa)
/// để hiện lời chat bên người nói.
/// </summary>
public class ChatView : MonoBehaviour
{
    public Text txtSingleChat;
    public PlayerViewBase[] player_views;
    public PlayerViewBase banker;
    public InputField txtMessage;
    public Button btnSend;
    public Button btnClose;

    void Awake()
    {
        Gate.instance.registerMediator(new ChatMediator(this));
        btnSend.onClick.AddListener(() =>
        {
            if (!string.IsNullOrEmpty(txtMessage.text))
            {
                NetworkEngine.SendMessage(new PublicMessageRequest(txtMessage.text));
                txtMessage.text = string.Empty;
            }
        });
        btnClose.onClick.AddListener(() => gameObject.SetActive(false));
    }

    void OnDestroy()
    {
        Gate.instance.removeMediator(ChatMediator.ID);
    }

    /// <summary>
    /// Lời chat nhận được (người nói, lời)
    /// </summary>
    public void ShowChat(string sender, string message)
    {
        txtSingleChat.text = sender + ": " + message;
    }
}
