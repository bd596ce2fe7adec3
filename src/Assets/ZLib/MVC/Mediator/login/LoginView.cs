/*
 * Drives the login screen: it switches between the login and register panels, fills the fields
 * from the login cache, and turns button presses into Gate notifications for the LoginMediator
 * registered in Awake. A device id file check can block a registration before it is sent. Escape
 * asks to quit, and the answer arrives through the EventDispatcher subscription made in Start and
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;
public class LoginView : MonoBehaviour
{
    public Button btnLogin, btnRegister, btnCancel, btnSendRegister, btnLoginFacebook, btnLoginGoogle, btnForgetPass;
    public InputField txtUserName, txtPassword, txtReName, txtReEmail, txtRePass, txtReComPass;
    public Text lblHotline;
    public GameObject panel_login, panel_register;
    float maxwidth, count, maxheigh;
    string myPath;

    /// <summary>
    /// Name of the file that CheckDeviceId reads and writes under myPath.
    /// </summary>
    private string fileName = "dvId";

    private int rate = -10;

    void Awake()
    {
        GameManager.Instance.lstEF = string.Empty;
        Utility.ChangeFrontInObject(gameObject);
        GameManager.Instance.hallRooms.Clear();
        // The scene's current room is set to the login manager, and the mediator is registered
        // before any button can send a notification.
        GameManager.Instance.currentRoom = ManagerSingleton<LoginManager>.Instance;
        Gate.instance.registerMediator(new LoginMediator(this));
        DestroyMiniGame();
        CheckShowLoginFIOS();
    }

    void CheckShowLoginFIOS()
    {
    }

    void OnDestroy()
    {
        Gate.instance.removeMediator(0u);
        // This unsubscribes the handler that Start added. Without it the dispatcher would keep
        // calling a destroyed view.
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnConfirmMessage;
    }

    void DestroyMiniGame()
    {
        // Closes the listed mini-game windows and removes the BtnChonGame object if it exists, so
        // none of them stay over the login screen.
        UIManager.Instance.closeWindow("ui_MiniGame_TaiXiu", true);
        UIManager.Instance.closeWindow("ui_MiniGame_MiniPoker", true);
        UIManager.Instance.closeWindow("ui_MiniGame_VongQuay", true);
        UIManager.Instance.closeWindow("ui_MiniGame_XoSo", true);

        GameObject mainObj = GameObject.Find("BtnChonGame");
        if (mainObj != null)
        {
            Destroy(mainObj);
        }
    }


    //After Awake
    void Start()
    {
        btnForgetPass.onClick.AddListener(() => { OnForgotPassword(); });
        btnLogin.onClick.AddListener(() => { OnLogin(); });
        btnRegister.onClick.AddListener(() => { OnRegister(); });
        btnCancel.onClick.AddListener(() => { OnCancel(); });
        btnSendRegister.onClick.AddListener(() => { OnSendRegister(); });
        btnLoginFacebook.onClick.AddListener(() => { OnLoginFacebook(); });
        // The Google button sends its notification inline. It sends the same value as
        // OnLoginGoogle.
        btnLoginGoogle.onClick.AddListener(() => 
        {
            Gate.instance.sendNotification(Const.GOTO_CHANEL_PLAY_GAME);
        });

        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnConfirmMessage;
        // The fields are filled from the same keys LoginManager caches, so the last saved
        // credentials show up again.
        txtUserName.text = PlayerPrefs.GetString(Fields.Cache.SAVE_USERNAME, string.Empty);
        txtPassword.text = PlayerPrefs.GetString(Fields.Cache.SAVE_PASSWORD, string.Empty);
        if(GameManager.Instance.contact != null)
        {
            lblHotline.text = "Hotline: "+ GameManager.Instance.contact.mobile;
        }
        // The screen always opens on the login panel.
        OnCancel();
    }

     /// <summary>
     /// Returns true when the directory is missing, when the file is created now with the current
     /// device id, or when the file's first line equals that id. A file holding "A" with a current
     /// id "B" returns false. Any exception shows a message and returns false.
     /// </summary>
     bool CheckDeviceId()
     {
         try
         {
             myPath = "/mnt/sdcard/";

             if (System.IO.Directory.Exists(myPath))
             {
                 if (System.IO.File.Exists(myPath + "/" + fileName))
                 {
                     if (ReadFile(myPath, fileName) == GameManager.Instance.deviceId)
                     {
                         return true;
                     }
                     else
                         return false;

                 }
                 else
                 {
                     CreateFile(myPath, fileName);  // tao file

                     WriteFile(myPath, fileName, GameManager.Instance.deviceId);


                     return true;
                 }
             }
             else
             {

                 return true;
             }

         }
         catch (System.Exception)
         {
             UIManager.Instance.ShowMessage("Có lỗi xảy ra vui lòng thử lại!");
             return false;
         }

     }

    #region FromIOS

     /// <summary>
     /// Trims the data path and adds Documents. For example "/x/App.app/Data" drops its last five
     /// characters to give "/x/App.app", is cut at the last '/' to give "/x", and becomes
     /// "/x/Documents".
     /// </summary>
     public static string GetAppDataPathIOS()
     {
         string appPath = Application.dataPath.Substring(0, (Application.dataPath.Length - 5));
         string pathApp = appPath.Substring(0, appPath.LastIndexOf('/'));

         pathApp = pathApp + "/Documents";

         return pathApp;

     }


     public static void CreateFile(string path, string fileName)
     {
         // The stream from Create is disposed at once, so the file handle is free before WriteFile
         // opens the file.
         if (!System.IO.File.Exists(path + "/" + fileName))
             System.IO.File.Create(path + "/" + fileName).Dispose();
     }

     /// <summary>
     /// Writes only when the file already exists, replacing its contents with one line; that is why
     /// CheckDeviceId calls CreateFile first.
     /// </summary>
     public static void WriteFile(string path, string fileName, string data)
     {
         if (System.IO.File.Exists(path + "/" + fileName))  // neu file ton tai
         {
             System.IO.StreamWriter sw = new System.IO.StreamWriter(path + "/" + fileName);

             sw.WriteLine(data);
             sw.Flush();
             sw.Close();
         }
     }

     /// <summary>
     /// Returns only the first line, or an empty string when the file is missing.
     /// </summary>
     public static string ReadFile(string path, string fileName)
     {
         string result = string.Empty;
         if (System.IO.File.Exists(path + "/" + fileName))  // neu file ton tai
         {
             System.IO.StreamReader sw = new System.IO.StreamReader(path + "/" + fileName);
             result = sw.ReadLine();
             sw.Close();
         }
         return result;
     }
     #endregion

    // Update is called once per frame
    void Update()
    {
        // Escape only opens the quit confirmation. The game quits when OnConfirmMessage receives
        // eQuit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIManager.Instance.ShowConfirm(eDialogSureType.eQuit, "Bạn có muốn thoát khỏi game?");
        }
    }

    void OnSendRegister()
    {
        // A failed device check stops the registration before the fields change or any
        // notification is sent.
        if(!CheckDeviceId())
        {
            UIManager.Instance.ShowMessage("Đăng ký không hợp lệ!");
            return;
        }
        // The username and email are lowercased in the fields themselves before the notification
        // is sent.
        txtReName.text = txtReName.text.ToLower();
        txtReEmail.text = txtReEmail.text.ToLower();
        Gate.instance.sendNotification(Const.GOTO_REGISTER_GAME);
    }

    void OnCancel()
    {
        panel_login.gameObject.SetActive(true);
        panel_register.gameObject.SetActive(false);
    }

    void OnRegister()
    {
        panel_login.gameObject.SetActive(false);
        panel_register.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the login panel and starts a login with whatever the fields hold.
    /// </summary>
    public void ShowFormLogin(string pass)
    {
        panel_login.gameObject.SetActive(true);
        panel_register.gameObject.SetActive(false);
        OnLogin();
    }


    /// <summary>
    /// Keeps the object's x position, sets y to 670 and resets z to 0.
    /// </summary>
    void MoveComplete(GameObject obj)
    {
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, 670, 0);

    }

    void OnForgotPassword()
    {
        UIManager.Instance.openWindow("ui_forget_pass");
    }

    void OnLogin()
    {
        // The username is lowercased in the field before the login notification is sent.
        txtUserName.text = txtUserName.text.ToLower();
        Gate.instance.sendNotification(Const.GOTO_HALL_GAME);
    }

    void OnLoginFacebook()
    {
        Gate.instance.sendNotification(Const.GOTO_FACEBOOK_GAME);
    }

    void OnLoginGoogle()
    {
        Gate.instance.sendNotification(Const.GOTO_CHANEL_PLAY_GAME);
    }

    void OnConfirmMessage(eDialogSureType type)
    {
        if (type == eDialogSureType.eQuit)
        {
            Application.Quit();
        }
    }
}
