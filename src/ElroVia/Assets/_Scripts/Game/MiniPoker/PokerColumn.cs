/*
 * Animates a reel column dropping into place from above, keeping the spin time and view it was
 * given.
 */
using UnityEngine;

public class PokerColumn : MonoBehaviour
{
    
    public int index;

    private float time = 0f;

    MiniPokerView gp;


    void Start()
    {
        
    }

    void Update()
    {
    }

    public void Quay(MiniPokerView gp, int kc, float time, float delay)
    {
        this.time = time;
        // The column starts 1450 + kc local units higher and moves linearly back to its current
        // position.
        iTween.MoveFrom(gameObject, iTween.Hash("y", 1450 + kc, "time", time, "delay", delay, "islocal", true, "easetype", iTween.EaseType.linear));
        this.gp = gp;
    }
}
