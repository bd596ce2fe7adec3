/*
 * Settings popup whose vibrate, sound and music toggles pass their new state to AudioManager; its
 * exit button asks for confirmation before logging out. Start attaches the listeners before
 * ViewDataSave restores the toggles from PlayerPrefs. Because setting isOn raises onValueChanged
 * when the value changes, a restored value that differs from the toggle's current state is also
 * sent to AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingView : PopupBase
{
    public Toggle toggleVibrate, toggleAudio, toggleMusic;
    public Button btnExitGame;

    public override void Start()
    {
        base.Start();
        toggleVibrate.onValueChanged.AddListener(OnChangeVibrate);
        toggleAudio.onValueChanged.AddListener(OnChangeAudio);
        toggleMusic.onValueChanged.AddListener(OnChangeMusic);
        ViewDataSave();
        btnExitGame.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowConfirm(eDialogSureType.eLogout, "Bạn có chắc chắn muốn thoát?");
        });
    }

    private void ViewDataSave()
    {
        // A stored value above 0 means on; a missing key leaves the toggle unchanged.
        if(PlayerPrefs.HasKey("sound"))
        {
            toggleAudio.isOn = PlayerPrefs.GetFloat("sound",1)>0;
        }
        if (PlayerPrefs.HasKey("music"))
        {
            toggleMusic.isOn = PlayerPrefs.GetFloat("music", 1) > 0;
        }
        if (PlayerPrefs.HasKey("vibrate"))
        {
            toggleVibrate.isOn = PlayerPrefs.GetFloat("vibrate", 1) > 0;
        }
    }

    private void OnChangeMusic(bool isOn)
    {
        Singleton<AudioManager>.Instance.OnOffMusic(isOn);
    }

    private void OnChangeAudio(bool isOn)
    {
        Singleton<AudioManager>.Instance.OnOffSound(isOn);
    }

    private void OnChangeVibrate(bool isOn)
    {
        Singleton<AudioManager>.Instance.OnOffVibrate(isOn);
    }

    public override string uiName
    {
        get
        {
            return "ui_setting";
        }
    }

    /// <summary>
    /// phần xử lý confirm dialog
    /// </summary>
    void OnConfirmDialog(eDialogSureType eType)
    {
        // Only the eLogout type sends an Sfs2X LogoutRequest through NetworkEngine; other dialog
        // types are ignored.
        if (eType == eDialogSureType.eLogout)
        {
            NetworkEngine.SendMessage(new Sfs2X.Requests.LogoutRequest());
        }
    }
}
