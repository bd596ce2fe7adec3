/*
 * A scrolling ticker fed by two queues, one for in-game messages and one for other messages.
 * ShowRunningMessage(model) queues a new model and, if nothing is scrolling, picks a current
 * message and starts an iTween move that carries the text left past its own width.
 * ResetTextPosition runs when the move completes: it counts the pass and moves to the next queued
 * message after that message's number of passes, or 3 passes when number is 0. It then returns the
 * text to x 600 and restarts through the parameterless ShowRunningMessage while a current message
 * remains. Other messages take priority over in-game ones, and clicking the background opens the
 * current other message's target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.interfaces;

public class RunningMessageView : MonoBehaviour
{

    public GameObject txtRunning;
    public GameObject background;
    public string id;
    private Queue<RunningMessageModel> inGameMessage;
    private Queue<RunningMessageModel> otherModels;
    private RunningMessageModel currentInGameMessage;
    private RunningMessageModel currentOther;
    /// <summary>
    /// These counters track passes already scrolled for the current message of each kind, and reset
    /// to 0 when that message is replaced.
    /// </summary>
    private int countInGameMessage;
    private int countOther;

    /// <summary>
    /// True while a scroll is in progress; it keeps ShowRunningMessage(model) from starting a
    /// second one.
    /// </summary>
    private bool isHasRunning;

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        Gate.instance.registerMediator(new RunningMessageMediator(this));
    }

    public void Start()
    {
        inGameMessage = new Queue<RunningMessageModel>();
        otherModels = new Queue<RunningMessageModel>();
        background.GetComponent<Button>().onClick.AddListener(() => ShowDetail());
    }

    void OnDestroy()
    {
        Gate.instance.removeMediator(RunningMessageMediator.NAME);
    }

    private void ShowDetail()
    {
        if (currentOther != null)
        {
            // For "mess_deposit", targetId holds three bracketed parts. For example, "[user]
            // [Title] [Body]" splits at ']' into "[user", " [Title", " [Body" and ""; Trim plus
            // Substring(1) then gives user, Title and Body.
            if ("mess_deposit".Equals(currentOther.target))
            {
                UIManager.Instance.openWindow(UIWindow.MESSAGE_UI);
                GameObject messageView = GameObject.Find(UIWindow.MESSAGE_UI);
                if (messageView != null)
                {
                    string[] parts = currentOther.targetId.Split(']');
                    string user_name = parts[0].Trim().Substring(1);
                    string title = parts[1].Trim().Substring(1);
                    string content = parts[2].Trim().Substring(1);
                    messageView.GetComponent<MessageView>().not_load_message = true;
                    messageView.GetComponent<MessageView>().loading.SetActive(false);
                    messageView.GetComponent<MessageView>().ShowUiGuiThu(user_name, title, string.Empty);
                    messageView.GetComponent<MessageView>().btnSearchFriend.gameObject.SetActive(false);
                    messageView.GetComponent<MessageView>().btnHuongDan.gameObject.SetActive(true);
                    // The help button shows the third part, the body, as a message.
                    messageView.GetComponent<MessageView>().btnHuongDan.onClick.AddListener(() => UIManager.Instance.ShowMessage(content));
                }
            }
            else if ("open_web".Equals(currentOther.target))
            {
                // Appends '#' and the username to the target, so targetId T and username U open
                // "T#U".
                Application.OpenURL(currentOther.targetId + "#" + Singleton<GameManager>.Instance.userInfo.username);
            }
            else if ("event".Equals(currentOther.target))
            {
                UIManager.Instance.openWindow(UIWindow.EVENT_UI);
                GameObject eventView = GameObject.Find(UIWindow.EVENT_UI);
                if (eventView != null)
                {
                    eventView.GetComponent<EventView>().event_id = currentOther.targetId;
                }
            }
        }
    }

    public void ShowRunningMessage(RunningMessageModel model)
    {
        // Nothing is shown or queued while GameManager's arms flag is set.
        if (Singleton<GameManager>.Instance.arms)
        {
            return;
        }
        background.SetActive(true);
        // A model already waiting in either queue is not queued again.
        if (!inGameMessage.Contains(model) && !otherModels.Contains(model))
        {
            if (model.isIngame)
            {
                inGameMessage.Enqueue(model);
            }
            else
            {
                otherModels.Enqueue(model);
            }
        }
        if (!isHasRunning)
        {
            isHasRunning = true;
            // Takes the current message from the queue that matches the new model's kind, while
            // the displayed text and target come from the model passed in.
            if(model.isIngame)
            {
                currentInGameMessage = inGameMessage.Dequeue();
            }
            else
            {
                currentOther = otherModels.Dequeue();
            }
            if (!string.IsNullOrEmpty(model.content))
            {
                txtRunning.GetComponent<Text>().text = Utility.Convert.ChangeTextToCurrentMoney(model.content);
                // A target of "none" disables clicking; any other target enables it and copies
                // targetId into id.
                if ("none".Equals(model.target))
                {
                    background.GetComponent<Button>().interactable = false;
                }
                else
                {
                    background.GetComponent<Button>().interactable = true;
                    id = model.targetId;
                }
            }
            // Moves the text linearly in local x to minus its preferred width at speed 75, then
            // calls ResetTextPosition on this object.
            iTween.MoveTo(txtRunning, iTween.Hash("x", -txtRunning.GetComponent<Text>().preferredWidth, "speed", 75, "islocal", true, "oncomplete", "ResetTextPosition", "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
        }
    }

    public void ShowRunningMessage()
    {
        background.SetActive(true);
        if (currentOther != null)
        {
            // Text and button are set only on a message's first pass, when countOther is 0; later
            // passes scroll the same text again.
            if (countOther == 0 && !string.IsNullOrEmpty(currentOther.content))
            {
                txtRunning.GetComponent<Text>().text = Utility.Convert.ChangeTextToCurrentMoney(currentOther.content);
                if ("none".Equals(currentOther.target))
                {
                    background.GetComponent<Button>().interactable = false;
                }
                else
                {
                    background.GetComponent<Button>().interactable = true;
                    id = currentOther.targetId;
                }
            }
            isHasRunning = true;
            iTween.MoveTo(txtRunning, iTween.Hash("x", -txtRunning.GetComponent<Text>().preferredWidth, "speed", 75, "islocal", true, "oncomplete", "ResetTextPosition", "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
        }
        else
        {
            if (currentInGameMessage != null)
            {
                if (countInGameMessage == 0 && !string.IsNullOrEmpty(currentInGameMessage.content))
                {
                    txtRunning.GetComponent<Text>().text = Utility.Convert.ChangeTextToCurrentMoney(currentInGameMessage.content);
                    if ("none".Equals(currentInGameMessage.target))
                    {
                        background.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        background.GetComponent<Button>().interactable = true;
                        id = currentInGameMessage.targetId;
                    }
                }
                isHasRunning = true;
                iTween.MoveTo(txtRunning, iTween.Hash("x", -txtRunning.GetComponent<Text>().preferredWidth, "speed", 75, "islocal", true, "oncomplete", "ResetTextPosition", "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
            }
        }
    }
    
    private void ResetTextPosition()
    {
        if (currentOther != null)
        {
            countOther += 1;
            // A number of 0 means 3 passes. For example, with number 2 the message advances once
            // countOther reaches 2.
            if (countOther < (currentOther.number == 0 ? 3 : currentOther.number))
            {
            }
            else
            {
                if (otherModels.Count > 0)
                {
                    currentOther = otherModels.Dequeue();
                }
                else
                    currentOther = null;
                countOther = 0;
                txtRunning.GetComponent<Text>().text = string.Empty;
                background.GetComponent<Button>().interactable = false;
            }
        }
        else if (otherModels.Count > 0)
        {
            currentOther = otherModels.Dequeue();
            countOther = 0;
            txtRunning.GetComponent<Text>().text = string.Empty;
            background.GetComponent<Button>().interactable = false;
        }
        else
        {
            countInGameMessage += 1;
            if (currentInGameMessage != null)
            {
                // Same pass rule as for other messages: a number of 0 means 3 passes before the
                // next in-game message is taken.
                if (countInGameMessage < (currentInGameMessage.number == 0 ? 3 : currentInGameMessage.number))
                {
                }
                else
                {
                    if (inGameMessage.Count > 0)
                    {
                        currentInGameMessage = inGameMessage.Dequeue();
                    }
                    else
                        currentInGameMessage = null;
                    countInGameMessage = 0;
                    txtRunning.GetComponent<Text>().text = string.Empty;
                    background.GetComponent<Button>().interactable = false;
                }
            }
        }
        // Returns the text to local x 600 for the next pass and hides the background until
        // ShowRunningMessage shows it again.
        txtRunning.transform.localPosition = new Vector3(600, txtRunning.transform.localPosition.y, txtRunning.transform.localPosition.z);
        background.SetActive(false);
        if (currentInGameMessage != null || currentOther != null)
        {
            ShowRunningMessage();
        }
        else
        {
            // Clearing the flag lets the next ShowRunningMessage(model) start a new scroll.
            isHasRunning = false;
        }
    }
}
