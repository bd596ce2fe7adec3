/*
 * Sends the registration form's username, password, repeated password and email to
 * LoginManager.OnRegister each time the register notification arrives, provided the mediator's
 * view is a RegisterView.
 */
using UnityEngine;
using System.Collections;
using MVC.interfaces;
using MVC.entrance.gate;
using System.Collections.Generic;

public class RegisterMediator : ViewMediator
{

    public RegisterMediator(RegisterView view, uint id = GOTO_REGISTER_GAME)
        : base(id, view)
    {
    }
	public override IList<uint> listReferNotification()
	{
        return new List<uint>
        {
            Const.GOTO_REGISTER_GAME
        };
	}
	public override void handleNotification(INotification notification)
	{
        // If the view component is not a RegisterView, the cast yields null and the notification
        // is ignored.
        RegisterView v = _viewComponent as RegisterView;
        if (v != null)
        {
            switch (notification.notifyId)
            {
                case Const.GOTO_REGISTER_GAME:
                    // The field values are read at the moment the notification is handled, not
                    // taken from its body.
                    ManagerSingleton<LoginManager>.Instance.OnRegister(v.txtUsername.text, v.txtPassword.text, v.txtRePassword.text, v.txtEmail.text);
                    break;
                default:
                    break;
            }
        }
    }
}
