/*
 * Holds lobby filter settings: a money range, a sort direction, and whether to hide full or empty
 * tables.
 */
using UnityEngine;

public class AdvanceSearchModel
{
    public int startMoney { get; set; }
    public int toMoney { get; set; }
    public bool sortByMoneyAsc { get; set; }
    public bool sortByMoneyDesc { get; set; }
    public bool hideFullTable { get; set; }
    public bool hideEmtyTable { get; set; }
}
