/// <summary>
/// Hành động (action) của các yêu cầu Phỏm gửi với lệnh eProtocals.GAME_ELEMEMT; cùng số với
/// PhomActionType mà server trả về trong UPDATE_GAMEPLAY.
/// </summary>
public enum ePhomAction : byte
{
    PICK = PhomActionType.PAT_PickCard,
    TAKE = PhomActionType.PAT_Take,
    DISCARD = PhomActionType.PAT_Discard,
    SHOW_OFF = PhomActionType.PAT_ShowOff,
    SENT = PhomActionType.PAT_Sent,
    U = PhomActionType.PAT_U
}
