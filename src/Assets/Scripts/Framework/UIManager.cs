using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quản lý giao diện chung của game:
/// - các cửa sổ (window) mở theo tên: prefab Resources cùng tên, tạo dưới UIManager, đặt tên đúng bằng tên đó
///   (nơi gọi có thể GameObject.Find ngay sau khi mở);
/// - các bảng riêng của UIManager: thông báo (OK), cảnh báo (tự ẩn), xác nhận (OK / Hủy),
///   hộp nhập (OK / Hủy) và bảng chờ. Kết quả xác nhận / nhập được phát qua EventDispatcher.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    // Tên của các bảng riêng, dùng với isWindowOpen (ví dụ: chỉ báo khi chưa có thông báo nào đang hiện).
    public const string MESSAGE_UI = "ui_message";
    public const string WARNING_UI = "ui_warning";
    public const string CONFIRM_UI = "ui_confirm";
    public const string DIALOG_UI = "ui_dialog";
    public const string WAITTING_UI = "ui_waitting";

    // Cảnh báo tự ẩn sau WARNING_TIME giây; bảng chờ tự đóng sau WAITTING_TIMEOUT giây.
    public const float WARNING_TIME = 3f;
    public const float WAITTING_TIMEOUT = 30f;

    [SerializeField] private GameObject panelMessage;
    [SerializeField] private Text txtMessage;
    [SerializeField] private Button btnMessageOk;

    [SerializeField] private GameObject panelWarning;
    [SerializeField] private Text txtWarning;

    [SerializeField] private GameObject panelConfirm;
    [SerializeField] private Text txtConfirm;
    [SerializeField] private Button btnConfirmOk;
    [SerializeField] private Button btnConfirmCancel;

    [SerializeField] private GameObject panelDialog;
    [SerializeField] private Text txtDialog;
    [SerializeField] private InputField inputDialog;
    [SerializeField] private Button btnDialogOk;
    [SerializeField] private Button btnDialogCancel;

    [SerializeField] private GameObject panelWaitting;
    [SerializeField] private Text txtWaitting;

    /// <summary>
    /// Entries can point at destroyed windows. The lookups below treat those as missing.
    /// </summary>
    private readonly Dictionary<string, GameObject> windows = new Dictionary<string, GameObject>();
    private bool prepared;
    private eDialogSureType confirmType;
    private eDialogSureType dialogType;
    private float warningEndTime;
    private float waittingEndTime;
    private Action waittingTimeOut;

    void Start()
    {
        Prepare();
    }

    void Update()
    {
        if (panelWarning != null && panelWarning.activeSelf && Time.time >= warningEndTime)
        {
            panelWarning.SetActive(false);
        }
        if (panelWaitting != null && panelWaitting.activeSelf && Time.time >= waittingEndTime)
        {
            // The callback is copied before closeWaitting clears it and is run after the panel is
            // hidden, so it may open a new waiting panel.
            Action timeOut = waittingTimeOut;
            closeWaitting();
            if (timeOut != null)
            {
                timeOut();
            }
        }
    }

    /// <summary>
    /// Gắn các nút của các bảng riêng (một lần) và ẩn các bảng. Mỗi chữ / nút / ô nhập được đặt vào trong bảng của nó
    /// để ẩn bảng là ẩn cả nội dung.
    /// </summary>
    private void Prepare()
    {
        // Chưa có các bảng (chưa gán tham chiếu) thì để lần sau.
        if (prepared || panelMessage == null)
        {
            return;
        }
        // This is set before the listeners are added, so repeated Prepare calls from each Show add
        // no duplicates.
        prepared = true;

        PutInPanel(panelMessage, txtMessage, btnMessageOk);
        PutInPanel(panelWarning, txtWarning);
        PutInPanel(panelConfirm, txtConfirm, btnConfirmOk, btnConfirmCancel);
        PutInPanel(panelDialog, txtDialog, inputDialog, btnDialogOk, btnDialogCancel);
        PutInPanel(panelWaitting, txtWaitting);

        if (btnMessageOk != null) btnMessageOk.onClick.AddListener(OnMessageOk);
        if (btnConfirmOk != null) btnConfirmOk.onClick.AddListener(OnConfirmOk);
        if (btnConfirmCancel != null) btnConfirmCancel.onClick.AddListener(OnConfirmCancel);
        if (btnDialogOk != null) btnDialogOk.onClick.AddListener(OnDialogOk);
        if (btnDialogCancel != null) btnDialogCancel.onClick.AddListener(OnDialogCancel);

        Hide(panelMessage);
        Hide(panelWarning);
        Hide(panelConfirm);
        Hide(panelDialog);
        Hide(panelWaitting);
    }

    private static void PutInPanel(GameObject panel, params Component[] parts)
    {
        if (panel == null)
        {
            return;
        }
        foreach (Component part in parts)
        {
            // IsInside checks every ancestor, so a part already nested deeper in the panel keeps
            // its place.
            if (part != null && !IsInside(part.transform, panel.transform))
            {
                part.transform.SetParent(panel.transform);
            }
        }
    }

    private static bool IsInside(Transform child, Transform parent)
    {
        for (Transform t = child; t != null; t = t.parent)
        {
            if (t == parent)
            {
                return true;
            }
        }
        return false;
    }

    private static void Hide(GameObject panel)
    {
        if (panel != null)
        {
            panel.SetActive(false);
        }
    }

    private static void Show(GameObject panel, Text text, string content)
    {
        if (text != null)
        {
            text.text = content;
        }
        panel.SetActive(true);
        // Moving the panel to the last sibling draws it above the other children of its parent.
        panel.transform.SetAsLastSibling();
    }

    #region Window
    /// <summary>
    /// Mở cửa sổ tên name (prefab Resources cùng tên) và trả về nó; cửa sổ đang mở (hoặc đã ẩn) thì hiện lại lên trên cùng.
    /// </summary>
    public GameObject openWindow(string name)
    {
        GameObject window;
        if (windows.TryGetValue(name, out window))
        {
            // Unity's == null is also true for a destroyed window. Its entry is dropped and the
            // prefab is loaded again.
            if (window != null)
            {
                window.SetActive(true);
                window.transform.SetAsLastSibling();
                return window;
            }
            windows.Remove(name);
        }

        // The name is also the Resources path of the prefab.
        GameObject prefab = Resources.Load(name) as GameObject;
        if (prefab == null)
        {
            Utility.ShowErrorLog("UIManager: không có cửa sổ " + name);
            return null;
        }
        window = Instantiate(prefab, transform);
        // The name is set so it has no "(Clone)" suffix, which lets GameObject.Find(name) find it.
        window.name = name;
        window.transform.localScale = Vector3.one;
        window.SetActive(true);
        window.transform.SetAsLastSibling();
        windows[name] = window;
        return window;
    }

    /// <summary>Đóng cửa sổ name: hủy hẳn nếu isDestroy, nếu không thì chỉ ẩn (mở lại sẽ hiện đúng cửa sổ đó).</summary>
    public void closeWindow(string name, bool isDestroy = false)
    {
        GameObject window;
        if (!windows.TryGetValue(name, out window))
        {
            return;
        }
        if (window == null)
        {
            windows.Remove(name);
            return;
        }
        if (isDestroy)
        {
            // The entry is removed at once while Destroy only takes effect at the end of the
            // frame, so isWindowOpen is false right away.
            windows.Remove(name);
            Destroy(window);
        }
        else
        {
            // Hidden windows stay in the dictionary, so openWindow shows the same instance with
            // its state.
            window.SetActive(false);
        }
    }

    /// <summary>Cửa sổ name (hoặc bảng riêng: "ui_message", "ui_confirm"...) đang hiện.</summary>
    public bool isWindowOpen(string name)
    {
        GameObject window;
        // Windows are checked before the panels, so a window registered under a panel's name hides
        // that panel from this check.
        if (windows.TryGetValue(name, out window) && window != null)
        {
            return window.activeSelf;
        }
        GameObject panel = GetPanel(name);
        return panel != null && panel.activeSelf;
    }

    private GameObject GetPanel(string name)
    {
        switch (name)
        {
            case MESSAGE_UI: return panelMessage;
            case WARNING_UI: return panelWarning;
            case CONFIRM_UI: return panelConfirm;
            case DIALOG_UI: return panelDialog;
            case WAITTING_UI: return panelWaitting;
            default: return null;
        }
    }

    /// <summary>Mở trang web bằng trình duyệt (không có web view trong game).</summary>
    public void OpenWebView(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        Application.OpenURL(url);
    }
    #endregion

    #region Message
    /// <summary>Thông báo có nút OK; thông báo mới thay thông báo đang hiện.</summary>
    public void ShowMessage(string message)
    {
        Prepare();
        if (panelMessage == null)
        {
            Utility.ShowDebugLog(message);
            return;
        }
        Show(panelMessage, txtMessage, message);
    }

    /// <summary>Cảnh báo ngắn, tự ẩn sau WARNING_TIME giây.</summary>
    public void ShowWarning(string message)
    {
        Prepare();
        if (panelWarning == null)
        {
            Utility.ShowDebugLog(message);
            return;
        }
        // Each warning restarts the timer. A warning at t=10 and another at t=12 hides at t=15.
        warningEndTime = Time.time + WARNING_TIME;
        Show(panelWarning, txtWarning, message);
    }

    /// <summary>Hỏi xác nhận: OK phát EventDialogConfirm(type), Hủy phát EventDialogCancel(type).</summary>
    public void ShowConfirm(eDialogSureType type, string message)
    {
        Prepare();
        // There is only one pending type, so a second ShowConfirm before an answer replaces it.
        // The answer then reports the newer type.
        confirmType = type;
        if (panelConfirm == null)
        {
            Utility.ShowDebugLog(message);
            return;
        }
        Show(panelConfirm, txtConfirm, message);
    }

    /// <summary>Hộp nhập (ví dụ mật khẩu bàn): OK phát EventDialogMessage(type, nội dung nhập), Hủy phát EventDialogCancel(type).</summary>
    public void ShowDialog(eDialogSureType type, string message)
    {
        Prepare();
        dialogType = type;
        if (panelDialog == null)
        {
            Utility.ShowDebugLog(message);
            return;
        }
        if (inputDialog != null)
        {
            inputDialog.text = string.Empty;
        }
        Show(panelDialog, txtDialog, message);
    }

    /// <summary>Bảng chờ (khi gửi yêu cầu); tự đóng sau WAITTING_TIMEOUT giây và gọi onTimeOut nếu có.</summary>
    public void showWaitting(string message = "", Action onTimeOut = null)
    {
        Prepare();
        waittingTimeOut = onTimeOut;
        // The previous callback is dropped without running. When there is no panel, Update never
        // checks the timer, so onTimeOut never runs.
        waittingEndTime = Time.time + WAITTING_TIMEOUT;
        if (panelWaitting == null)
        {
            return;
        }
        Show(panelWaitting, txtWaitting, message ?? string.Empty);
    }

    public void closeWaitting()
    {
        // The callback is cleared so that closing by hand does not run it.
        waittingTimeOut = null;
        Hide(panelWaitting);
    }

    private void OnMessageOk()
    {
        Hide(panelMessage);
    }

    private void OnConfirmOk()
    {
        // The panel is hidden before dispatching, so a handler that shows another confirm is not
        // hidden right after.
        Hide(panelConfirm);
        ManagerSingleton<EventDispatcher>.Instance.OnDialogConfirm(confirmType);
    }

    private void OnConfirmCancel()
    {
        Hide(panelConfirm);
        ManagerSingleton<EventDispatcher>.Instance.OnDialogCancel(confirmType);
    }

    private void OnDialogOk()
    {
        // The input is read before the panel is hidden and the event is sent.
        string text = inputDialog != null ? inputDialog.text : string.Empty;
        Hide(panelDialog);
        ManagerSingleton<EventDispatcher>.Instance.OnDialogMessage(dialogType, text);
    }

    private void OnDialogCancel()
    {
        Hide(panelDialog);
        ManagerSingleton<EventDispatcher>.Instance.OnDialogCancel(dialogType);
    }
    #endregion
}
