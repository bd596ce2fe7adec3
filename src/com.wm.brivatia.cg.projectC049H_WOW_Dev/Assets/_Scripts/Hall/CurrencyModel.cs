using UnityEngine;

/// <summary>
/// Đơn vị tiền và biểu tượng của nó (URL_GET_PB).
/// </summary>
public class CurrencyModel
{
    public string currency_unit { get; set; }
    /// <summary>
    /// Holds the texture itself rather than a path or name; null until set.
    /// </summary>
    public Texture2D currency_icon { get; set; }
}
