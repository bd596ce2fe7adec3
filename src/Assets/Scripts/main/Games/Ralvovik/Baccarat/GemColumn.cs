/*
 * Animates one gem column: Quay slides it in from 2300 local units offset over the given time, and
 * QuayLai repeats with the direction flipped.
 */
using UnityEngine;

public class GemColumn : MonoBehaviour {
    public int index;
    float time = 0;
    GamePlayNuoiGaView gp = null;
    int dao_chieu = 1;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void Quay(GamePlayNuoiGaView gp, float time) {
        this.time = time;
        this.gp = gp;
        iTween.MoveFrom(this.gameObject, iTween.Hash("y", 2300 * dao_chieu, "time", time, "islocal", true));
    }
    public void QuayLai() {
        dao_chieu *= -1;
        Quay(gp, time);
    }
}
