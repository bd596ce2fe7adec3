/*
 * Fills a reward entry with its formatted description and, when an image URL is given, an image
 * loaded asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhanThuongItem : MonoBehaviour {

    public RawImage image;
    public Text txtTenPT;

	void Start () {
	
	}

    void Update () {
	
	}

    public void SetData(AwardsVongQuay awardsVongQuay)
    {
        // The description goes through the money-text converter before display.
        txtTenPT.text = Utility.Convert.ChangeTextToCurrentMoney(awardsVongQuay.description);

        if(!string.IsNullOrEmpty(awardsVongQuay.image))
        {
            // The texture arrives later through the callback, so the item may already be destroyed
            // by then.
            ServerWeb.GetImageFromUrl(awardsVongQuay.image, null, (Texture texture) => {
                // Skipping destroyed images keeps a late download from touching a removed UI
                // element.
                if (!image.IsDestroyed() && image != null)
                {
                    image.texture = texture;
                    image.SetNativeSize();
                }
            });
        }
    }
}
