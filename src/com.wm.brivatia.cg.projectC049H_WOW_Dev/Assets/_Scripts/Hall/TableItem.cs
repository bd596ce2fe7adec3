/*
 * Represents one betting-level button. SetValueTable stores the bet, currency and game id, and
 * shows the bet in K form followed by a name. A click starts SendOnclick. For three game ids it
 * opens a mode-selection window and forwards the bet through the Gate; for other games it animates
 * the button and sends the join-room request. SetValueTable must run before any click, because the
 * click uses only the stored fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using MVC.entrance;
using MVC.entrance.gate;
using Sfs2X.Entities.Data;

public class TableItem : MonoBehaviour
{

    long money;
    string currency;
    public Text txtMoney;
    public GameObject objBgLoading;
    public GameObject objLoadingXu;
    public GameObject objLoadingIP;
    public GameObject objTextXu;
    public GameObject objTextIP;
    public Loading loading;
    public float x;
    public float y;
    int gameId;
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => {
                        
            StartCoroutine(SendOnclick());
        });
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void SetValueTable(long bettingValue, string name, string _currency,int _gameId)
    {
        txtMoney.text = (Utility.Convert.ChipToK(bettingValue)) + name;
        currency = _currency;
        money = bettingValue;
        gameId = _gameId;
    }

    IEnumerator SendOnclick()
    {
        // Records the local position before any tween moves the button, into public fields.
        x = transform.localPosition.x;
        y = transform.localPosition.y;
        yield return new WaitForSeconds(0f);
        if (gameId == (int)GameID.POKER)
        {
            UIManager.Instance.openWindow("ui_chon_kieu_choi");
            Gate.instance.sendNotification(Constant.GATE_NOTIFY_POKER, new object[] { gameId, money, currency, false });
        }
        else if (gameId == (int)GameID.XITO)
        {
            // Xito and Phom close their own mode window before opening it, unlike Poker.
            UIManager.Instance.closeWindow ("ui_chon_kieu_choi_xito",true);
            UIManager.Instance.openWindow("ui_chon_kieu_choi_xito");
            Gate.instance.sendNotification(Constant.GATE_NOTIFY_POKER, new object[] { gameId, money, currency, false });
        }
        else if (gameId == (int)GameID.PHOM)
        {
            UIManager.Instance.closeWindow ("ui_chon_kieu_choi_phom",true);
            UIManager.Instance.openWindow("ui_chon_kieu_choi_phom");
            Gate.instance.sendNotification(Constant.GATE_NOTIFY_POKER, new object[] { gameId, money, currency, false });
        }
        else
        {
            // The button scales to twice its size and moves to (-2.5, -1.5) over 1 second. The
            // join request goes out after 0.5 seconds, while that tween is still running.
            iTween.ScaleTo(gameObject, iTween.Hash("x", 2, "y", 2, "time", 1));
            iTween.MoveTo(gameObject, iTween.Hash("x", -2.5, "y", -1.5, "time", 1));
            Gate.instance.sendNotification(Constant.GATE_NOTIFY_LISTEN_CLICK, new object[] { currency, this });        
            yield return new WaitForSeconds(0.5f);
            // isSolo is read from GameManager when the request is sent, not when SetValueTable
            // ran.
            NetworkEngine.SendExtentionRequest(new SendJoinRoomBetting(gameId, money, currency, Singleton<GameManager>.Instance.isSolo));
        }
    }
    
}
