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
}
