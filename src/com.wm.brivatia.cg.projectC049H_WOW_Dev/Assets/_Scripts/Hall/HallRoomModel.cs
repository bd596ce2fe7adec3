/*
 * Holds one hall game entry: how to show it, which scene or web view address it opens, and flags
 * such as mini game or coming soon.
 */
using UnityEngine;
using Newtonsoft.Json;

public class HallRoomModel
{
    public string scene { get; set; }
    public string name { get; set; }
    public bool isMiniGame { get; set; }
    public bool isDaemonRoom { get; set; }
    public bool isComingSoon { get; set; }
    public int id { get; set; }
    public string logo { get; set; }
    public int gameId { get; set; }    
    public Texture2D image { get; set; }
    public string gameCode { get; set; }
    public string webview_url { get; set; }
}
