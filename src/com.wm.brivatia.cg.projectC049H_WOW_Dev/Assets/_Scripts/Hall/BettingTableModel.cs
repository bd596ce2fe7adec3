/*
 * Pairs a game id with its betting table results.
 */
using UnityEngine;

public class BettingTableModel
{
    public int gameId { get; set; }
    public ResultBettingTableModel[] result { get; set; }
}
