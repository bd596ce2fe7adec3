/*
 * Mediator type for Chan gameplay, with no members of its own.
 */
using UnityEngine;
using MVC.entrance.gate;

public class GamePlayChanMediator : ViewMediator
{

}
