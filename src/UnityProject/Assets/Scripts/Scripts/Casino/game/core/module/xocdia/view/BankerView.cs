using UnityEngine;

/// <summary>
/// Ghế nhà cái của Xóc Đĩa / Bầu Cua / Roulette: phỉnh thua bay về đây, phỉnh thắng bay từ đây ra.
/// </summary>
public class BankerView : MonoBehaviour
{
    /// <summary>
    /// Ô hiện nhà cái (tên, tiền, tiền thắng thua)
    /// </summary>
    public PlayerViewXocDia view;

    /// <summary>
    /// Một người lên làm cái
    /// </summary>
    public void PlayerSit(IPlayer player)
    {
        view.SetData(player);
    }

    /// <summary>
    /// Nhà cái rời ghế: ghế nhà cái trống
    /// </summary>
    public void PlayerUp()
    {
        view.PlayerUp();
    }
}
