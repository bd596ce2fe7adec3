/// <summary>
/// Hành động (action) trong ván Tiến lên / Sâm gửi kèm lệnh GAME_ELEMEMT.
/// </summary>
public enum eTLMNAction : byte
{
    DISCARD = Fields.REQUEST.ACTION_DISCARD,
    TEST_MODE = Fields.REQUEST.ACTION_TESTMODE,
    BAO_SAM = Fields.REQUEST.ACTION_BAO_SAM
}
