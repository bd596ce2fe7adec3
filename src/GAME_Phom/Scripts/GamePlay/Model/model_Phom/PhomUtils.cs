using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Hằng số của bàn Phỏm (tên, màu, khoảng cách, thời gian) và cách xếp bài: phỏm (sảnh 3+ lá cùng chất liên tiếp,
/// bộ 3+ lá cùng giá trị) đứng trước, rác sau. Mã quân bài: rank = id / 4 (0 là 3 ... 11 là A, 12 là 2), chất = id % 4.
/// </summary>
public static class PhomUtils
{
    public const string NAME_CARD_PHOM = "CardPhom";
    public const string NAME_PHOM_CANVAS = "PhomCanvas";

    public static readonly Color COLOR_ADD_MONEY = new Color(0.16f, 0.65f, 0.2f);
    public static readonly Color COLOR_SUB_MONEY = new Color(0.8f, 0.2f, 0.16f);
    public static readonly Color COLOR_HANG_NHAT = new Color(1f, 0.85f, 0.1f);
    public static readonly Color COLOR_HANG_NONHAT = Color.white;
    public static readonly Color COLOR_TEXT_HANG_BIG_NHAT = new Color(1f, 0.85f, 0.1f);
    public static readonly Color COLOR_TEXT_HANG_BIG_NONHAT = Color.white;
    public static readonly Color COLOR_BG_HANG_BIG_NHAT = new Color(0.9f, 0.45f, 0.05f);
    public static readonly Color COLOR_BG_HANG_BIG_NONHAT = new Color(0.3f, 0.3f, 0.3f);
    public static readonly Color COLOR_HOVER_DRAG = new Color(0.7f, 0.7f, 0.7f);

    public const float DELTA_X_DEAL_CARD = 60f;         // khoảng cách hai lá trên tay mình
    public const float DELTA_X_DEAL_CARD_DANH = 30f;    // khoảng cách hai lá đã đánh / đã hạ
    public const float DELTA_Y_CARD_TAKE_MINE = 30f;    // khoảng cách hai lá đã ăn
    public const float DELTA_Y_CARD_FINISH = 30f;       // khoảng cách hai lá khi lật bài cuối ván
    public const float DELTA_Y_CARD_ARROW = 20f;
    public const float DELTA_Y_CLICKED = 30f;           // lá được chọn nhô lên
    public const float SPACE_Y_ARROW = 80f;
    public const float SCALE_CUR_CARD = 1f;
    public const float SCALE_CUR_OPPOSITE = 0.6f;
    public const float SCALE_BUTTON_GUI = 1f;
    public const float FADED_ONDRAG_CARD = 0.5f;
    public const float TIME_MOVE_CARD = 0.3f;
    public const float TIME_MOVE_CARD_DEAL = 0.1f;
    public const float TIME_ARROW = 0.5f;

    /// <summary>Giá trị trong Phỏm: A là 1 ... K là 13.</summary>
    public static int Value(byte id)
    {
        return (id / 4 + 2) % 13 + 1;
    }

    /// <summary>
    /// Xếp bài: phỏm trước (sảnh trước nếu isSanhFirst, không thì bộ trước), rác sau theo giá trị. Chọn cách ghép
    /// nhiều lá vào phỏm nhất, rồi ít điểm rác nhất. type là số phỏm; onlyPhom: chỉ giữ các lá trong phỏm.
    /// </summary>
    public static void ArrangeCardsOptimize(ref List<ICard> cards, out int type, bool onlyPhom, bool isSanhFirst)
    {
        List<List<ICard>> melds = Melds(cards);
        List<List<ICard>> best = new List<List<ICard>>();
        Search(melds, 0, new List<List<ICard>>(), new HashSet<ICard>(), ref best, isSanhFirst);
        type = best.Count;
        List<ICard> result = best.OrderBy(m => IsSanh(m) == isSanhFirst ? 0 : 1).SelectMany(m => m.OrderBy(c => Value(c.cardId)).ThenBy(c => c.cardId % 4)).ToList();
        if (!onlyPhom)
        {
            result.AddRange(cards.Where(c => !result.Contains(c)).OrderBy(c => Value(c.cardId)).ThenBy(c => c.cardId % 4));
        }
        cards = result;
    }

    /// <summary>Đặt các lá trên tay thành một hàng quanh position, theo thứ tự danh sách.</summary>
    public static void ArrangePositionCards(List<ICard> cards, Vector3 position)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].gameObj == null)
            {
                continue;
            }
            cards[i].gameObj.transform.SetSiblingIndex(i);
            Vector3 target = new Vector3(position.x + DELTA_X_DEAL_CARD * (i + 0.5f - cards.Count / 2f), position.y, position.z);
            iTween.MoveTo(cards[i].gameObj, iTween.Hash("position", target, "time", TIME_MOVE_CARD));
        }
    }

    static bool IsSanh(List<ICard> meld)
    {
        return meld[0].cardId / 4 != meld[1].cardId / 4;
    }

    // Mọi phỏm có thể: bộ 3 hoặc 4 lá cùng giá trị, sảnh 3+ lá cùng chất liên tiếp.
    static List<List<ICard>> Melds(List<ICard> cards)
    {
        List<List<ICard>> melds = new List<List<ICard>>();
        foreach (IGrouping<int, ICard> same in cards.GroupBy(c => Value(c.cardId)))
        {
            List<ICard> g = same.ToList();
            if (g.Count == 4)
            {
                melds.Add(g);
            }
            for (int skip = 0; g.Count >= 3 && skip < g.Count; skip++)
            {
                if (g.Count == 3 && skip > 0)
                {
                    break;
                }
                melds.Add(g.Where((c, i) => g.Count == 3 || i != skip).ToList());
            }
        }
        foreach (IGrouping<int, ICard> suit in cards.GroupBy(c => c.cardId % 4))
        {
            List<ICard> s = suit.OrderBy(c => Value(c.cardId)).ToList();
            for (int a = 0; a < s.Count; a++)
            {
                for (int b = a + 2; b < s.Count && Value(s[b].cardId) - Value(s[b - 1].cardId) == 1; b++)
                {
                    if (Value(s[a + 1].cardId) - Value(s[a].cardId) == 1)
                    {
                        melds.Add(s.GetRange(a, b - a + 1));
                    }
                }
            }
        }
        return melds;
    }

    static void Search(List<List<ICard>> melds, int from, List<List<ICard>> chosen, HashSet<ICard> used, ref List<List<ICard>> best, bool isSanhFirst)
    {
        if (Better(chosen, best, isSanhFirst))
        {
            best = new List<List<ICard>>(chosen);
        }
        for (int i = from; i < melds.Count; i++)
        {
            if (melds[i].Any(used.Contains))
            {
                continue;
            }
            chosen.Add(melds[i]);
            used.UnionWith(melds[i]);
            Search(melds, i + 1, chosen, used, ref best, isSanhFirst);
            used.ExceptWith(melds[i]);
            chosen.RemoveAt(chosen.Count - 1);
        }
    }

    // Nhiều lá trong phỏm hơn, rồi tổng giá trị phỏm cao hơn (rác ít điểm), rồi kiểu ưu tiên (sảnh / bộ) nhiều lá hơn.
    static bool Better(List<List<ICard>> a, List<List<ICard>> b, bool isSanhFirst)
    {
        int ca = a.Sum(m => m.Count), cb = b.Sum(m => m.Count);
        if (ca != cb)
        {
            return ca > cb;
        }
        int va = a.Sum(m => m.Sum(c => Value(c.cardId))), vb = b.Sum(m => m.Sum(c => Value(c.cardId)));
        if (va != vb)
        {
            return va > vb;
        }
        return a.Where(m => IsSanh(m) == isSanhFirst).Sum(m => m.Count) > b.Where(m => IsSanh(m) == isSanhFirst).Sum(m => m.Count);
    }
}
