/*
 * Clickable avatar thumbnail. SetData fills its RawImage and date, and shows the selection marker
 * when that date matches ProfileManager's chosen avatar. Clicking an unselected avatar stores it
 * and its texture as the pending choice, then opens a confirmation dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Facebook.Unity;

public class AvatarItem : MonoBehaviour
{
    public RawImage img;
    public GameObject imgSelect;
    public DateTime dateCreated;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!imgSelect.activeSelf)
            {
                ManagerSingleton<ProfileManager>.Instance.chosen_avatar = this;
                ManagerSingleton<ProfileManager>.Instance.ImgAvatarChose = img.texture;
                UIManager.Instance.ShowConfirm(eDialogSureType.eThayAvatar, "Bạn muốn đổi avatar này?");
            }
        });
    }

    public void SetData(Texture2D texture, DateTime date)
    {
        img = GetComponent<RawImage>();
        img.texture = texture;
        dateCreated = date;
        // Dates are compared by their default string form, so times that differ only below that
        // format's precision count as the same avatar.
        if (ManagerSingleton<ProfileManager>.Instance.chosen_avatar != null && ManagerSingleton<ProfileManager>.Instance.chosen_avatar.dateCreated.ToString().Equals(date.ToString()))
        {
            imgSelect.SetActive(true);
        }
    }
}
