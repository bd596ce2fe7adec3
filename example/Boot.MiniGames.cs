// The start's registry for the mini games: the floating launcher (kept from the hall on), Tài Xỉu, Mini Poker,
// Xổ Số, Vòng Quay and their history / top windows, with the arrays, item prefabs and inspector click calls
// the scenes and prefabs hold.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    // Game ids the GameManager object of the first scene lists as open (its lstOpenGameID in the inspector).
    static readonly int[] OpenMiniGames = { (int)EGame.TaiXiu, (int)EGame.MiniPoker, (int)EGame.Wheel, (int)EGame.XoSo };

    /// <summary>
    /// Extends the first scene and the Hall scene registered earlier by wrapping their builders. It
    /// registers the windows of the four mini games, their icons and their history and top windows.
    /// Shared helpers build children, art, labels, rows and page buttons, and ClickCall binds
    /// buttons to methods by name when they wake.
    /// </summary>
    static partial void RegisterMiniGames()
    {
        // The first scene's builder is captured and wrapped. It must already be registered under
        // FirstScene when this runs. The wrapper runs it first and then adds the open game ids.
        System.Action first = Engine.Scenes[FirstScene];
        Engine.Scenes[FirstScene] = () => { first(); GameManager.Instance.lstOpenGameID.AddRange(OpenMiniGames); };
        System.Action hall;
        // TryGetValue leaves hall null if no Hall builder exists, and the wrapper then builds only
        // the launcher.
        Engine.Scenes.TryGetValue(ESceneName.Hall.ToString(), out hall);
        Engine.Scenes[ESceneName.Hall.ToString()] = () =>
        {
            hall?.Invoke();
            // BuildLauncher names its root "BtnChonGame". While that object exists and is active,
            // GameObject.Find returns it and no second launcher is built.
            if (GameObject.Find("BtnChonGame") == null)
            {
                BuildLauncher();
            }
        };
        foreach (int id in OpenMiniGames)
        {
            string icon = "IconGame/" + id;
            // Each open game's icon is a blank 2×2 texture named after its own key, for example
            // "IconGame/" plus the id. icon is declared inside the loop, so each lambda keeps its
            // own key.
            Engine.Resources[icon] = () => new Texture2D(2, 2) { name = icon };
        }

        Engine.Resources["ui_MiniGame_TaiXiu"] = () => Engine.Prefab<MiniGameTaiXiuView>("ui_MiniGame_TaiXiu", v =>
        {
            v.btnClose.transform.SetParent(v.bgGame);
            // There are three dice, dice1 to dice3, as children of bgGame, each with "dice" art.
            v.lstDice3D = Enumerable.Range(1, 3).Select(i => Art(Child(v.bgGame, "dice" + i).gameObject, "dice")).ToList();
            Transform chips = Child(v.transform, "chips");
            // The chips holder starts hidden, so the eight chip buttons inside it (chip1 to chip8)
            // are hidden with it.
            chips.gameObject.SetActive(false);
            // For a Transform parent with no setup, C# picks the Transform overload of Part over
            // the Component one. That overload adds T to a new child and fills it, with no
            // deactivation step. The list holds the Buttons added next to each BtnMoneyScripts.
            v.lstBtnMoney = Enumerable.Range(1, 8).Select(i => Part<BtnMoneyScripts>(chips, "chip" + i).gameObject.AddComponent<Button>()).ToList();
            Under(v.inputField, v.btnYes, v.btnNo, v.gridBtnMoney);
            Label(v.btnInputTai, "0");
            Label(v.btnInputXiu, "0");
            // Label adds a "label" child each time it is called. The game state gets one with
            // empty text.
            Label(v.objGameState.transform, "");
            Art(v.imgTai, "Tai");
            Art(v.imgXiu, "Xiu");
            v.imgTai.SetActive(false);
            v.imgXiu.SetActive(false);
            Art(v.imgResultTai.gameObject, "tai");
            Art(v.imgResultXiu.gameObject, "xiu");
            // Both result markers get a "new" badge child that starts hidden.
            Art(Child(v.imgResultTai.transform, "new").gameObject, "new").SetActive(false);
            Art(Child(v.imgResultXiu.transform, "new").gameObject, "new").SetActive(false);
            Under(chips.gameObject, v.imgResultTai, v.imgResultXiu);
            Under(v.scrResults.gameObject, v.gridResult);
            // Each owner gets an "Image" child with "xu" art that starts hidden.
            Marks(v.btnNapThe.transform, v.imgCurrency.transform);
            v.aniDenNhapNhay.gameObject.AddComponent<Image>();
            Under(v.objHelp, v.btnCloseHelp);
            v.objHelp.SetActive(false);
        });
        Engine.Resources["ui_history_taixiu"] = () => Engine.Prefab<LSTaiXiuView>("ui_history_taixiu", v => Pages(v, v.btnPage, v.page, out v.itemPrefab, 6));
        Engine.Resources["ui_top_taixiu"] = () => Engine.Prefab<TopTaiXiuView>("ui_top_taixiu", v =>
        {
            v.itemPrefab = Row(3);
        });

        Engine.Resources["ui_MiniGame_MiniPoker"] = () => Engine.Prefab<MiniPokerView>("ui_MiniGame_MiniPoker", v =>
        {
            v.cac_cot_bai = Enumerable.Range(1, 5).Select(i => Part<PokerColumn>(v.objBanChoi.transform, "cot" + i).gameObject).ToArray();
            v.cardObj = Engine.Prefab<CardTexture>("card", c =>
            {
                c.gameObject.AddComponent<Image>();
                c.cardSprites = Enumerable.Range(0, 52).Select(i => MakeSprite("card" + i)).ToArray();
            });
            // The object objBtnTienCuoc.view pointed to is destroyed. The true flag allows this
            // even if it is an asset. The reference is then pointed at this view instead.
            Object.DestroyImmediate(v.objBtnTienCuoc.view.gameObject, true);
            v.objBtnTienCuoc.view = v;
            v.objBtnTienCuoc.gameObject.AddComponent<Button>();
            // The bet button's ClickCall invokes ShowImgChon with no arguments on objBtnTienCuoc.
            Calls(v.objBtnTienCuoc.GetComponent<Button>(), v.objBtnTienCuoc, "ShowImgChon", null);
            Art(v.objBtnTienCuoc.imgChon.gameObject, "chon").SetActive(false);
            v.objBtnTienCuoc.gameObject.SetActive(false);
            Marks(v.napTien.transform);
            // The new currency image is added and then reached at index 0. That is the same image
            // only if the list was empty before the Add.
            v.lstImgCurrency.Add(Art(Child(v.transform, "imgCurrency").gameObject, "ip").GetComponent<Image>());
            Marks(v.lstImgCurrency[0].transform);
            v.aniDenNhapNhay.gameObject.AddComponent<Image>();
            v.objAuto.SetActive(false);
            Under(v.objHelp, v.btnCloseHelp);
            v.objHelp.SetActive(false);
        });
        Engine.Resources["ui_history_minipoker"] = () => Engine.Prefab<LSView>("ui_history_minipoker", v => Pages(v, v.btnPage, v.page, out v.itemPrefab, 5));
        Engine.Resources["ui_top_minipoker"] = () => Engine.Prefab<BXHView>("ui_top_minipoker", v =>
        {
            v.itemPref = Row(5);
        });

        Engine.Resources["ui_MiniGame_XoSo"] = () => Engine.Prefab<XoSoView>("ui_MiniGame_XoSo", v =>
        {
            v.btnPrefab = Engine.Prefab<ButtonXoSo>("type", b => b.gameObject.AddComponent<Button>());
            v.btnTienCuoc = Engine.Prefab<BtnMoneyXoSo>("chip", b => b.gameObject.AddComponent<Button>());
            // There are eight prize texts, giai0 to giai7, inside the result view, which starts
            // hidden.
            v.txtResults = Enumerable.Range(0, 8).Select(i => Part<Text>(v.resultView.transform, "giai" + i)).ToArray();
            v.resultView.SetActive(false);
            // There are four number inputs, so1 to so4, under the input grid.
            v.inputNumbers = Enumerable.Range(1, 4).Select(i => Part<InputField>(v.gridInputs.transform, "so" + i)).ToArray();
            Marks(v.btnCurrency.transform, v.myMoney.transform);
            v.myMoney.AddComponent<Image>();
            Label(v.btnShowResult.transform, "Kết quả");
            Under(v.gobjHelp, v.btnCloseHelp);
            v.gobjHelp.SetActive(false);
        });
        Engine.Resources["ui_history_xoso"] = () => Engine.Prefab<LSXoSoView>("ui_history_xoso", v =>
        {
            v.itemPrefab = Row(5);
        });

        Engine.Resources["ui_MiniGame_VongQuay"] = () => Engine.Prefab<VongQuayView>("ui_MiniGame_VongQuay", v =>
        {
            // There are eight wheel slots, o1 to o8, under the wheel object.
            v.lstPhanThuong = Enumerable.Range(1, 8).Select(i => Part<PhanThuongItem>(v.gobjBanQuay.transform, "o" + i)).ToArray();
            Under(v.bgGame, v.gobjBanQuay.transform, v.btnQuay, v.txtBetting, v.txtTime);
            Under(v.gobjKetQua, v.txtLabel, v.txtNhanThuong);
            Marks(v.btnNT.transform, v.myCurrenctMoney.transform);
            Under(v.scr.gameObject, v.txtListAwards);
        });
    }

    /// <summary>The floating launcher: a button that opens the panel of mini games (one item a game).</summary>
    static void BuildLauncher()
    {
        Engine.Build<MiniGameView>("MiniGameView", v =>
        {
            // The root is renamed "BtnChonGame" and moved to the scene root. The Hall wrapper
            // checks for that name before building again.
            v.parent.name = "BtnChonGame";
            v.parent.transform.SetParent(null);
            v.transform.SetParent(v.parent.transform);
            v.gobjBangChonGame.transform.SetParent(v.parent.transform);
            // The game panel starts at zero scale, so it is present but takes up no visible space
            // until it is scaled up.
            v.gobjBangChonGame.transform.localScale = Vector3.zero;
            v.gameObject.AddComponent<Image>();
            // Clicking the launcher calls ShowMiniGame on the view.
            v.gameObject.AddComponent<Button>().onClick.AddListener(v.ShowMiniGame);
            Badges(v.imgFree, v.txtFree, v.imgTime, v.txtTime);
            // There are four game entries, game1 to game4, which start hidden. Each gets a Button,
            // a MiniGameItem pointing back to the launcher view, Engine.Fill, and its own hidden
            // badges.
            v.items = Enumerable.Range(1, 4).Select(i =>
            {
                Transform game = Child(v.gobjBangChonGame.transform, "game" + i);
                game.gameObject.SetActive(false);
                game.gameObject.AddComponent<Button>();
                MiniGameItem item = game.gameObject.AddComponent<MiniGameItem>();
                item.view = v;
                Engine.Fill(item);
                Badges(item.imgFree, item.txtFree, item.imgTime, item.txtTime);
                return item;
            }).ToArray();
        });
    }

    static void Badges(Image imgFree, Text txtFree, Image imgTime, Text txtTime)
    {
        Under(imgFree.gameObject, txtFree);
        Under(imgTime.gameObject, txtTime);
        // The free and time badges start hidden, and each holds its own text.
        imgFree.gameObject.SetActive(false);
        imgTime.gameObject.SetActive(false);
    }

    /// <summary>A history window's page buttons (a template with its number, calling view.Show(itself)) and its row prefab.</summary>
    static void Pages(PopupBase v, GameObject btnPage, GameObject page, out GameObject itemPrefab, int columns)
    {
        // The page button becomes a hidden template under the page holder, labelled "1".
        btnPage.transform.SetParent(page.transform);
        Label(btnPage.transform, "1");
        // C# evaluates arguments from left to right, so AddComponent runs first and GetComponent
        // then finds that new Button. When clicked, each page button calls v.Show with itself.
        Calls(btnPage.AddComponent<Button>(), v, "Show", btnPage.GetComponent<Button>());
        btnPage.SetActive(false);
        // The row template's column count is passed through to Row.
        itemPrefab = Row(columns);
    }

    /// <summary>A list row prefab: BXHItem with its columns of text.</summary>
    static GameObject Row(int columns)
    {
        // Row(3) gives texts c1, c2 and c3, in that order in lstText.
        return Engine.Prefab<BXHItem>("row", r => r.lstText = Enumerable.Range(1, columns).Select(i => Part<Text>(r.transform, "c" + i)).ToArray());
    }

    static Transform Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new child's local transform at its defaults under the parent.
        go.transform.SetParent(parent, false);
        return go.transform;
    }

    /// <summary>A child carrying T, its references filled as the engine's placeholders are.</summary>
    static T Part<T>(Transform parent, string name) where T : Component
    {
        // T is added without checking for an existing one, and only T is filled.
        T c = Child(parent, name).gameObject.AddComponent<T>();
        Engine.Fill(c);
        return c;
    }

    static void Label(Component owner, string text)
    {
        // Each call adds a new "label" child, so calling twice on one owner leaves two labels.
        Part<Text>(owner.transform, "label").text = text;
    }

    static Sprite MakeSprite(string name)
    {
        // The sprite covers the whole 2×2 texture with a centred pivot. Only its name carries
        // meaning.
        Sprite s = UnityEngine.Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>Art on an object: an image with a sprite of that name.</summary>
    static GameObject Art(GameObject go, string sprite)
    {
        // An existing Image is reused. Its sprite is replaced with a new one named after the
        // argument. go is returned so calls can be chained.
        Image image = go.GetComponent<Image>() ?? go.AddComponent<Image>();
        image.sprite = MakeSprite(sprite);
        return go;
    }

    /// <summary>The XU mark ("Image" child, hidden while the currency is IP) of a currency switch or balance.</summary>
    static void Marks(params Transform[] owners)
    {
        foreach (Transform owner in owners)
        {
            Art(Child(owner, "Image").gameObject, "xu").SetActive(false);
        }
    }

    static void Calls(Button button, Component target, string method, Object argument)
    {
        // The target, method name and argument live in public fields of the added component, so a
        // clone of the button carries them along.
        ClickCall call = button.gameObject.AddComponent<ClickCall>();
        call.target = target;
        call.method = method;
        call.argument = argument;
    }

    /// <summary>An onClick call set in the inspector (target.method(argument)); clones keep it, pointing into the clone.</summary>
    class ClickCall : MonoBehaviour
    {
        public Component target;
        public string method;
        public Object argument;

        void Awake()
        {
            // GetMethod(string) finds only public methods, and the name must match exactly one of
            // them. A null argument invokes the method with no parameters; otherwise it gets that
            // single argument. The listener is added in Awake, so it exists only once the object
            // has first been activated.
            GetComponent<Button>().onClick.AddListener(() => target.GetType().GetMethod(method).Invoke(target, argument == null ? null : new object[] { argument }));
        }
    }
}
