/*
 * Drives one row of the room list. SetData fills labels and sprites from a LobbyRoom. A click
 * either asks the Gate to join the room or, for a locked room, opens a password dialog. Every row
 * listens to the shared dialog event, so the isJoin flag marks the row that opened the dialog, and
 * only that row sends the join with the entered password.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance;
using MVC.entrance.gate;
using Sfs2X.Entities.Data;

public class LobbyItem : MonoBehaviour {
    Text lblTitle, lblDetail, lblId, lblBet;
    public Image imgLock, imgStatus, imgPlayerInRoom;
    public Text txtNumberPlayer;
    float width_imgPlayerInRoom;
    [HideInInspector]public LobbyRoom model;
    Button btnJoin;
    bool isJoin = false;
    public List<Sprite> lstSprite = new List<Sprite>();
	/// <summary>
	/// Children named txtInfor, txtDetail, txtNumber and txtName must exist under this transform.
	/// The subscription made here is removed in OnDestroy, so a destroyed row is not called back.
	/// </summary>
	void Awake()
	{
        
        lblBet = this.transform.FindChild("txtInfor").GetComponent<Text>();
        lblDetail = this.transform.FindChild("txtDetail").GetComponent<Text>();
        lblId = this.transform.FindChild("txtNumber").GetComponent<Text>();
        lblTitle = this.transform.FindChild("txtName").GetComponent<Text>();
        btnJoin = GetComponent<Button>();
        ManagerSingleton<EventDispatcher>.Instance.EventDialogMessage += OnDialogMessage;
        width_imgPlayerInRoom = imgPlayerInRoom.rectTransform.rect.width;
	}

    void Start()
    {        
        btnJoin.onClick.AddListener(()=>{
            OnClickJoinRoom();
        });
    }

    void OnDestroy()
    {
        ManagerSingleton<EventDispatcher>.Instance.EventDialogMessage -= OnDialogMessage;
    }

    void OnDialogMessage(eDialogSureType type, string msg)
    {
        // Without the isJoin check, every live row would send a join when the password dialog
        // closes. Clearing the flag first means one answer triggers one join.
        if (type == eDialogSureType.ePassJoinRoom && isJoin)
        {
            isJoin = false;
            Gate.instance.sendNotification ((uint)DataState.JOIN_GAME_ROOM, new object[]{model.id,msg});
        }
    }

    public void SetData(LobbyRoom _model,int index)
    {
        model = _model;
        lblId.text = _model.id.ToString();
        lblTitle.text = _model.name;
        lblBet.text = "Cược " + Utility.Convert.Chip(_model.gameConfigs.betting.ToString());
        // lstSprite needs at least six entries. Entries 0 and 1 are the locked and open icons, 2
        // and 3 the playing and idle status, and 4 and 5 the even and odd row backgrounds. For
        // index 3, 3 % 2 == 1 selects entry 5.
        if (_model.locked)
        {
            imgLock.sprite = lstSprite [0];
           
        }else
        {
            imgLock.sprite = lstSprite [1];
        }
        if (_model.gamePlaying)
        {
            imgStatus.sprite = lstSprite [2];
        }else
        {
            imgStatus.sprite = lstSprite [3];        
        }
        if (index % 2 == 1)
        {
            GetComponent<Image> ().sprite = lstSprite [5];
        }else
        {
            GetComponent<Image> ().sprite = lstSprite [4]; 
        }        
        // Shows occupancy as current over maximum; 3 players of 4 gives "3/4".
        txtNumberPlayer.text = _model.numPlayers + "/" + _model.maxPlayers;
        Transform trans = imgPlayerInRoom.transform.FindChild ("Image");
   
            
    }
          
    public void OnClickJoinRoom()
    {
        if (model.locked)
        {
            isJoin = true;
            UIManager.Instance.ShowDialog(eDialogSureType.ePassJoinRoom,"Nhập vào mật khẩu");
        }else
        {
            // An unlocked room whose id equals GameID.POKER notifies the Gate and opens a
            // play-mode window instead of joining. Other rooms join at once with an empty
            // password.
            if (model.id == (int)GameID.POKER)
            {
                Gate.instance.sendNotification(Constant.GATE_NOTIFY_POKER, new object[] { model.id });
                UIManager.Instance.openWindow("ui_chon_kieu_choi");
            }
            else
            {
                Gate.instance.sendNotification((uint)DataState.JOIN_GAME_ROOM, new object[]{model.id,string.Empty});
            }
			
        }


    }
}
