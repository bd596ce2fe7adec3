/*
 * Declares an empty manager deriving from ManagerSingleton, with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using MVC.entrance.gate;
using MVC.interfaces;
using Newtonsoft.Json;
using Sfs2X.Entities.Data;
using static Fields;

public class PlayerWaittingManager : ManagerSingleton<PlayerWaittingManager> {

}
