/*
 * Plain class for the Chan gameplay view, with no members yet.
 */
using UnityEngine;

public class GamePlayChanView
{

}
