/*
 * Splash screen: Awake applies device settings, ensures a single AudioManager, initialises
 * GameManager, registers its mediator and spins the ring, while Update grows the loading bar until
 * SetFullSize loads the Login scene. Regaining focus re-initialises and runs a simulator check
 * whose result either stops at a message or asks for the server list.
 */
using MVC.entrance.gate;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SplashView : MonoBehaviour
{

    public Image loadingImage;
    public Image vongSang;

    private int step = 0;
    public GameObject[] objLoading;


    void Awake()
    {
        QuanlitySetting();

        QualitySettingOnWeb();

        SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();

        // Creates the AudioManager only when no object of that name exists, and names it so this
        // same check finds it next time.
        if (!GameObject.Find("AudioManager"))
        {
            var audioMgObj = Instantiate(Resources.Load("Prefabs/AudioManager", typeof(GameObject))) as GameObject;
            audioMgObj.name = "AudioManager";

        }

        Singleton<GameManager>.Instance.Init();

        Gate.instance.registerMediator(new SplashMediator(this));

        iTween.RotateBy(vongSang.gameObject, iTween.Hash("z", -5, "speed", 20f, "looptype", "loop"));
    }

    private void OnStart()
    {
    }

    /// <summary>
    /// Removes the mediator registered under id 30.
    /// </summary>
    private void OnDestroy()
    {
        Gate.instance.removeMediator(30);
    }

    void Start()
    {
    }

    private IEnumerator LoadingObjec()
    {
        for (int i = 0; i < objLoading.Length; i++)
        {
            objLoading[i].SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }

        yield break;
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            StartCoroutine(DelayCallGetlistServer());
        }
    }

    IEnumerator DelayCallGetlistServer()
    {
        yield return new WaitForSeconds(2f);
        loadingImage.fillAmount = 0f;
        Singleton<GameManager>.Instance.Init();

        ManagerSingleton<EventDispatcher>.Instance.CheckSimulator += OnSimulatorCheckResult;
    }

    /// <summary>
    /// Unsubscribes first so each subscription is handled once; true means an unsupported device
    /// and stops at a message, false moves on to fetching the server list.
    /// </summary>
    void OnSimulatorCheckResult(bool result)
    {
        ManagerSingleton<EventDispatcher>.Instance.CheckSimulator -= OnSimulatorCheckResult;

        if (result)
        {
            UIManager.Instance.ShowMessage("Thiết bị của bạn không được hỗ trợ!");
        }
        else
        {
            Gate.instance.sendNotification(NotifyConst.NOTIFY_SPLASH_GET_SERVER_LIST);
        }

    }

    public void SetFullSize()
    {
        StartCoroutine(LoadLogin());
    }


    /// <summary>
    /// Waits half a second, fills the bar, then pauses briefly before the Login scene loads.
    /// </summary>
    private IEnumerator LoadLogin()
    {
        yield return new WaitForSeconds(0.5f);
        loadingImage.fillAmount = 1;
        yield return new WaitForSeconds(0.2f);
        Singleton<GameManager>.Instance.LoadLevel(ESceneName.Login);
    }
    /// <summary>
    /// Image.fillAmount is clamped to 0–1, so the bar fills in about a second and then holds until
    /// reset.
    /// </summary>
    void Update()
    {
        loadingImage.fillAmount += Time.deltaTime;
    }

    /// <summary>
    /// Single touch, 30 fps with vSync off so the target rate applies, no anti-aliasing, and the
    /// screen never sleeps; shadows change only at quality levels 0 and 5.
    /// </summary>
    private void QuanlitySetting()
    {
        Input.multiTouchEnabled = false;
        int qualityLevel = QualitySettings.GetQualityLevel();
        Utility.ShowDebugLog("qualityLevel " + qualityLevel);
        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 0;
        QualitySettings.antiAliasing = 0;
        if (qualityLevel == 0)
        {
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowDistance = 15f;
        }
        else if (qualityLevel == 5)
        {
            QualitySettings.shadowCascades = 2;
            QualitySettings.shadowDistance = 70f;
        }
        Screen.sleepTimeout = -1;
    }

    private void QualitySettingOnWeb()
    {

    }

    void DestroyMiniGame()
    {

    }
}
