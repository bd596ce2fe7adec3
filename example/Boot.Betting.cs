// The start's registry for the betting tables (Xóc Đĩa, Bầu Cua, Roulette) and Nuôi Gà: their scenes, windows and
// the chip prefabs of the PoolBoss pool.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    /// <summary>
    /// Registers a scene builder for each betting game under its ESceneName string. Each builder
    /// calls TopMenu and then Engine.Build for the table view. It also registers the result and
    /// popup windows these tables open as lazy Engine.Resources entries.
    /// </summary>
    static partial void RegisterBetting()
    {
        // Xóc Đĩa gets 6 slots, 4 dice and 2 face sprites, named mat0 and mat1.
        Engine.Scenes[ESceneName.GameplayXocDia.ToString()] = () => { TopMenu(); Engine.Build<GamePlayXocDiaView>("GamePlayXocDiaView", v => Table(v, 6, 4, 2)); };
        Engine.Scenes[ESceneName.GameplayBauCua.ToString()] = () =>
        {
            TopMenu();
            Engine.Build<GamePlayBauCuaView>("GamePlayBauCuaView", v =>
            {
                // Bầu Cua gets 6 slots, 3 dice and 6 face sprites, named mat0 to mat5.
                Table(v, 6, 3, 6);
                // This builds six history cells, historyDice0 to historyDice5. The setup runs
                // before the fill and before the cell is activated, so slotIndex (0 to 5) and the
                // Text child are in place when the cell wakes.
                v.historyDices = Enumerable.Range(0, 6).Select(i => Part<HistoryDiceItem>(v, "historyDice" + i, h => { h.slotIndex = i; Part<Text>(h, "Text"); })).ToArray();
            });
        };
        Engine.Scenes[ESceneName.GameplayRoulette.ToString()] = () =>
        {
            TopMenu();
            Engine.Build<GamePlayRouletteView>("GamePlayRouletteView", v =>
            {
                // Roulette gets 13 slots (slot0 to slot12) and no dice. Both the dice list and the
                // face sprite array come out empty.
                Table(v, 13, 0, 0);
                Part<Image>(v.timer, "content");
                // Each slot gets a label such as "Cửa 3" for slotIndex 3. SetAsFirstSibling makes
                // the label the first child, and UI draws children in sibling order, so the slot's
                // other children are drawn over it.
                v.lstSlost.ForEach(s => Part<Text>(s, "lblName", t => t.text = "Cửa " + s.slotIndex).transform.SetAsFirstSibling());
            });
        };
        Engine.Scenes[ESceneName.GameplayChickenFeed.ToString()] = () =>
        {
            TopMenu();
            Engine.Build<GamePlayNuoiGaView>("GamePlayNuoiGaView", v =>
            {
                // This builds twenty bet lines, named "1" to "20". List index 0 is line "1".
                v.lstNuoiGaSlost = Enumerable.Range(1, 20).Select(i => Part<NuoiGaSlostInfor>(v, i.ToString())).ToList();
                // Each line's button gets an "Image" child with a sprite named "chon".
                v.lstNuoiGaSlost.ForEach(line => Part<Image>(line.btnSlost, "Image").sprite = MakeSprite("chon"));
                Part<Text>(v.btnQuay, "Text").text = "Quay";
                Part<Text>(v.btnTuQuay, "Text").text = "Tự quay";
                Part<Image>(v.btnChangeCurrency, "Image").gameObject.SetActive(false);
                v.playerView.gameObject.AddComponent<Mask>();
                // There are five reel columns, cot0 to cot4. The array holds their GameObjects
                // rather than the GemColumn components.
                v.cac_cot_gem = Enumerable.Range(0, 5).Select(i => Part<GemColumn>(v.center, "cot" + i).gameObject).ToArray();
                // There are twenty win lines, line1 to line20. Part<Transform> reuses the
                // Transform every object already has. Each line's "Image" and "Line" children
                // start hidden.
                v.winLines = Enumerable.Range(1, 20).Select(i => Part<Transform>(v.center, "line" + i, l => { Part<Image>(l, "Image").gameObject.SetActive(false); Part<Image>(l, "Line").gameObject.SetActive(false); }).gameObject).ToArray();
                // Division binds tighter than string concatenation, so i/2 picks the gem and an
                // odd i adds "_sang". For example, i=4 gives "gem2" and i=5 gives "gem2_sang", so
                // 14 sprites cover gems 0 to 6 in two states each.
                v.sprt_gems = Enumerable.Range(0, 14).Select(i => MakeSprite("gem" + i / 2 + (i % 2 == 1 ? "_sang" : ""))).ToArray();
                // There are seven win chips, win1 to win7, each with an id of 1 to 7 stored as a
                // byte. Each has three texts, txt0 to txt2.
                v.lstWinSlostChip = Enumerable.Range(1, 7).Select(i => Part<WinSlostchip>(v, "win" + i, w =>
                {
                    w.id = (byte)i;
                    w.lstTextWin = Enumerable.Range(0, 3).Select(j => Part<Text>(w, "txt" + j)).ToList();
                })).ToList();
                // Two currency images, imgCurrency0 and imgCurrency1, each get an "Image" child
                // that starts hidden.
                v.lstImgCurrency = Enumerable.Range(0, 2).Select(i => Part<Image>(v, "imgCurrency" + i, c => Part<Image>(c, "Image").gameObject.SetActive(false))).ToList();
                Part<Text>(v.msgMessage, "Text");
                v.msgMessage.SetActive(false);
                // There are five chip templates, chip0 to chip4, each with a Button. Unlike the
                // scene parts, they are built as prefabs.
                v.lstPrfChip = Enumerable.Range(0, 5).Select(i => Engine.Prefab<ChipInfor>("chip" + i, c => c.gameObject.AddComponent<Button>())).ToList();
            });
        };
        Engine.Resources["ui_dap_hop"] = () => Engine.Prefab<GamePlayDapHopView>("ui_dap_hop", v =>
            v.hopqua_prefab = GiftBox());
        Engine.Resources["ui_player_waitting_view"] = () => Engine.Prefab<PlayerWaittingView>("ui_player_waitting_view", v =>
            v.waittingItem = Engine.Prefab<PlayerWaittingItem>("waittingItem", i => i.gameObject.AddComponent<Mask>()));
        Engine.Resources["ui_result_xocdia"] = () => Engine.Prefab<ResultGPXocDiaView>("ui_result_xocdia", v =>
        {
            v.items = Enumerable.Range(0, 6).Select(i => Part<ResultGPXocDiaItem>(v, "item" + i, x => { x.slot = i; Part<Text>(x, "lblValue"); })).ToArray();
            v.result.gameObject.AddComponent<Image>();
            Part<Text>(v.result, "lblValue");
            v.red = MakeSprite("red");
            v.white = MakeSprite("white");
        });
        Engine.Resources[UIName.RESULT_ROULETTE] = () => Engine.Prefab<ResultRouletteView>(UIName.RESULT_ROULETTE, v =>
            v.pfItemResult = Engine.Prefab<ResultRouletteItem>("pfItemResult"));
        Engine.Resources["ui_result_baucua"] = () => Engine.Prefab<ResultGPBauCuaView>("ui_result_baucua", v =>
        {
            v.items = Enumerable.Range(0, 6).Select(i => Part<ResultGPBauCuaItem>(v, "item" + i, x => { x.slot = i; Part<Text>(x, "lblValue"); })).ToArray();
            v.results = Enumerable.Range(0, 3).Select(i => Part<ResultGPBauCuaItem>(v, "result" + i, x => { x.gameObject.AddComponent<Image>(); Part<Text>(x, "lblValue"); })).ToArray();
            v.spr_result = Enumerable.Range(0, 6).Select(i => MakeSprite("con" + i)).ToArray();
        });
        Engine.Resources["ui_by_port"] = () => Engine.Prefab<ByPortView>("ui_by_port", v =>
        {
            Engine.MakeAsset(v.item.gameObject);
            v.imgItem = Enumerable.Range(0, 6).Select(i => MakeSprite("con" + i)).ToList();
        });
    }

    /// <summary>A betting table: chips (their PoolBoss items), slots, seats, banker seat, dice, timer and the bowl.</summary>
    static void Table(GamePlayXocDiaView v, int slots, int dices, int diceFaces)
    {
        // This gives four chips on the table, chip1 to chip4, each with a Button.
        v.lstSlostChip = Enumerable.Range(1, 4).Select(i => Part<ChipInfor>(v, "chip" + i, c => c.gameObject.AddComponent<Button>())).ToList();
        foreach (ChipInfor chip in v.lstSlostChip)
        {
            // For every table chip, a separate prefab built under the same name is handed to
            // PoolBoss.AddPoolItem. The pool's chips and the table's chips therefore share names.
            PoolBoss.AddPoolItem(Engine.Prefab<ChipInfor>(chip.name, c => c.gameObject.AddComponent<Button>()).transform);
        }
        v.lstValueChip = Enumerable.Range(1, 4).Select(i => Part<Text>(v, "txtChip" + i)).ToList();
        v.lstSlost = Enumerable.Range(0, slots).Select(i => Part<SlotInfor>(v, "slot" + i, s =>
        {
            s.gameObject.AddComponent<Button>();
            s.slotIndex = i;
            Part<Image>(s, "EfectWin").gameObject.SetActive(false);
        })).ToList();
        // There are four seats, seat0 to seat3, each built by Seat with a mask.
        v.playerView = Enumerable.Range(0, 4).Select(i => Seat(v, "seat" + i)).ToArray();
        // The banker's view is filled first and then given a Mask, the same way the seats are.
        Engine.Fill(v.bankerView.view);
        v.bankerView.view.gameObject.AddComponent<Mask>();
        // dices decides how many dice images there are and diceFaces how many face sprites. Zero
        // gives empty collections.
        v.lstDice = Enumerable.Range(0, dices).Select(i => Part<Image>(v, "dice" + i)).ToList();
        v.imgNhi = Enumerable.Range(0, diceFaces).Select(i => MakeSprite("mat" + i)).ToArray();
        Part<Text>(v.timer, "Text");
        Part<Transform>(v.timer, "TimeProg");
        Part<Image>(v.bowlDisk, "Bowl");
        Part<Text>(v.objGameState, "Text");
        // itemResult is a prefab holding an Image, rather than a child of the table.
        v.itemResult = Engine.Prefab<Image>("itemResult");
    }

    /// <summary>A gift box prefab (its window is set when the window makes it, so no placeholder for it).</summary>
    static GameObject GiftBox()
    {
        // The box is a plain prefab. HopQua is added by hand and its fields are set here one by
        // one, without Engine.Fill.
        GameObject box = Engine.Prefab("hopqua");
        box.AddComponent<Button>();
        HopQua h = box.AddComponent<HopQua>();
        h.txtQua = Part<Text>(box, "txtQua");
        h.toa_sang = Part<Image>(box, "toa_sang");
        h.hop_qua = Part<Image>(box, "hop_qua");
        // The closed picture goes on hop_qua now. The open sprite is kept in hop_qua_mo instead of
        // being shown.
        h.hop_qua.sprite = MakeSprite("hop_qua");
        h.nap_ho = Part<Image>(box, "nap_ho");
        h.hop_qua_mo = MakeSprite("hop_qua_mo");
        return box;
    }

    static PlayerViewXocDia Seat(Component parent, string name)
    {
        // A seat is a Part with a PlayerViewXocDia and a Mask added in its setup.
        return Part<PlayerViewXocDia>(parent, name, p => { p.gameObject.AddComponent<Mask>(); });
    }

    /// <summary>A scene part: a child object with T (its null references filled), set up before it wakes.</summary>
    static T Part<T>(Component parent, string name, Action<T> setup = null) where T : Component
    {
        // This passes the parent's GameObject on to the GameObject overload below.
        return Part(parent.gameObject, name, setup);
    }

    static T Part<T>(GameObject parent, string name, Action<T> setup = null) where T : Component
    {
        var go = new GameObject(name);
        // The state is read before the child is attached. If the parent is active, the new object
        // is switched off first, so Awake on T does not run until setup and fill are done.
        bool active = parent.activeInHierarchy;
        if (active)
        {
            go.SetActive(false);
        }
        go.transform.SetParent(parent.transform, false);
        // An existing T is reused. This is what lets Part<Transform> work, since every GameObject
        // already has a Transform.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        setup?.Invoke(c);
        // Every component on the child gets filled, including any that setup added, not just T.
        foreach (Component part in go.GetComponents<Component>())
        {
            Engine.Fill(part);
        }
        // The child is always switched on here. Under an inactive parent it still waits to wake
        // until the parent is activated.
        go.SetActive(true);
        return c;
    }
}
