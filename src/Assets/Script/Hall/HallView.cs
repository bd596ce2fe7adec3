using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.Layer.Notications;

/// <summary>
/// Màn Hall: danh sách game (HallItem), tiền, banner, nút thoát; HallMediator chuyển thông báo tới đây.
/// </summary>
public class HallView : MonoBehaviour
{
    public HallItem itemGame;
    public Transform gridGame;
    public Text txtName, txtMoney, txtXu;
    public Banner banner;
    public Button btnLogout;
    public GameObject objNewMail, objVongQuay, objEF;

    void Awake()
    {
        Gate.instance.registerMediator(new HallMediator(this));
    }

    void Start()
    {
        btnLogout.onClick.AddListener(() => HallManager.Instance.OnLogout());
        // quay lại Hall: các game đã nhận vẫn còn trong GameManager.hallRooms
        foreach (HallRoomModel room in GameManager.Instance.hallRooms)
        {
            AddGame(room);
        }
        UpdateMoney();
        ShowVongQuay();
        Gate.instance.sendNotification((uint)PopupNotication.AD_USER);
        Gate.instance.sendNotification((uint)CommandNotication.SHOW_BANNER);
        // lần vào Hall đầu tiên sau khi đăng nhập: mở sự kiện (EventView tự đóng khi không có gì mới)
        if (GameManager.Instance.fromLogin)
        {
            UIManager.Instance.openWindow(UIWindow.EVENT_UI);
        }
    }

    void OnDestroy()
    {
        Gate.instance.removeMediator((uint)EMediatorType.hall);
    }

    public void UpdateMoney()
    {
        UserInfo user = GameManager.Instance.userInfo;
        if (user != null)
        {
            txtName.text = user.username;
            txtMoney.text = Utility.Convert.Chip(user.money);
            txtXu.text = Utility.Convert.Chip(user.xu);
        }
    }

    public void AddGame(HallRoomModel room)
    {
        HallItem item = Instantiate(itemGame, gridGame);
        item.name = "game_" + room.gameId;
        item.gameObject.SetActive(true);
        item.SetData(room, true, true);
        item.GetComponent<Button>().onClick.AddListener(item.OnJoinRoom);
    }

    public void AddBanner(ArrayList data)
    {
        int count = data == null ? 0 : data.Count;
        GameManager.Instance.banner.images = new string[count];
        GameManager.Instance.banner.urls = new string[count];
        for (int i = 0; i < count; i++)
        {
            Hashtable item = data[i] as Hashtable;
            GameManager.Instance.banner.images[i] = item != null && item["image"] != null ? item["image"].ToString() : string.Empty;
            GameManager.Instance.banner.urls[i] = item != null && item["url"] != null ? item["url"].ToString() : string.Empty;
        }
        banner.SetData();
    }

    public void ShowNotificationNewMail()
    {
        objNewMail.SetActive(true);
    }

    /// <summary>Nút vòng quay hiện khi danh sách mini game có vòng quay.</summary>
    public void ShowVongQuay()
    {
        objVongQuay.SetActive(GameManager.Instance.lstMiniGame.Exists(x => x.gameId == (int)EGame.Wheel));
    }

    /// <summary>Hiệu ứng trúng vòng quay (lstEF) hiện lại sau một khung hình.</summary>
    public IEnumerator KhoiTaoLaiEF()
    {
        objEF.SetActive(false);
        yield return null;
        objEF.SetActive(!string.IsNullOrEmpty(GameManager.Instance.lstEF));
    }
}
