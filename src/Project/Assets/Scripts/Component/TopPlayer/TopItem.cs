/*
 * Fills one ranking row with the name, the value and an avatar that downloads asynchronously, and
 * hides the background on even indexes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopItem : MonoBehaviour {

    public Text lblUserName;
    public Text lblValue;

    public RawImage imgAvatar;
    public Image background;

    public GameObject online;
    public GameObject offline;

    public GameObject isWP;
    public GameObject isElse;

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
    }

    public void SetData(string userName, string _value, string _avatar, int index) {
        isWP.gameObject.SetActive(false);
        isElse.gameObject.SetActive(true);
        imgAvatar.transform.parent.GetComponent<Mask>().enabled = true;
        lblUserName.text = userName;
        lblValue.text = _value;
        // An empty avatar string skips the download, so the image keeps whatever texture it
        // already had.
        if (_avatar != "")
        {

            ServerWeb.GetImageFromUrl(_avatar, null, delegate (Texture texture)
            {
                // The download callback can arrive after the row is destroyed, so the image is
                // checked first.
                if (imgAvatar != null)
                    imgAvatar.texture = texture;
            });
        }
        if (background != null)
        {
            // Odd indexes never re-enable the background here.
            if (index % 2 == 0)
            {
                background.gameObject.SetActive(false);
            }
        }

    }
}
