using UnityEngine;

/// <summary>
/// Một phương thức nạp trong RechargeView: hiện khi danh sách thanh toán có phương thức chứa rechargeId.
/// </summary>
public class RechargeTypeItem : MonoBehaviour
{
    public string rechargeId;
}
