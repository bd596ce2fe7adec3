/*
 * Starts looping scale pulses: unless otherEffect is set, the object pulses from half size; with
 * isParent, each child grows from zero, staggered by index.
 */
using UnityEngine;

public class EffectNhapNhay : MonoBehaviour
{
    public bool otherEffect = false;
    public bool isParent;
    public float delay = 0;

	void Start ()
	{
        if (!otherEffect)
            tween();

        if (isParent)
        {
            for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
            {    
                GameObject child = gameObject.transform.GetChild(i).gameObject;
                // Child i waits i*0.05 s and lasts 1+i*0.05 s; child 2 waits 0.1 s and takes 1.1
                // s.
                iTween.ScaleFrom(child, iTween.Hash("x",0f, "y" , 0f, "time", 1f + i*0.05f, "delay", i *0.05f,"looptype",iTween.LoopType.loop));
            }
            
        }
        
	}

	void Update ()
	{
	
	}

    void tween()
    {
         // The integer overload excludes 4, so the loop time is 1, 2 or 3 seconds.
         int maxRandom = Random.Range(1,4);

        iTween.ScaleFrom(gameObject, iTween.Hash("x",0.5f, "y" , 0.5f, "time", maxRandom,"looptype",iTween.LoopType.loop));
    }

    void ShowOtherEffect()
    {
        iTween.ScaleFrom(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 1, "delay", delay));
    }
}
