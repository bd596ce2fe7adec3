/// <summary>
/// Loại hộp thoại xác nhận: trả về cùng với sự kiện OK / Hủy.
/// </summary>
public enum eDialogSureType
{
    eQuit,
    eQuitRoom,
    eLogout,
    eUpdate,
    eMustUpdate,
    eDoiThe,
    eThayAvatar,
    ePassJoinRoom
}
