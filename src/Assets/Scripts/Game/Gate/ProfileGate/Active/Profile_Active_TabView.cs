/*
 * Profile tab that shows the signed-in user's username and email from GameManager's user info as
 * read-only fields. It disables the mail button when the email is already active, and the SMS
 * button when a mobile activation time exists. Clicking mail sends Gate notification 262 and then
 * disables the button, while SMS sends notification 263 and stays enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using MVC.entrance.gate;

public class Profile_Active_TabView : UITabButton
{
    public InputField inputEmail;

    public InputField inputCode;

    public InputField inputUsername;

    public Button btnSendMail, btnSendCode, btnSendSMS;

    public override void InitTab()
    {
                
    }

    public override void SetDataTab(IDictionary data)
    {
        
    }

    public override void Start()
    {
        base.Start();
        inputUsername.text = Singleton<GameManager>.Instance.userInfo.username;
        inputEmail.text = Singleton<GameManager>.Instance.userInfo.email;
        inputUsername.interactable = false;
        inputEmail.interactable = false;
        if(Singleton<GameManager>.Instance.userInfo.email_active)
        {
            btnSendMail.interactable = false;            
        }
        // Any non-null activation time counts as activated, whatever its value.
        if(Singleton<GameManager>.Instance.userInfo.mobile_active_time != null)
        {
            btnSendSMS.interactable = false;
        }

        btnSendMail.onClick.AddListener(()=> {
            SendMail();
        });

        btnSendSMS.onClick.AddListener(()=> {
            Gate.instance.sendNotification(263);
        });
    }

    private void SendMail()
    {
        Gate.instance.sendNotification(262);
        btnSendMail.interactable = false;
    }
}
