/*
 * Gives roulette slots a win effect: EfectWin, run as a coroutine, flips the child named Highlight
 * on and off every 0.2 seconds, then hides it after ten more seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RouletteSlotInfor : SlotInfor
{
    /// <summary>
    /// flag multi value
    /// </summary>
    public bool multi_values;

    /// <summary>
    /// the values belongs to the slot
    /// </summary>
    public int[] values;



    public override IEnumerator EfectWin()
    {

        // Twenty flips is an even count, so after about four seconds the highlight is back in its
        // starting state.
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.2f);

            if (transform.FindChild("Highlight").gameObject.activeSelf)
            {
                transform.FindChild("Highlight").gameObject.SetActive(false);
            }
            else
            {
                transform.FindChild("Highlight").gameObject.SetActive(true);
            }
        }
        yield return new WaitForSeconds(10);
        transform.FindChild("Highlight").gameObject.SetActive(false);
    }
}
