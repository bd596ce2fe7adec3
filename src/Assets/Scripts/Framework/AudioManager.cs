using System.Collections;
using UnityEngine;

/// <summary>
/// Âm thanh của game: nhạc nền, hiệu ứng và rung, cùng các thiết lập bật/tắt (lưu trong PlayerPrefs:
/// "sound", "music", "vibrate" = 1 bật, 0 tắt; màn hình cài đặt đọc lại các khóa này).
/// AudioManager chỉ giữ trạng thái đang phát (không phát ra tiếng).
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public enum SoundEfectCard
    {
        BUTTON_CLICK,
        BAI_CHIA,
        BAI_BAY,
        DANH_BAI,
        CHIP_BAY,
        COIN_DROP,
        TURN_START,
        READY,
        WIN,
        LOSE,
        THANG_TRANG,
        PLAYER_JOIN_ROOM,
        PLAYER_LEAVE_ROOM,
        PHOM_PICKCARD,
        PHOM_TAILUOT,
        XOC,
        VONGQUAY,
        BALL_RUN,
        NUOIGA_ROW
    }

    public const string KEY_SOUND = "sound";
    public const string KEY_MUSIC = "music";
    public const string KEY_VIBRATE = "vibrate";

    private const float VIBRATE_INTERVAL = 0.5f;

    public bool isSoundOn { get; private set; }
    public bool isMusicOn { get; private set; }
    public bool isVibrateOn { get; private set; }

    /// <summary>Nhạc nền đang được yêu cầu phát (chỉ nghe thấy khi isMusicOn).</summary>
    public bool isBGPlaying { get; private set; }

    /// <summary>Hiệu ứng đang phát (hoặc phát sau cùng) và cách phát của nó.</summary>
    public bool isSoundPlaying { get; private set; }
    public SoundEfectCard currentSound { get; private set; }
    public bool isLoop { get; private set; }
    public float pitch { get; private set; }

    /// <summary>Máy đang rung (PlayVibrate).</summary>
    public bool isVibrating { get; private set; }

    void Awake()
    {
        // A missing key counts as on, and any stored value above 0 counts as on.
        isSoundOn = PlayerPrefs.GetFloat(KEY_SOUND, 1) > 0;
        isMusicOn = PlayerPrefs.GetFloat(KEY_MUSIC, 1) > 0;
        isVibrateOn = PlayerPrefs.GetFloat(KEY_VIBRATE, 1) > 0;
        pitch = 1f;
    }

    #region Setting
    public void OnOffSound(bool isOn)
    {
        isSoundOn = isOn;
        // The setting is stored as a float to match the GetFloat read in Awake, and it is saved at
        // once.
        PlayerPrefs.SetFloat(KEY_SOUND, isOn ? 1 : 0);
        PlayerPrefs.Save();
        if (!isOn)
        {
            // Turning sound off also stops the current effect. Turning music off does not change
            // isBGPlaying.
            StopSound();
        }
    }

    public void OnOffMusic(bool isOn)
    {
        isMusicOn = isOn;
        PlayerPrefs.SetFloat(KEY_MUSIC, isOn ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void OnOffVibrate(bool isOn)
    {
        isVibrateOn = isOn;
        PlayerPrefs.SetFloat(KEY_VIBRATE, isOn ? 1 : 0);
        PlayerPrefs.Save();
    }
    #endregion

    #region Play
    /// <summary>Bật (true) hoặc dừng (false) nhạc nền.</summary>
    public void PlayBGSound(bool isPlay)
    {
        isBGPlaying = isPlay;
    }

    public void PlaySound(SoundEfectCard sound)
    {
        PlaySound(sound, false);
    }

    /// <summary>Phát một hiệu ứng, lặp lại nếu isLoop (dừng bằng StopSound).</summary>
    public void PlaySound(SoundEfectCard sound, bool loop)
    {
        // While sound is off the call is ignored, and currentSound and isLoop keep their old
        // values.
        if (!isSoundOn)
        {
            return;
        }
        currentSound = sound;
        isLoop = loop;
        isSoundPlaying = true;
    }

    /// <summary>Phát một hiệu ứng với tốc độ (pitch) cho trước; ResetConfig trả lại tốc độ thường.</summary>
    public void PlaySound(SoundEfectCard sound, float soundPitch)
    {
        // The pitch is set even when sound is off, and it stays until ResetConfig.
        pitch = soundPitch;
        PlaySound(sound, false);
    }

    /// <summary>Trả tốc độ phát về theo tốc độ game (Time.timeScale).</summary>
    public void ResetConfig(float timeScale)
    {
        pitch = timeScale;
    }

    /// <summary>Dừng hiệu ứng đang phát.</summary>
    public void StopSound()
    {
        isSoundPlaying = false;
        isLoop = false;
    }

    /// <summary>Dừng mọi âm thanh: hiệu ứng và nhạc nền.</summary>
    public void StopAllSound()
    {
        StopSound();
        isBGPlaying = false;
    }

    /// <summary>Rung máy trong time giây (nếu người chơi bật rung).</summary>
    public IEnumerator PlayVibrate(float time)
    {
        if (!isVibrateOn)
        {
            yield break;
        }
        isVibrating = true;
        // This uses scaled time and checks every 0.5 s, so the length rounds up. A time of 1.2
        // ends after 1.5 s, and a time of 0 or less still waits one 0.5 s step.
        float endTime = Time.time + time;
        while (Time.time < endTime)
        {
            yield return new WaitForSeconds(VIBRATE_INTERVAL);
        }
        isVibrating = false;
    }
    #endregion
}
