/*
 * Builds the Lobby screen for the game picked in Hall. Start sends two extension requests for that
 * game. LobbyManager turns the answers into notifications, and LobbyMediator passes them back to
 * ShowTables and ShowRooms. Those methods rebuild their grids from the template items.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;
using Sfs2X.Requests;

/// <summary>
/// Màn Lobby của game chọn ở Hall (GameManager.hallScenceSelect): các bàn cược (TableItem) và các phòng (LobbyItem).
/// </summary>
public class LobbyView : MonoBehaviour
{
    public Text txtGameName;
    public TableItem itemTable;
    public Transform gridTable;
    public LobbyItem itemRoom;
    public Transform gridRoom;
    public Button btnBack;

    /// <summary>
    /// Start copies this from hallScenceSelect, and every later request and table reuses it, so the
    /// screen stays on one game until the scene reloads.
    /// </summary>
    int gameId;

    void Awake()
    {
        Gate.instance.registerMediator(new LobbyMediator(this));
    }

    void Start()
    {
        // hallScenceSelect has to be set before this scene loads; if it is null, reading gameId
        // throws.
        HallRoomModel game = GameManager.Instance.hallScenceSelect;
        btnBack.onClick.AddListener(OnBack);
        gameId = game.gameId;
        txtGameName.text = game.name;
        NetworkEngine.SendExtentionRequest(new CommandRequest(Fields.REQUEST.GET_LIST_TABLE, gameId));
        NetworkEngine.SendExtentionRequest(new CommandRequest(Fields.REQUEST.GET_ROOM_LIST, gameId));
    }

    void OnDestroy()
    {
        Gate.instance.removeMediator((uint)EMediatorType.lobby);
    }

    /// <summary>Mỗi mức cược của mỗi loại tiền là một bàn.</summary>
    public void ShowTables(BettingTableModel tables)
    {
        // Clearing first makes a repeated answer replace the grid instead of adding to it.
        Clear(gridTable);
        foreach (ResultBettingTableModel result in tables.result)
        {
            // For example, one currency with three betting values and another with two give five
            // tables.
            foreach (long bet in result.bettingValues)
            {
                TableItem item = Instantiate(itemTable, gridTable);
                item.name = "table_" + result.currency + "_" + bet;
                item.gameObject.SetActive(true);
                item.SetValueTable(bet, result.name, result.currency, gameId);
            }
        }
    }

    public void ShowRooms(LobbyModel lobby)
    {
        Clear(gridRoom);
        for (int i = 0; i < lobby.rooms.Length; i++)
        {
            LobbyItem item = Instantiate(itemRoom, gridRoom);
            item.name = "room_" + lobby.rooms[i].id;
            item.gameObject.SetActive(true);
            item.SetData(lobby.rooms[i], i);
        }
    }

    /// <summary>Vào phòng chọn ở danh sách: {id phòng, mật khẩu}.</summary>
    public void JoinRoom(object[] param)
    {
        // param[0] must be an int and param[1] a string, or the casts throw.
        NetworkEngine.SendExtentionRequest(new SendJoinRoom(gameId, (int)param[0], (string)param[1]));
    }

    /// <summary>Quay lại Hall: rời phòng Lobby, như thoát bàn.</summary>
    void OnBack()
    {
        NetworkEngine.SendMessage(new LeaveRoomRequest(GameManager.Instance.currentLobbyRoom));
        GameManager.Instance.LoadLevel(ESceneName.Hall);
    }

    static void Clear(Transform grid)
    {
        foreach (Transform child in grid)
        {
            Destroy(child.gameObject);
        }
    }
}
