/*
 * Singleton manager for Chan gameplay, with no members of its own.
 */
using UnityEngine;

public class GamePlayChanManager : ManagerSingleton<GamePlayChanManager>
{

}
