/*
 * Holds one lottery type's data: id, name, a ratio and two integer counts.
 */
using UnityEngine;

public class XoSoType
{
    public string id { get; set; }

    public string name { get; set; }

    public float ratio { get; set; }

    public int quantity_number { get; set; }

    public int char_number { get; set; }
}
