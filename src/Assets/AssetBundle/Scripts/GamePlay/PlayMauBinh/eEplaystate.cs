/// <summary>
/// Giai đoạn của ván Mậu Binh trong lệnh MSG_CODE_ACTION ("action"): bắt đầu xếp bài, so từng chi
/// (chi 1, chi 2, chi 3), bắt binh lủng, mậu thầu trắng, và một người xếp xong.
/// </summary>
public enum eEplaystate
{
    eStart = 1,
    eSweepBinhLung = 2,
    eSweepMauBinh = 3,
    eSweepAll = 4,
    eCompareChi = 5,
    eCompareMauBinh = 6,
    eCardFinish = 7
}
