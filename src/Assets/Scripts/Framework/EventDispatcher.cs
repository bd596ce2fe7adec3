using System;
using UnityEngine;

/// <summary>
/// Nơi phát các sự kiện chung của client (hộp thoại, mất kết nối, thông tin máy, ảnh, avatar).
/// Dùng qua ManagerSingleton&lt;EventDispatcher&gt;.Instance (hoặc EventDispatcher.Instance).
/// Mỗi sự kiện có một hàm On... để phát nó.
/// </summary>
public class EventDispatcher : ManagerSingleton<EventDispatcher>
{
    #region Dialog
    /// <summary>Người chơi bấm OK trên hộp thoại xác nhận (UIManager.ShowConfirm).</summary>
    public event Action<eDialogSureType> EventDialogConfirm;

    /// <summary>Người chơi bấm Hủy trên hộp thoại xác nhận hoặc hộp thoại nhập.</summary>
    public event Action<eDialogSureType> EventDialogCancel;

    /// <summary>Người chơi bấm OK trên hộp thoại nhập (UIManager.ShowDialog), kèm nội dung đã nhập.</summary>
    public event Action<eDialogSureType, string> EventDialogMessage;

    public void OnDialogConfirm(eDialogSureType type)
    {
        if (EventDialogConfirm != null)
        {
            EventDialogConfirm(type);
        }
    }

    public void OnDialogCancel(eDialogSureType type)
    {
        if (EventDialogCancel != null)
        {
            EventDialogCancel(type);
        }
    }

    public void OnDialogMessage(eDialogSureType type, string message)
    {
        if (EventDialogMessage != null)
        {
            EventDialogMessage(type, message);
        }
    }
    #endregion

    #region Network
    /// <summary>Mất kết nối tới máy chủ realtime (SmartFox).</summary>
    public event Action DisconnectRealtime;

    public void OnDisconnect()
    {
        if (DisconnectRealtime != null)
        {
            DisconnectRealtime();
        }
    }

    /// <summary>Không ai đang chờ sự kiện mất kết nối (khi đó GameManager tự báo cho người chơi).</summary>
    public bool IsDisconnectEventNull()
    {
        return DisconnectRealtime == null;
    }
    #endregion

    #region Device
    /// <summary>Kết quả kiểm tra máy ảo: true nếu đang chạy trên máy ảo.</summary>
    public event Action<bool> CheckSimulator;

    /// <summary>Tên nhà mạng của máy.</summary>
    public event Action<string> EvtCarrierName;

    /// <summary>Tên người giới thiệu (referer) lúc cài game.</summary>
    public event Action<string> EvtRefererName;

    /// <summary>Ảnh người chơi chọn từ thư viện hoặc máy ảnh.</summary>
    public event Action<UM_ImagePickResult> EvtImagePicked;

    public void OnCheckSimulator(bool isSimulator)
    {
        if (CheckSimulator != null)
        {
            CheckSimulator(isSimulator);
        }
    }

    public void OnGetCarrierName(string carrierName)
    {
        if (EvtCarrierName != null)
        {
            EvtCarrierName(carrierName);
        }
    }

    public void OnRefererName(string refererName)
    {
        if (EvtRefererName != null)
        {
            EvtRefererName(refererName);
        }
    }

    public void OnImage(UM_ImagePickResult result)
    {
        if (EvtImagePicked != null)
        {
            EvtImagePicked(result);
        }
    }
    #endregion

    #region Avatar
    /// <summary>Avatar của người chơi đã đổi (ảnh mới).</summary>
    public event Action<Texture> EvtAvatarChange;

    public void OnChangeAvatar(Texture avatar)
    {
        if (EvtAvatarChange != null)
        {
            EvtAvatarChange(avatar);
        }
    }
    #endregion
}
