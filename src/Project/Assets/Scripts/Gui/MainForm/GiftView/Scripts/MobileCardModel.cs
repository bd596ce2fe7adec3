/*
 * Holds one mobile card's details: type, image url and loaded texture, available amounts, serial,
 * pin, expiry and exchange rate.
 */
using UnityEngine;
using System.Collections;
using System;

public class MobileCardModel
{
    public string card_id { get; set; }
    public string type { get; set; }
    public string url { get; set; }
    public ArrayList amounts { get; set; }
    public string seri { get; set; }
    public string pin { get; set; }
    public DateTime expiredate { get; set; }
    public double exchange_rate { get; set; }
    public Texture texture { get; set; }

    public MobileCardModel()
    {
    }
}
