/*
 * Counts how often one dice face has come up, showing the running total in its child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryDiceItem : MonoBehaviour
{
    public int slotIndex;
    /// <summary>
    /// Set in Awake, so SetWin must not be called before the object has woken.
    /// </summary>
    Text txtHistory;
    int history = 0;
    // Use this for initialization
    void Awake()
    {
        txtHistory = transform.FindChild("Text").GetComponent<Text>();
    }

    public void SetWin()
    {
        history++;
        txtHistory.text = history.ToString();
    }
}
