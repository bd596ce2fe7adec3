/*
 * Registration form view: while enabled it registers a RegisterMediator with Gate and removes it
 * again on disable, and its button sends GOTO_REGISTER_GAME so the mediator can act on the entered
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;

public class RegisterView : MonoBehaviour
{
    public Button btnRegister;
    public InputField txtUsername, txtPassword, txtRePassword, txtEmail;
    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
    }
    void OnEnable()
    {
        Gate.instance.registerMediator(new RegisterMediator(this));
    }
    void OnDisable()
    {
        Gate.instance.removeMediator(Const.GOTO_REGISTER_GAME);
    }
    // Use this for initialization
    void Start()
    {
        btnRegister.onClick.AddListener(() => { OnRegister(); });
    }
    void OnRegister()
    {
        Gate.instance.sendNotification(Const.GOTO_REGISTER_GAME);
    }
}
