// The start's registry for the card tables Ba Cây, Phỏm and Mậu Binh: their scenes, windows and prefabs.
using System.Linq;
using Sfs2X;
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    /// <summary>
    /// Creates three server rooms and registers the scenes for the Ba Cây, Phỏm and Mậu Binh
    /// tables. Every seat, sign and card picture is built by code: Engine.Build, Art and
    /// Sprite.Create. It also registers the Ba Cây result window, plus the chat and invite windows
    /// through Shared so they are not registered twice.
    /// </summary>
    static partial void RegisterCardGames()
    {
        // the game server's tables (a join of one of them opens its scene)
        GameServer.CreateRoom(105, "Ba Cây 1", "5", true);
        GameServer.CreateRoom(119, "Phỏm 1", "19", true);
        GameServer.CreateRoom(116, "Mậu Binh 1", "16", true);

        Engine.Scenes[ESceneName.GameplayBaCay.ToString()] = () =>
        {
            TopMenu();
            Engine.Build<GamePlayBaCayView>("GamePlayBaCayView", v =>
            {
                // Ba Cây has nine seats, seat0 to seat8, each masked. The crown and the win effect
                // get art, and the win effect starts hidden.
                v.playerView = Enumerable.Range(0, 9).Select(i => Engine.Build<PlayerViewBaCay>("seat" + i, s =>
                {
                    s.gameObject.AddComponent<Mask>();
                    Art(s.master, "crown");
                    Art(s.eff_win, "win effect");
                    s.eff_win.SetActive(false);
                    // txtScore is wrapped in a new "score" object, and that wrapper is placed
                    // under the seat.
                    s.txtScore.transform.SetParent(new GameObject("score").transform);
                    s.txtScore.transform.parent.SetParent(s.transform);
                    // The bet text moves under the bet object (tiencuoc), so it shows and hides
                    // with it.
                    s.txtTienCuoc.transform.SetParent(s.tiencuoc.transform);
                    Under(s.btnInfo.gameObject, s.txtName, s.txtMoney);
                    // Each seat gets three face-down card slots, down0 to down2, placed under it.
                    s.down_cards = Enumerable.Range(0, 3).Select(j => new GameObject("down" + j)).ToArray();
                    Under(s.gameObject, s.down_cards.Select(d => d.transform).ToArray());
                })).ToArray();
                Under(v.gameObject, v.playerView);
                // A "time" Text is added under the countdown image.
                new GameObject("time").AddComponent<Text>().transform.SetParent(v.imgCountDown.transform);
                v.msgMessage.AddComponent<Text>();
                v.cardPrefab = CardPrefab("card");
                // The draw pile uses the same 52 sprites as the card prefab. It starts hidden,
                // along with the draw button.
                v.cardBoc.cardSprites = CardSprites();
                v.cardBoc.gameObject.AddComponent<Image>();
                v.cardBoc.gameObject.SetActive(false);
                v.btnBocBai.gameObject.SetActive(false);
            });
        };
        Engine.Scenes[ESceneName.GameplayPhom.ToString()] = () =>
        {
            TopMenu();
            Engine.Build<GamePlayPhomView>("GamePlayPhomView", v =>
            {
                // Seat 0 is built as CurPlayerViewPhom and seats 1 to 3 as PlayerViewPhom. All
                // four go into one array of the base type.
                v.playerViews = Enumerable.Range(0, 4).Select(i => i == 0 ? PhomSeat<CurPlayerViewPhom>(i) : PhomSeat<PlayerViewPhom>(i)).ToArray();
                Under(v.gameObject, v.playerViews);
                v.cardPrefab = Engine.Prefab<CardPhomTexture>("CardPhom", c =>
                {
                    c.gameObject.AddComponent<Image>();
                    c.gameObject.AddComponent<Button>();
                    c.cardSprites = CardSprites();
                    c.bigJQKTexture.AddComponent<Image>();
                });
                // The result panel gets a ResultPhomController, which is filled and given its row
                // prefab. The panel then starts hidden.
                ResultPhomController result = v.panelResult.AddComponent<ResultPhomController>();
                Engine.Fill(result);
                result.itemPlayer = Engine.Prefab<ItemResultPhomController>("ItemResultPhom");
                v.panelResult.SetActive(false);
                Under(v.timeStart, v.txtTimeStart, v.lbTitleStart);
                v.btnStart.gameObject.SetActive(false);
                v.timeStart.SetActive(false);
                // The stock pile is made clickable with a Button and shown with "stock" art.
                v.slotCard.AddComponent<Button>();
                Art(v.slotCard, "stock");
            });
        };
        Engine.Scenes[ESceneName.GameplayMauBinh.ToString()] = () =>
        {
            TopMenu();
            Engine.Build<GamePlayMauBinhView>("GamePlayMauBinhView", v =>
            {
                // Mậu Binh has four seats, each a PlayerViewTLMN with a mask and master art.
                v.playerView = Enumerable.Range(0, 4).Select(i => Engine.Build<PlayerViewTLMN>("seat" + i, s =>
                {
                    s.gameObject.AddComponent<Mask>();
                    Art(s.master, "master");
                    // The order fixes the indexes: "lose" is iconResult[0] and "win" is
                    // iconResult[1]. Each icon gets a "money" Text child and starts hidden.
                    s.iconResult = new[] { "lose", "win" }.Select(n =>
                    {
                        Image icon = new GameObject(n).AddComponent<Image>();
                        new GameObject("money").AddComponent<Text>().transform.SetParent(icon.transform);
                        icon.transform.SetParent(s.transform);
                        icon.gameObject.SetActive(false);
                        return icon;
                    }).ToArray();
                    // Both the gain and the loss markers get their own "money" Text child.
                    foreach (GameObject money in new[] { s.objAddMoney, s.objSubMoney })
                    {
                        new GameObject("money").AddComponent<Text>().transform.SetParent(money.transform);
                    }
                    Child(s.objMauThau.transform, "Image").gameObject.AddComponent<Image>();
                    // Each of the seven markers gets a sprite named after its own object and
                    // starts hidden. That includes the money markers, which already have a text
                    // child.
                    foreach (GameObject sign in new[] { s.objXepXong, s.objBinhLung, s.objMauThau, s.objSapHam, s.imgHoa.gameObject, s.objAddMoney, s.objSubMoney })
                    {
                        Art(sign, sign.name);
                        sign.SetActive(false);
                    }
                })).ToArray();
                Under(v.gameObject, v.playerView);
                v.cardPrefab = Engine.Prefab<CardMauBinhTexture>("CardMauBinh", c =>
                {
                    c.gameObject.AddComponent<Image>();
                    c.gameObject.AddComponent<Button>();
                    c.cardSprites = CardSprites();
                });
                // There is one name for each hand label, fifteen in all. The sprite at index k in
                // sprChi carries chi[k] as its name.
                string[] chi = { "Mậu thầu", "Đôi", "Thú", "Sám", "Sảnh", "Thùng", "Cù lũ", "Tứ quý", "Thùng phá sảnh", "Lục phé bôn", "Ba cái sảnh", "Ba cái thùng", "Sảnh rồng", "-", "Binh lủng" };
                v.sprChi = chi.Select(n =>
                {
                    // Each sprite is a 2×2 blank texture; only its name tells the sprites apart.
                    Sprite sp = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
                    sp.name = n;
                    return sp;
                }).ToArray();
                // The view gets three hand images, imgChi0 to imgChi2, one for each row of the
                // hand.
                v.imgChi = Enumerable.Range(0, 3).Select(i => new GameObject("imgChi" + i).AddComponent<Image>()).ToArray();
                Under(v.gameObject, v.imgChi);
                new GameObject("Image").AddComponent<Image>().transform.SetParent(v.imgMauThau.transform);
                new GameObject("lblTitle").AddComponent<Text>().transform.SetParent(v.timeStart.transform);
                Under(v.timeStart, v.txtTimeStart);
                Art(v.imgBinhLung.gameObject, "Binh lủng");
                // The overlay images, the sort-done button, the start button and the countdown all
                // start hidden. Only the panel reached through objPanelXepLai is also turned off
                // here.
                v.imgMauThau.gameObject.SetActive(false);
                v.imgBinhLung.gameObject.SetActive(false);
                v.btnXepXong.gameObject.SetActive(false);
                v.btnStart.gameObject.SetActive(false);
                v.timeStart.SetActive(false);
                // An empty "PortCard" object is added under the view.
                new GameObject("PortCard").transform.SetParent(v.transform);
                v.objPanelXepLai.SetActive(false);
            });
        };
        Engine.Resources["ui_result_bacay"] = () => Engine.Prefab<ResultGPBayCayView>("ui_result_bacay", v => v.rowPrefab = Engine.Prefab<RowItemBaCay>("RowItemBaCay"));
        // Shared registers only when the key is missing, so whichever registration runs first is
        // the one that stays.
        Shared("UI/Chat/ui_chat", () => Engine.Prefab<ChatView>("ui_chat"));
        Shared("ui_invite", () => Engine.Prefab("ui_invite"));
    }

    /// <summary>A Phỏm seat (the first is yours): its avatar under a mask, its rows of cards.</summary>
    static PlayerViewPhom PhomSeat<T>(int i) where T : PlayerViewPhom
    {
        // Odd seats, 1 and 3, are vertical; seats 0 and 2 are horizontal.
        return Engine.Build<T>("seat" + i, s =>
        {
            s.gameObject.AddComponent<Mask>();
            Art(s.master, "master");
            Engine.MakeAsset(s.btnGui.gameObject);
            Art(s.effectScore, "score");
            // Only the current player's seat, a CurPlayerViewPhom, gets the rank banner art. For
            // the other seats the cast gives null.
            CurPlayerViewPhom you = s as CurPlayerViewPhom;
            if (you != null)
            {
                Art(you.effectRank, "rank banner");
            }
            s.isVertical = i % 2 == 1;
        });
    }

    /// <summary>The table's top bar (quit, settings, help, leave after the round); its battery level is a child image.</summary>
    /// <summary>A window or resource that other tables load too: registered once.</summary>
    static void Shared(string name, System.Func<Object> make)
    {
        // If the key is already there, the existing factory is kept and make is dropped.
        if (!Engine.Resources.ContainsKey(name))
        {
            Engine.Resources[name] = make;
        }
    }

    /// <summary>A card: its picture (one sprite per card id, named after it; the back until it is set) and a button to tap it.</summary>
    static GameObject CardPrefab(string name)
    {
        return Engine.Prefab<CardTexture>(name, c =>
        {
            // The card's Image starts on the sprite held in backSprite. That same sprite is then
            // named "back".
            c.gameObject.AddComponent<Image>().sprite = c.backSprite;
            c.gameObject.AddComponent<Button>();
            c.cardSprites = CardSprites();
            c.backSprite.name = "back";
        });
    }

    static Sprite[] CardSprites()
    {
        string[] ranks = { "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A", "2" };
        string[] suits = { "♠", "♣", "♦", "♥" };
        // Card ids run from 0 to 51, where rank = id / 4 and suit = id % 4. Id 0 is named "card 0
        // 3♠", and id 51 (rank index 12, suit 3) is "card 51 2♥". Ranks run from 3 at the bottom
        // to 2 at the top.
        return Enumerable.Range(0, 52).Select(id =>
        {
            Sprite s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            s.name = "card " + id + " " + ranks[id / 4] + suits[id % 4];
            return s;
        }).ToArray();
    }
}
