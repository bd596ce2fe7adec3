// The start's registry for the card tables (Tiến Lên, Sâm, Poker, Liêng, Xì Tố): their scenes, the card prefab,
// the seats, the chat and result windows.
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    static partial void RegisterTLMN()
    {
        Engine.Scenes[ESceneName.GameplayTLMN.ToString()] = () => { TopMenu(); Engine.Build<GamePlayTLMNView>("GamePlayTLMNView", v => CardTable(v, 4)); };
        Engine.Scenes[ESceneName.GameplaySam.ToString()] = () => { TopMenu(); Engine.Build<GamePlaySamView>("GamePlaySamView", v => CardTable(v, 4)); };
        Engine.Resources["UI/Chat/ui_chat"] = () => Engine.Prefab<ChatView>("ui_chat", c => c.banker.gameObject.SetActive(false));
        Engine.Resources[Constant.UI_RESULT_TLMN] = () => Engine.Prefab<FinishGPTLMNView>(Constant.UI_RESULT_TLMN, v => v.itemPlayer = Engine.Prefab<ResultItem>("ResultItem"));
        Engine.Resources[UI_NAME.ui_invite] = () => Engine.Prefab(UI_NAME.ui_invite);
    }

    /// <summary>The gameplay scenes' top bar (quit, settings, register-to-leave).</summary>
    static void TopMenu()
    {
        Engine.Build<TopMenuGPView>("TopMenuGPView", t =>
        {
            new GameObject("level").AddComponent<Image>().transform.SetParent(t.imgBattery.transform);
            t.sprs_wifi = new Sprite[6];
        });
    }

    /// <summary>A card table's seats (seat 0 is you), its card prefab and the start-timer's title.</summary>
    static void CardTable(GamePlayTLMNView v, int seats)
    {
        v.playerView = new PlayerViewTLMN[seats];
        for (int i = 0; i < seats; i++)
        {
            v.playerView[i] = Engine.Build<PlayerViewTLMN>("Seat" + i, s =>
            {
                s.iconResult = new[] { Labelled("Lose", s), Labelled("Win", s), Labelled("WhiteWin", s) };
                foreach (Component art in new Component[] { s.iconResult[0], s.iconResult[1], s.iconResult[2], s.objOneCard.transform, s.objBaoSam.transform, s.objChanSam.transform, s.objDenLang.transform, s.objDenTrang.transform })
                {
                    Shown(art.gameObject, false);
                }
            });
            v.playerView[i].transform.SetParent(v.transform);
        }
        v.cardPrefab = Engine.Prefab<CardTexture>("Card", c => { c.gameObject.AddComponent<Image>(); c.gameObject.AddComponent<Button>(); });
        Labelled("lblTitle", v.timeStart.transform);
        v.txtTimeStart.transform.SetParent(v.timeStart.transform);
        v.portcard.name = "PortCard";
    }

    /// <summary>Hidden or shown art: an image with a sprite named after the object.</summary>
    static void Shown(GameObject art, bool shown)
    {
        Image image = art.GetComponent<Image>() ?? art.AddComponent<Image>();
        image.sprite = image.sprite ?? Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        image.sprite.name = art.name;
        art.SetActive(shown);
    }

    /// <summary>An image under parent with a "Text" child (the icon's caption).</summary>
    static Image Labelled(string name, Component parent)
    {
        Image image = new GameObject(name).AddComponent<Image>();
        image.sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        image.sprite.name = name;
        image.transform.SetParent(parent.transform);
        new GameObject("Text").AddComponent<Text>().transform.SetParent(image.transform);
        return image;
    }
}
