/*
 * Makes this object's Button send SHOW_POPUP_HELP_POKER through the Gate on click, carrying the
 * inspector-set index so the popup knows which help page to show.
 */
using UnityEngine;
using MVC.entrance.gate;
using MVC.interfaces;
using MVC;
using UnityEngine.UI;

public class HelpPokerView : MonoBehaviour
{
    public int index;

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
    }

    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnClickButton);
    }
    
    void Update()
    {

    }

    void OnClickButton()
    {
        Gate.instance.sendNotification(GamePlayNotify.SHOW_POPUP_HELP_POKER, index);
    }

    
}
