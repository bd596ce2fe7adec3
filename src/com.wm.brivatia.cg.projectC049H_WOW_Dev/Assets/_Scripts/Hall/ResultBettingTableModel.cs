/*
 * Holds one currency's name and the bet amounts offered in it.
 */
using UnityEngine;
using Newtonsoft.Json;

public class ResultBettingTableModel
{
    public string currency { get; set; }
    public string name { get; set; }
    public long[] bettingValues { get; set; }
}
