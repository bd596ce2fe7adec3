/// <summary>
/// Id thông báo của cửa sổ mã dự thưởng.
/// </summary>
public enum MessageId : uint
{
    LAY_VIEW_CODE_DOINON_HASH_TABLE = 540u,
    DOI_MAT_KHAU_RESPONSE = 541u
}
