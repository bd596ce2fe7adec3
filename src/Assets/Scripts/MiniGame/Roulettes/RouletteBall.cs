/*
 * Lands the ball on the winning slot: when its 2D trigger meets a slot whose SlostKetqua value
 * equals RoutletteTable.kq, and stop is false, the ball snaps onto that slot, becomes its child
 * and shows the number.
 */
using UnityEngine;
using UnityEngine.UI;
public class RouletteBall : MonoBehaviour {


    public bool stop;

    public int count;
    public Text txt_kq;

    GameObject other_gb;

    void Start ()
    {

    }

    void Update () { 
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<SlostKetqua>().value == RoutletteTable.kq)
        {
            if (!stop)
            {        
                gameObject.transform.position = other.gameObject.transform.position;
                gameObject.transform.SetParent(other.gameObject.transform);
                // Stays true until RoutletteTable.StopBall clears it, so later contacts are
                // ignored.
                stop = true;
                txt_kq.text = "" + RoutletteTable.kq;
            }
        }
    }

}
