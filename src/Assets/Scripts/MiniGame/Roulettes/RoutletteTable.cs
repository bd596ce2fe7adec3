/*
 * Runs a roulette spin: XoayBan stores the winning number in the static kq, slides the view in and
 * spins the table and ball with iTween. When the table rotation ends, iTween calls StopBall, which
 * shows the number and puts the ball back at its start under ball_parent; Hide slides the view
 * away.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class RoutletteTable : MonoBehaviour {

    public GameObject ball_parent;
    public GameObject view_parent;

    public RouletteBall ball;

    public GameObject[] values;         //contain all value slot

    /// <summary>
    /// Static so RouletteBall can compare each slot with the current result without holding a
    /// reference to this table.
    /// </summary>
    public static int kq;
    public Text txt_kq;

    public List<RouletteSlotInfor> lstSlost;


	void Start ()
    {
	
	}
	
    void Update () {
		
	}


    public void XoayBan(int _kq)
    {
        kq = _kq;
        txt_kq.text = "";
        iTween.MoveTo(view_parent, iTween.Hash("y",0,"time",1f,"islocal",true));
        // Only this tween names StopBall as its completion callback, passing kq; the ball spin and
        // shrink do not trigger it.
        iTween.RotateAdd(gameObject, iTween.Hash("z", 720, "speed", 30, "oncomplete", "StopBall", "oncompleteparams", kq));
        iTween.RotateAdd(ball_parent, iTween.Hash("z", -1800, "speed", 100));
        iTween.ScaleTo(ball_parent, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 15));
        iTween.ShakeRotation(ball.gameObject, iTween.Hash("x",10,"y",10,"time",5,"islocal",false));

        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BALL_RUN);
    }

    public void StopBall(int ketqua)
    {
        txt_kq.text = ""+kq;
        // Clearing stop lets the ball attach to a winning slot again on the next spin.
        ball.stop = false;
        ball_parent.transform.localScale = new Vector3(1f, 1f, 1f);

        ball.gameObject.transform.parent = ball_parent.transform;
        ball.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        ball.gameObject.transform.localPosition = new Vector3(220, 44, 0);

        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.READY);
    }

    public void Hide()
    {
        Singleton<AudioManager>.Instance.StopSound();
        iTween.MoveTo(view_parent, iTween.Hash("y", 750, "time", 1f, "islocal", true));
        txt_kq.text = "";


    }
}
