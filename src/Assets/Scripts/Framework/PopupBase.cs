using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lớp cơ sở của các cửa sổ bật lên (popup) mở bằng UIManager.openWindow(uiName).
/// Các nút btnClose đóng cửa sổ (OnClose); lớp con đổi OnClose nếu cần đóng theo cách khác.
/// </summary>
public abstract class PopupBase : MonoBehaviour
{
    public Button[] btnClose;

    /// <summary>Tên cửa sổ, trùng tên prefab mà UIManager mở.</summary>
    public abstract string uiName { get; }

    public virtual void Start()
    {
        if (btnClose != null)
        {
            foreach (Button btn in btnClose)
            {
                if (btn != null)
                {
                    btn.onClick.AddListener(OnClose);
                }
            }
        }
    }

    public virtual void OnDestroy()
    {
    }

    /// <summary>Đóng (hủy) cửa sổ này.</summary>
    public virtual void OnClose()
    {
        UIManager.Instance.closeWindow(uiName, true);
    }
}
