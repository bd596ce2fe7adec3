/*
 * Drives a floating, draggable mini-game button and the game-selection panel it opens. Awake keeps
 * the parent across scene loads and registers a MainMiniGameMediator under id 32, which OnDestroy
 * removes again. A tap toggles the panel with iTween move, spin and scale tweens, and the first
 * open fills the panel's slots from GameManager's mini-game list. Dragging moves the button, and
 * releasing it snaps the button to the nearer side edge. The Tai Xiu countdown and the free-spin
 * state are written both on the button and on the matching panel slot, and the button fades to
 * half opacity after 5 seconds without a tap.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MiniGameView : MonoBehaviour
{
    public GameObject gobjBangChonGame;
    public GameObject parent;

    /// <summary>
    /// True between ShowPosition and ShowEndPosition; while it is set, ShowMiniGame neither opens
    /// nor closes the panel.
    /// </summary>
    private bool isDrag;

    private bool isLoaded;

    public Text txtFree;

    public Text txtTime;

    public Image imgFree;

    public Image imgTime;

    public MiniGameItem[] items;


    /// <summary>
    /// SetData caches these slots, and both stay null until the panel first opens, so timer and
    /// free-spin updates sent before then reach only the button.
    /// </summary>
    private MiniGameItem taixiuItem;

    private MiniGameItem vongquayItem;

    // Use this for initialization
    void Start()
    {


    }
    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        DontDestroyOnLoad(parent);
        // The id 32 given here must match the one removed in OnDestroy.
        Gate.instance.registerMediator(new MainMiniGameMediator(this, 32));
    }
    void OnDestroy()
    {
        Gate.instance.removeMediator(32);
    }
    void HandShowGame()
    {
        Utility.ShowErrorLog("fsfsdfsd ");
    }

    float count = 0;
    void Update()
    {
        // count holds the seconds since the last open or close. Once it reaches 5 the fade
        // applies, and ShowMiniGame or HideMiniGame reset both count and alpha to 1.
        count += Time.deltaTime;
        if (count >= 5)
        {
            // Only an alpha of exactly 1, as set on open and close, triggers the fade, so the fade
            // is not redone every frame.
            if (txtFree.color.a == 1)
            {
                gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r, gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, 0.5f);
                txtFree.color = new Color(txtFree.color.r, txtFree.color.g, txtFree.color.b, 0.5f);
                txtTime.color = new Color(txtTime.color.r, txtTime.color.g, txtTime.color.b, 0.5f);
                imgFree.color = new Color(imgFree.color.r, imgFree.color.g, imgFree.color.b, 0.5f);
                imgTime.color = new Color(imgTime.color.r, imgTime.color.g, imgTime.color.b, 0.5f);
            }
        }

    }

    public void ShowTimeTaiXiu(string time)
    {
        if (!imgTime.IsActive())
        {
            imgTime.gameObject.SetActive(true);
        }
        // time fills the part after a fixed "00:" prefix, so "45" shows as "00:45".
        txtTime.text = "00:" + time;
        if (taixiuItem != null)
        {
            if (!taixiuItem.imgTime.IsActive())
            {
                taixiuItem.imgTime.gameObject.SetActive(true);
            }
            taixiuItem.txtTime.text = "00:" + time;
        }
    }

    public void ShowFreeVongQuay(bool hasFree)
    {
        imgFree.gameObject.SetActive(hasFree);
        txtFree.text = "FREE";
        if (vongquayItem != null)
        {
            vongquayItem.imgFree.gameObject.SetActive(hasFree);
            vongquayItem.txtFree.text = "FREE";
        }
    }

    public void ShowTimeFreeVongQuay(string time)
    {
        if (!imgFree.IsActive())
        {
            imgFree.gameObject.SetActive(true);
        }
        txtFree.text = time;
        if (vongquayItem != null)
        {
            vongquayItem.imgFree.gameObject.SetActive(true);
            vongquayItem.txtFree.text = time;
        }

    }

    public void SetData()
    {
        for (int i = 0; i < Singleton<GameManager>.Instance.lstMiniGame.Count; i++)
        {
            // Stops when the panel has fewer slots than games: 6 games and 4 slots fill only the
            // first four.
            if (items.Length <= i)
            {
                break;
            }

            items[i].SetData(Singleton<GameManager>.Instance.lstMiniGame[i]);
            items[i].view = this;
            // Remembers the Tai Xiu and Vong Quay slots so the timer methods can mirror their
            // text; if several slots share one game id, the last one wins.
            if (items[i].roomInfo.gameId ==(int) EGame.TaiXiu)
            {
                taixiuItem = items[i];
            }
            else if(items[i].roomInfo.gameId ==(int) EGame.VongQuay)
            {
                vongquayItem = items[i];
            }
        }
    }

    public void ShowMiniGame()
    {
        count = 0;
        gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r, gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, 1f);
        txtFree.color = new Color(txtFree.color.r, txtFree.color.g, txtFree.color.b, 1f);
        txtTime.color = new Color(txtTime.color.r, txtTime.color.g, txtTime.color.b, 1f);
        imgFree.color = new Color(imgFree.color.r, imgFree.color.g, imgFree.color.b, 1f);
        imgTime.color = new Color(imgTime.color.r, imgTime.color.g, imgTime.color.b, 1f);
        if (!isDrag)
        {
            // A panel scale x above 0 counts as open, so the panel must start at scale 0 for the
            // first tap to open it.
            if (gobjBangChonGame.transform.localScale.x > 0)
            {
                HideMiniGame();
            }
            else
            {
                gobjBangChonGame.transform.localPosition = gameObject.transform.localPosition;
                // The panel flies from the button to the screen centre in pixels, where
                // Screen.width / 2 and Screen.height / 2 are integer divisions. Over one second it
                // turns 1440 degrees on z, four full turns, and grows to full size, while the
                // button shrinks and spins at the same time.
                iTween.MoveTo(gobjBangChonGame, new Vector3(Screen.width / 2, Screen.height / 2, 0), 1);
                iTween.RotateTo(gobjBangChonGame, iTween.Hash("z", 1440, "time", 1, "islocal", true));
                iTween.ScaleTo(gobjBangChonGame, new Vector3(1, 1, 1), 1);
                if (!isLoaded)
                {
                    SetData();
                    isLoaded = true;
                }
                iTween.ScaleTo(gameObject, new Vector3(0, 0, 0), 1);
                iTween.RotateTo(gameObject, iTween.Hash("z", 1440, "time", 1, "islocal", true));
            }
        }
    }

    public void HideMiniGame()
    {
        count = 0;
        gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r, gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, 1f);
        txtFree.color = new Color(txtFree.color.r, txtFree.color.g, txtFree.color.b, 1f);
        txtTime.color = new Color(txtTime.color.r, txtTime.color.g, txtTime.color.b, 1f);
        imgFree.color = new Color(imgFree.color.r, imgFree.color.g, imgFree.color.b, 1f);
        imgTime.color = new Color(imgTime.color.r, imgTime.color.g, imgTime.color.b, 1f);
        // Closing reverses the opening: the panel returns to the button's local position, spins
        // back and shrinks to 0 in half a second, and the button regrows over one second.
        iTween.MoveTo(gobjBangChonGame, iTween.Hash("position", gameObject.transform.localPosition, "time", 0.5f, "islocal", true));
        iTween.RotateTo(gobjBangChonGame, iTween.Hash("z", -1440, "time", 0.5f, "islocal", true));
        iTween.ScaleTo(gobjBangChonGame, new Vector3(0, 0, 0), 0.5f);
        iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 1);
        iTween.RotateTo(gameObject, iTween.Hash("z", -1440, "time", 1, "islocal", true));
    }



    public void ShowPosition()
    {
        transform.position = Input.mousePosition;
        isDrag = true;
    }

    public void ShowEndPosition()
    {
        isDrag = false;
        // Snaps horizontally to the side holding the button's centre, inset by half the rect
        // width. Vertically it moves only when the button would stick out: on a 1920 by 1080
        // screen, a 100 by 100 button released at (1500, 1060) ends at x 1870 and y 1030.
        if (transform.position.x > Screen.width / 2)
        {
            if (transform.position.y > Screen.height - gameObject.transform.rectTransform().rect.height / 2)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", Screen.width - gameObject.transform.rectTransform().rect.width / 2, "y", Screen.height - gameObject.transform.rectTransform().rect.height / 2, "time", 0.5f));
            }
            else if (transform.position.y < gameObject.transform.rectTransform().rect.height / 2)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", Screen.width - gameObject.transform.rectTransform().rect.width / 2, "y", gameObject.transform.rectTransform().rect.height / 2, "time", 0.5f));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", Screen.width - gameObject.transform.rectTransform().rect.width / 2, "time", 0.5f));
            }
        }
        else
        {
            if (transform.position.y > Screen.height - gameObject.transform.rectTransform().rect.height / 2)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.rectTransform().rect.width / 2, "y", Screen.height - gameObject.transform.rectTransform().rect.height / 2, "time", 0.5f));
            }
            else if (transform.position.y < gameObject.transform.rectTransform().rect.height / 2)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.rectTransform().rect.width / 2, "y", gameObject.transform.rectTransform().rect.height / 2, "time", 0.5f));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.rectTransform().rect.width / 2, "time", 0.5f));
            }
        }
    }
}
