/*
 * Extends the TLMN table view with the Sam call: a call button, per-player call, one-card and
 * result badges, and its own card spacing. Awake registers the Sam mediator, so gameplay
 * notifications reach these methods through it. Pressing the button sends a gameplay request, and
 * the server's later notifications show badges. The button is hidden again by the next turn or by
 * a delayed finish.
 */
using System;
using MVC.interfaces;
using UnityEngine;
using UnityEngine.EventSystems;
using MVC.entrance.gate;
using Sfs2X.Entities.Data;
using UnityEngine.UI;

public class GamePlaySamView : GamePlayTLMNView
{
    #region constant

    /// <summary>
    /// This is the horizontal gap between hand cards in local units. Card i moves to portcard x + i
    /// * 55, so the fourth card (i = 3) sits 165 units right of the first.
    /// </summary>
    public const float SPACE_CARD = 55f;

    #endregion

    public Button btnBaoSam;
    
    /// <summary>
    /// base.Awake is not called, so only this setup runs for this view.
    /// </summary>
    protected override void Awake()
    {
        Gate.instance.registerMediator(new GamePlaySamMediator(this));
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;

        btnBaoSam.onClick.AddListener(
            () =>
            {
                OnBaoSam();
            });
    }


    private void OnBaoSam()
    {
        // Only action and command are set before sending through the gameplay extension request.
        ActionBase ationBase = new ActionBase();
        ationBase.action = Fields.REQUEST.ACTION_BAO_SAM;
        ationBase.command = Fields.REQUEST.GAMEPLAY;
        NetworkEngine.SendGamePlayExtensionRequest(ationBase);
    }
    public void ShowBtnBaoSam(int time)
    {
        btnBaoSam.gameObject.SetActive(true);
        ShowMsgCenter(time, "Thời gian báo Sâm!", false);
    }
    
    public override void Turn(string username, bool newturn, float time)
    {
        base.Turn(username, newturn, time);
        // A new turn hides the call button and stops the start timer.
        btnBaoSam.gameObject.SetActive(false);
        StopTimeStart();
    }
    public void ShowWaningPlayerOneCard(string userName)
    {
        PlayerViewTLMN player = FindPlayerView(userName);
        if (player!=null)
        {
            // A one-card warning replaces that player's call badge.
            player.objOneCard.SetActive(true);
            player.objBaoSam.SetActive(false);
        }
    }

    public void ShowPlayerBaoSam(string userName)
    {
        PlayerViewTLMN player = FindPlayerView(userName);
        if (player != null)
        {
            player.objBaoSam.SetActive(true);

        }
    }
    
    public override void ShowDelayFinish(float time)
    {
        base.ShowDelayFinish(time);
        // Clears all five badges on every seat and hides the call button.
        foreach (PlayerViewTLMN player in playerView)
        {
            player.objBaoSam.SetActive(false);
            player.objOneCard.SetActive(false);
            player.objChanSam.SetActive(false);
            player.objDenLang.SetActive(false);
            player.objDenTrang.SetActive(false);
        }
        btnBaoSam.gameObject.SetActive(false);


    }
    public void ShowEfectWin(FinishTLMNModel model)
    {
        base.ShowEfectWin(model);
        if (model != null)
        {
            // Only the first CHAN_SAM action is applied, because the loop breaks after it. Its
            // target seat gets objChanSam and its source gets objDenLang. Any other occupied seat
            // still holding cards shows win state 1.
            if (model.result.actions.Length>0)
            {
                for (int i = 0; i < model.result.actions.Length; i++)
                {
                    if (model.result.actions[i].action==(int)CheckActionSam.CHAN_SAM)
                    {
                        foreach (PlayerViewTLMN player in playerView)
                        {
                            if (player.player!=null)
                            {
                                if (model.result.actions[i].targetPlayer.Equals(player.player.playerInfo.username))
                                {
                                   
                                    player.objChanSam.SetActive(true);
                                }
                                else if (model.result.actions[i].sourcePlayer.Equals(player.player.playerInfo.username))
                                {
                                    player.objDenLang.SetActive(true);
                                }
                                else if (player.player.playerCards.Count > 0)
                                {
                                   
                                    player.ShowWin(1);
                                }
                            }
                        }
                        break;
                    }
                }
            }
            if (model.denBaoPlayer!=null&&model.denBaoPlayer!=null)
            {
                // The seat named by denBaoPlayer gets objDenTrang and has its first result icon
                // hidden. An unmatched name is skipped.
                PlayerViewTLMN player = FindPlayerView(model.denBaoPlayer);
                if (player!=null)
                {
                    player.objDenTrang.SetActive(true);
                    player.iconResult[0].gameObject.SetActive(false);
                }
            }
            // This finish type is matched by exact string. The loser's seat gets objDenLang, and
            // other occupied seats with cards left show win state 1.
            if ("Đền làng thối 2".Equals(model.finishType)&&model.loser!=null)
            {
                foreach (PlayerViewTLMN player in playerView)
                {
                    if (player.player!=null)
                    {
                        if (player.player.playerInfo.username.Equals(model.loser))
                        {
                            player.objDenLang.SetActive(true);
                            
                        }
                        else if (player.player.playerCards.Count > 0)
                        {
                            
                            player.ShowWin(1);
                        }
                    }
                    
                }
            }
            

            
        }
    }
    public override void ShorCard()
    {
        // Resets each card's state, then slides the local hand left to right from portcard over
        // 0.5 s.
        for (int i = 0; i < currentPlayer.playerCards.Count; i++)
        {
            currentPlayer.playerCards[i].ChangeState(CardState.None);
            iTween.MoveTo(currentPlayer.playerCards[i].gameObj, iTween.Hash("x", (portcard.transform.localPosition.x + i * SPACE_CARD), "time", 0.5f, "islocal", true));
        }
    }
}
