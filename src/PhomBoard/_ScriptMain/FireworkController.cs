/*
 * Spawns a burst of ten copies of the fireWork image from this object's position. Each copy flies
 * outward in a random direction while growing and turning, and the whole object destroys itself
 * after 1.5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class FireworkController : MonoBehaviour
{
    public Image fireWork;

    void Start()
    {
        InitEffect();
    }

    void Update()
    {

    }


    private void InitEffect()
    {
        int valueOld = 0;
        // Integer arithmetic: a Screen.width of 1280 gives 256000 / 1920 = 133 before the float
        // conversion.
        float distance = 200 * Screen.width /1920;
        for (int i = 0; i < 10; i++)
        {
            // Picks 0..35 and multiplies by 10 for a direction in 10° steps. Each pick differs
            // from the previous one, and because valueOld starts at 0 the first direction is never
            // 0°.
            valueOld = RandomDifferent(valueOld, 36);
            GameObject fire = Instantiate(fireWork.gameObject);
            fire.SetActive(true);
            fire.transform.parent = transform;
            fire.transform.localPosition = Vector3.zero;
            fire.transform.localScale = new Vector3(0.2f, 0.2f, 0);
            iTween.MoveTo(fire, iTween.Hash("x", Mathf.Cos(valueOld * 10 * Mathf.Deg2Rad) * distance + fire.transform.position.x, "y", Mathf.Sin(valueOld * 10 * Mathf.Deg2Rad) * distance + fire.transform.position.y, "time", 1.5f));
            iTween.ScaleTo(fire, Vector3.one, 1.5f);
            iTween.RotateBy(fire, iTween.Hash("z", 0.5f, "time", 2f));
        }

        StartCoroutine(DelayToHandle(1.5f, ()=> {
            Destroy(gameObject);
        }));
    }

    private int RandomDifferent(int value, int max)
    {
        int valuenew = UnityEngine.Random.Range(0, max);
        // Draws again until the result differs from value.
        if (valuenew == value)
        {
            valuenew = RandomDifferent(value, max);
        }

        return valuenew;
    }

    private IEnumerator DelayToHandle(float dt, Action onComplete)
    {
        yield return new WaitForSeconds(dt);
        onComplete.Invoke();
    }
}
