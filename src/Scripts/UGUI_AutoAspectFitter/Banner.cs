/*
 * Rotates banner textures kept in GameManager's shared BannerModel and opens the matching url on
 * click. SetData downloads each image into the texture slot of its index, but only while the
 * shared texture list is empty. Update counts down and advances count, which indexes both the
 * shown texture and the url, modulo the texture count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BannerModel
{
    public string[] images { get; set; }
    public string[] urls { get; set; }

    public IList<Texture2D> textures = new List<Texture2D>();
}

public class Banner : MonoBehaviour
{
    public RawImage image;

    int count = 0;
    float time;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            clickBanner();
        });
    }

    void Update()
    {
        // Subtracts Time.timeScale once per frame, so the 75 below counts scaled frames, not
        // seconds. At timeScale 1 the image changes every 75 frames.
        time -= Time.timeScale;
        if (time <= 0)
        {
            // The first Update already finds time at 0, so with 3 textures the order shown is
            // index 1, 2, 0, 1 and so on.
            count++;
            time = 75.0f;
			if (Singleton<GameManager>.Instance.banner.textures.Count > 0) {
                image.texture = Singleton<GameManager>.Instance.banner.textures[count % Singleton<GameManager>.Instance.banner.textures.Count];
			}
        }
    }

    public void SetData()
    {
        for (int i = 0; i < Singleton<GameManager>.Instance.banner.images.Length; i++)
        {
			if (Singleton<GameManager>.Instance.banner.textures.Count == 0) {
				// Copies i so each download callback writes to its own slot.
				int index = i;
				ServerWeb.GetImageFromUrl (Singleton<GameManager>.Instance.banner.images [i], null, (texture) => {
                    if(!image.IsDestroyed())
                    {
					    while (Singleton<GameManager>.Instance.banner.textures.Count <= index) Singleton<GameManager>.Instance.banner.textures.Add(null);
					    Singleton<GameManager>.Instance.banner.textures[index] = (Texture2D)texture;
                        image.texture = texture;
                    }
				});
			}
        }
    }

    void clickBanner()
    {
		if (Singleton<GameManager>.Instance.banner.textures.Count > 0) {
            // Uses the same modulo as the displayed texture, so urls must have at least as many
            // entries as textures.
            Application.OpenURL(Singleton<GameManager>.Instance.banner.urls[count % Singleton<GameManager>.Instance.banner.textures.Count]);
		}
    }
}
