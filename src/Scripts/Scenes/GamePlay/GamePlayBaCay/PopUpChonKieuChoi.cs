/*
 * Popup that sends a join request for a betting room with one of two play-mode choices. Its
 * mediator is registered in Awake and removed in OnDestroy. That mediator copies the room id, bet,
 * currency and a flag from EVENT_BEFORE_CONFIRM_JOIN_MERGE_ROOM into the popup through SetBetting.
 * Each button builds a SendJoinRoomBetting request from the stored values and then closes the
 * popup, so SetBetting must run before a click or the request carries defaults. The room id also
 * chooses which popup prefab name is reported.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Utility;

public class PopUpChonKieuChoi : PopupBase
{

    public Button btnChuong, btnNhatAnTat;
    long betting;
    int roomId;
    string currency;
    bool isSolo;

    /// <summary>
    /// Room id 23 and room id 19 each choose their own prefab name, and every other room id uses
    /// the default name.
    /// </summary>
    public override string uiName
    {
        get
        {
            if (roomId == 23)
            {
                return "ui_chon_kieu_choi_xito";
            }
            if (roomId == 19)
            {
                return "ui_chon_kieu_choi_phom";
            }
            return "ui_chon_kieu_choi";
        }
    }

    private void Awake()
    {
        // Registering in Awake means the mediator exists before Start wires up the buttons.
        Gate.instance.registerMediator(new PopUpChonKieuChoiMediator(this));
    }

    void Start()
    {
        base.Start();
        btnChuong.onClick.AddListener(() => ChonChuong());
        btnNhatAnTat.onClick.AddListener(() => ChonNhatAnTat());
    }

    void Update()
    {

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removes the mediator by the same GatePopup id that PopUpChonKieuChoiMediator uses as its
        // default id.
        Gate.instance.removeMediator((uint)GatePopup.POPUP_CHON_KIEU_CHOI);
    }

    public void ChonChuong()
    {
        // Room 19 uses the overload that ends in a bool. Other rooms pass false plus a trailing
        // mode value, here 0.
        if (roomId == 19)
        {
            NetworkEngine.SendExtentionRequest(new SendJoinRoomBetting(roomId, betting, currency, false));
        }
        else
        {
            NetworkEngine.SendExtentionRequest(new SendJoinRoomBetting(roomId, betting, currency, false, 0));
        }
        OnClose();
    }
    public void ChonNhatAnTat()
    {
        // This mirrors ChonChuong except for the mode: true for room 19, and a trailing 1 instead
        // of 0 for other rooms.
        if (roomId == 19)
        {
            NetworkEngine.SendExtentionRequest(new SendJoinRoomBetting(roomId, betting, currency, true));
        }
        else
        {
            NetworkEngine.SendExtentionRequest(new SendJoinRoomBetting(roomId, betting, currency, false, 1));
        }
        OnClose();
    }

    /// <summary>
    /// Until this is called, betting and roomId are 0 and currency is null.
    /// </summary>
    public void SetBetting(int roomId, long bet, string currency, bool isSolo)
    {
        this.betting = bet;
        this.roomId = roomId;
        this.currency = currency;
        this.isSolo = isSolo;
    }
}


public class PopUpChonKieuChoiMediator : ViewMediator
{
    public PopUpChonKieuChoiMediator(PopUpChonKieuChoi view, uint id = (uint)GatePopup.POPUP_CHON_KIEU_CHOI) : base(id, view)
    {
    }
    #region implemented abstract members of Mediator
    public override IList<uint> listReferNotification()
    {
        return new List<uint>() { (uint)GamePlayNotification.EVENT_BEFORE_CONFIRM_JOIN_MERGE_ROOM };
    }
    public override void handleNotification(INotification notification)
    {
        PopUpChonKieuChoi view = _viewComponent as PopUpChonKieuChoi;

        if (view != null)
        {
            switch (notification.notifyId)
            {
                case (uint)GamePlayNotification.EVENT_BEFORE_CONFIRM_JOIN_MERGE_ROOM:
                    object[] param = (object[])notification.body;
                    // The body order is {int roomId, long bet, string currency, bool flag}, and
                    // each item must be boxed as exactly that type.
                    view.SetBetting((int)param[0], (long)param[1], (string)param[2], (bool)param[3]);
                    break;
            }
        }
    }
    #endregion
}
