/*
 * Holds one roulette slot's number, which RouletteBall compares with RoutletteTable.kq.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlostKetqua : MonoBehaviour {

    public int value;

    void Start ()
    {

    }

    void Update () {
			
	}
}
