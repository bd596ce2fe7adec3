/*
 * Turns login-screen notifications into LoginManager calls for HTTP, Facebook and Google login,
 * registration and sending the registration id. Credentials are read from the LoginView's input
 * fields when each notification is handled. SHOW_LOGIN_FORM instead passes its string body to the
 * view.
 */
using UnityEngine;
using System.Collections;
using MVC.interfaces;
using MVC.entrance.gate;
using System.Collections.Generic;

public class LoginMediator : ViewMediator
{
    public LoginMediator(LoginView view, uint id = 0) : base(id, view)
    {
    }
    public override IList<uint> listReferNotification()
    {
        // Ids listed here with no matching case in handleNotification fall to its default branch
        // and do nothing.
        return new List<uint> {
			GOTO_HALL_GAME,
			GOTO_CHANEL_PLAY_GAME,
			2u,
			GOTO_REGISTER_GAME,
			GOTO_FACEBOOK_GAME,
			Const.SEND_REGISTRATION_ID,
            SHOW_LOGIN_FORM
		};
    }

    public override void handleNotification(INotification notification)
    {
        LoginView v = _viewComponent as LoginView;
        
        if (v != null)
        {
            switch (notification.notifyId)
            {
                // This case needs no view data, yet it still runs only when the view component is
                // a LoginView.
                case Const.SEND_REGISTRATION_ID:
                    ManagerSingleton<LoginManager>.Instance.SendRegistrationId();
                    break;
                case GOTO_HALL_GAME:
                    // Username and password come from the input fields, not from the notification
                    // body.
                    ManagerSingleton<LoginManager>.Instance.OnLoginHttp(v.txtUserName.text, v.txtPassword.text);
                    break;
                case GOTO_FACEBOOK_GAME:
                    ManagerSingleton<LoginManager>.Instance.OnLoginFacebook();
                    break;
                case GOTO_CHANEL_PLAY_GAME:
                    // GOTO_CHANEL_PLAY_GAME starts the Google login path.
                    ManagerSingleton<LoginManager>.Instance.OnLoginGoogle();
                    break;
                case SHOW_LOGIN_FORM:
                    // The body must be a string; any other type makes this cast throw.
                    v.ShowFormLogin((string)notification.body);
                    break;
                case GOTO_REGISTER_GAME:
                    // Registration uses the login view's own re-entry fields, passed in the order
                    // OnRegister takes them: name, password, confirmation and email.
                    ManagerSingleton<LoginManager>.Instance.OnRegister(v.txtReName.text, v.txtRePass.text, v.txtReComPass.text, v.txtReEmail.text);
                    break;
                default:
                    break;
            }
        }
    }
}
