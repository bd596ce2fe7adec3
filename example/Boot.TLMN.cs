// The start's registry for the card tables (Tiến Lên, Sâm, Poker, Liêng, Xì Tố): their scenes, the card prefab,
// the seats, the chat and result windows.
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    /// <summary>
    /// Each entry stores a factory lambda under a scene name or resource path, so nothing is built
    /// until the entry is invoked. Each scene entry calls TopMenu before building its table view.
    /// </summary>
    static partial void RegisterTLMN()
    {
        // Tiến Lên gets four seats. Sâm reuses the same four-seat table and then hides its Báo Sâm
        // button.
        Engine.Scenes[ESceneName.GameplayTLMN.ToString()] = () => { TopMenu(); Engine.Build<GamePlayTLMNView>("GamePlayTLMNView", v => CardTable(v, 4)); };
        Engine.Scenes[ESceneName.GameplaySam.ToString()] = () => { TopMenu(); Engine.Build<GamePlaySamView>("GamePlaySamView", v => { CardTable(v, 4); v.btnBaoSam.gameObject.SetActive(false); }); };
        // The chat prefab's banker object is hidden when it is built.
        Engine.Resources["UI/Chat/ui_chat"] = () => Engine.Prefab<ChatView>("ui_chat", c => c.banker.gameObject.SetActive(false));
        // The result window gets a ResultItem prefab as its row template, itemPlayer.
        Engine.Resources[Constant.UI_RESULT_TLMN] = () => Engine.Prefab<FinishGPTLMNView>(Constant.UI_RESULT_TLMN, v => v.itemPlayer = Engine.Prefab<ResultItem>("ResultItem"));
        // The seats and cards arguments give the table size and each hand's size: Poker has nine
        // seats of two cards, Liêng seven of three, and Xì Tố five of seven.
        Engine.Scenes[ESceneName.GameplayPoker.ToString()] = () => { TopMenu(); Engine.Build<GamePlayPokerView>("GamePlayPokerView", v => PokerTable(v, 9, 2)); };
        Engine.Scenes[ESceneName.GameplayLieng.ToString()] = () =>
        {
            TopMenu();
            Engine.Build<GamePlayLiengView>("GamePlayLiengView", v =>
            {
                PokerTable(v, 7, 3);
                // A Text child is added under the chip icon.
                new GameObject("Text").AddComponent<Text>().transform.SetParent(v.iconChip.transform);
                foreach (PlayerViewTLMN s in v.playerView)
                {
                    // Each seat's result label moves under the transform that Child returns for
                    // "result". That transform is then hidden, so the label starts hidden with it.
                    s.lblResult.transform.SetParent(Child(s.transform, "result"));
                    s.lblResult.transform.parent.gameObject.SetActive(false);
                }
            });
        };
        // The half, quarter and double bet buttons start hidden on this table.
        Engine.Scenes[ESceneName.GameplayXiTo.ToString()] = () => { TopMenu(); Engine.Build<GamePlayXitoView>("GamePlayXitoView", v => { PokerTable(v, 5, 7); System.Array.ForEach(new[] { v.btnBet1_2, v.btnBet1_4, v.btnBetX2 }, b => b.gameObject.SetActive(false)); }); };
        // The buy-in slider's maximum is 10.
        Engine.Resources["ui_BuyMoneyJoinTable"] = () => Engine.Prefab<BuyMoneyJoindView>("ui_BuyMoneyJoinTable", b => b.sliderBuyMoney.maxValue = 10);
    }

    /// <summary>The gameplay scenes' top bar (quit, settings, register-to-leave).</summary>
    static void TopMenu()
    {
        Engine.Build<TopMenuGPView>("TopMenuGPView", t =>
        {
            // A "level" image is added under the battery image. sprs_wifi gets six slots, all
            // null.
            new GameObject("level").AddComponent<Image>().transform.SetParent(t.imgBattery.transform);
            t.sprs_wifi = new Sprite[6];
        });
    }

    /// <summary>A card table's seats (seat 0 is you) with their marks, its card prefab and the start timer (hidden, with its title) and button.</summary>
    static void CardTable(GamePlayTLMNView v, int seats)
    {
        // The array is sized to seats before it is filled. Seat i is named "Seat" + i, so four
        // seats give Seat0 to Seat3.
        v.playerView = new PlayerViewTLMN[seats];
        for (int i = 0; i < seats; i++)
        {
            v.playerView[i] = Engine.Build<PlayerViewTLMN>("Seat" + i, s =>
            {
                // The icon order fixes the index: 0 is Lose, 1 is Win and 2 is WhiteWin. Each icon
                // has its own Text caption.
                s.iconResult = new[] { Labelled("Lose", s), Labelled("Win", s), Labelled("WhiteWin", s) };
                // Twelve pieces, the three icons plus nine marks, each get an Image with a named
                // sprite and start hidden.
                foreach (Component art in new Component[] { s.iconResult[0], s.iconResult[1], s.iconResult[2], s.objOneCard.transform, s.objBaoSam.transform, s.objChanSam.transform, s.objDenLang.transform, s.objDenTrang.transform, s.master.transform, s.imgDealer.transform, s.imgResult.transform, s.imgTextResult.transform })
                {
                    Shown(art.gameObject, false);
                }
            });
            v.playerView[i].transform.SetParent(v.transform);
        }
        v.cardPrefab = CardPrefab("Card");
        // The timer gets a captioned "lblTitle" image, and the countdown text moves under the
        // timer. Hiding timeStart below therefore hides both.
        Labelled("lblTitle", v.timeStart.transform);
        v.txtTimeStart.transform.SetParent(v.timeStart.transform);
        v.portcard.name = "PortCard";
        v.btnStart.gameObject.SetActive(false);
        v.timeStart.SetActive(false);
    }

    /// <summary>A Poker-style table: seats with their face-down cards (hidden) and labels in their images, bet buttons with captions, the raise slider, pots,
    /// the community cards' row, the finish layer and the hand-rank help (ten buttons, five sample cards).</summary>
    static void PokerTable(GamePlayPokerView v, int seats, int cards)
    {
        // CardTable runs first, so playerView and cardPrefab exist before the loops below use
        // them.
        CardTable(v, seats);
        foreach (PlayerViewTLMN s in v.playerView)
        {
            s.isElse.AddComponent<Image>();
            // Each seat's hand is replaced by `cards` new card faces under its PotFinish, all
            // hidden.
            s.playerCard = new CardTexture[cards];
            for (int k = 0; k < cards; k++)
            {
                s.playerCard[k] = Card("card" + k, s.PotFinish.transform);
                s.playerCard[k].gameObject.SetActive(false);
            }
            Under(s.imgResult.gameObject, s.txtStatePoker);
            Under(s.imgTextResult.gameObject, s.txtTextResult);
        }
        foreach (Button b in new[] { v.btnRaise, v.btnAllin, v.btnCall, v.btnCheck, v.btnFold })
        {
            Text caption = new GameObject("Text").AddComponent<Text>();
            caption.transform.SetParent(b.transform);
            // Only the raise button's caption reads "Tố". The other four captions are empty.
            caption.text = b == v.btnRaise ? "Tố" : "";
        }
        new GameObject("slider").AddComponent<Slider>().transform.SetParent(v.txtSliderRaise.transform);
        v.contentCardResult.gameObject.AddComponent<GridLayoutGroup>();
        new GameObject("bg_transparent").transform.SetParent(v.objFinish.transform);
        // Four hidden pots, pot0 to pot3, are appended to lstPotMoney. The list is added to, not
        // replaced, so each call grows it by four.
        for (int k = 0; k < 4; k++)
        {
            PotsPokerView pot = Engine.Build<PotsPokerView>("pot" + k);
            new GameObject("Text").AddComponent<Text>().transform.SetParent(pot.transform);
            pot.transform.SetParent(v.transform);
            pot.gameObject.SetActive(false);
            v.lstPotMoney.Add(pot);
        }
        v.lblResult = new Text[10];
        for (int k = 0; k < 10; k++)
        {
            // The lambda reads the shared loop variable k, so index takes whatever value k has
            // when Build runs the lambda.
            HelpPokerView help = Engine.Build<HelpPokerView>("help" + k, h => { h.index = k; h.gameObject.AddComponent<Button>(); });
            help.transform.SetParent(v.transform);
            v.lblResult[k] = new GameObject("lblResult").AddComponent<Text>();
            v.lblResult[k].transform.SetParent(help.transform);
        }
        for (int k = 0; k < 5; k++)
        {
            // Five sample cards are appended to lstCardHelp under the table view.
            v.lstCardHelp.Add(Card("help_card" + k, v.transform));
        }
        // This needs cardPrefab to carry a CardTexture; otherwise GetComponent returns null and
        // the access throws.
        v.cardPrefab.GetComponent<CardTexture>().backgroundCard.AddComponent<Image>();
    }

    /// <summary>A card face (CardTexture with its image, the card sprites and background) under parent.</summary>
    static CardTexture Card(string name, Transform parent)
    {
        CardTexture card = new GameObject(name).AddComponent<CardTexture>();
        card.gameObject.AddComponent<Image>();
        card.cardSprites = CardSprites();
        card.backSprite = MakeSprite("back");
        // backgroundCard is the card's own object, so the Image added above serves as its
        // background.
        card.backgroundCard = card.gameObject;
        card.transform.SetParent(parent);
        return card;
    }

    /// <summary>Hidden or shown art: an image with a sprite named after the object.</summary>
    static void Shown(GameObject art, bool shown)
    {
        // An existing Image and sprite are kept. A 2x2 sprite is created only when the sprite is
        // missing. The sprite is then renamed after the object, for example "Lose".
        Image image = art.GetComponent<Image>() ?? art.AddComponent<Image>();
        image.sprite = image.sprite ?? Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        image.sprite.name = art.name;
        art.SetActive(shown);
    }

    /// <summary>An image under parent with a "Text" child (the icon's caption).</summary>
    static Image Labelled(string name, Component parent)
    {
        // Unlike Shown, this always makes a fresh sprite. Because parent is typed as a Component,
        // it accepts both a seat and a Transform.
        Image image = new GameObject(name).AddComponent<Image>();
        image.sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        image.sprite.name = name;
        image.transform.SetParent(parent.transform);
        new GameObject("Text").AddComponent<Text>().transform.SetParent(image.transform);
        return image;
    }
}
