/*
 * An empty MonoBehaviour: its Start and Update do nothing.
 */
using UnityEngine;

public class GamePlaySamManager : MonoBehaviour
{
    void Start ()
    {
    }

    void Update ()
    {
    }
}
