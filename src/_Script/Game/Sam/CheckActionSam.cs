/// <summary>
/// Mã hành động trong kết quả ván Sâm (result.actions[].action), cùng số với ResultItem.CheckIdFinish:
/// báo Sâm bị chặn (người báo đền làng, người chặn được đánh dấu).
/// </summary>
public enum CheckActionSam
{
    CHAN_SAM = 17
}
