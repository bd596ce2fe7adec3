/*
 * Generic singleton base for game controllers. OnEventHandler receives SFS events and passes
 * extension responses with a command to CommandRecive. That method handles lobby notifications at
 * once, runs refresh at once, and queues every other command. Each StartProcessCommand call
 * dequeues at most one command into currentCommand and runs the handler a subclass registered in
 * RegisterCommandHandler. The next command waits until currentCommand is set back to null, and a
 * command that stays current too long triggers a refresh request. Losing the connection drops the
 * singleton, so the next Instance access builds a fresh one.
 */
using System;
using UnityEngine;
using System.Collections;

using Sfs2X.Requests;
using Sfs2X.Core;
using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sfs2X.Util;
using static Fields;
using MVC.entrance.gate;

/// <summary>
/// T must be the derived class itself, so Instance returns the concrete controller type.
/// </summary>
public abstract class GamePlayBase<T> where T : GamePlayBase<T>
{
    public Room room;

    protected static T _instance;
    /// <summary>
    /// Seconds a command may stay current before a refresh is requested.
    /// </summary>
    private const float TIME_REFRESH = 5.0f;
    private CommandGamePlay _currentCommand;

    /// <summary>
    /// Start of the current command's timeout window, or of the last refresh request.
    /// </summary>
    DateTime currentCommandTime = DateTime.Now;

    public string currency = "IP";

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // Requires a public parameterless constructor on T. Handlers are registered right
                // after creation, before any command can be processed.
                _instance = Activator.CreateInstance<T>();
                _instance.RegisterCommandHandler();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Danh sách người trong game
    /// </summary>
    protected List<IPlayer> playersInGame = new List<IPlayer>();

    /// <summary>
    /// Danh sách lệnh chờ xử lý
    /// </summary>
    Queue<CommandGamePlay> commandQueue = new Queue<CommandGamePlay>();

    /// <summary>
    /// Đăng ký hàm xủ lý cho các lệnh
    /// </summary>
    protected Dictionary<byte, Action<SFSObject>> registerCommandProcess = new Dictionary<byte, Action<SFSObject>>();

    /// <summary>
    /// Khởi tạo
    /// </summary>
    protected GamePlayBase()
    {
    }

    /// <summary>
    /// Hàm xử lý sự kiện Sfs
    /// </summary>
    public virtual void OnEventHandler(BaseEvent evt)
    {
        // Only extension responses whose "params" object contains a "command" key are passed on.
        if (evt.Type == SFSEvent.EXTENSION_RESPONSE)
        {
            if (evt.Params.Contains("params"))
            {
                if (((SFSObject)evt.Params["params"]).ContainsKey("command"))
                {
                    //Hàm xử lý lệnh
                    CommandRecive(((SFSObject)evt.Params["params"]));
                }
            }
        }

        if (evt.Type == SFSEvent.USER_EXIT_ROOM)
        {
            Room room = (Sfs2X.Entities.Room)evt.Params[Fields.SFSItem.ROOM];

            // Exits from rooms in groups "7", "8", "9" and "11" are ignored.
            switch(room.GroupId)
            {
                case "7":
                case "8":
                case "9":
                case "11":
                    return;
            }

            if (Singleton<GameManager>.Instance.currentLobbyRoom != null)
            {
                if ((evt.Params[Fields.SFSItem.ROOM] as Room).Id != Singleton<GameManager>.Instance.currentLobbyRoom.Id)
                {
                    if (evt.Params.Contains(Fields.SFSItem.USER))
                    {
                        User myUser = (User)evt.Params[Fields.SFSItem.USER];
                        // When the local user leaves a room other than the lobby room, it rejoins
                        // the lobby room.
                        if (myUser.IsItMe)
                        {
                            NetworkEngine.SendMessage(new JoinRoomRequest(Singleton<GameManager>.Instance.currentLobbyRoom.Id));
                            return;
                        }
                    }
                }
            }
        }

        if (evt.Type == SFSEvent.PUBLIC_MESSAGE)
        {
            User sender = (User)evt.Params["sender"];
            string message = (string)evt.Params["message"];

            string[] dataNotify = new string[] {
                sender.Name,
                message
            };

            // The chat body is a two-element array: sender name, then message.
            Gate.instance.sendNotification((uint)GamePlayNotification.PLAYING_CHAT, dataNotify);
        }

		if (evt.Type == SFSEvent.CONNECTION_RESUME) {
			// After a resume, the server state is requested again.
			RequestRefreshGame ();
		}

        if (evt.Type == SFSEvent.CONNECTION_LOST)
        {
            // Drops the singleton. The old queue and player list go with it, and the next Instance
            // access re-registers handlers.
            _instance = null;
        }
    }
    /// <summary>
    /// Hàm nhận lệnh
    /// </summary>
    public void CommandRecive(SFSObject obj)
    {
        // Lobby notifications are handled here and never enter the command queue.
        byte command = obj.GetByte("command");

        if (command == (byte)ELobbyCommand.LOBBY_NOTIFICATION)
        {
            if (obj.GetByte("displayType") == (byte)DisplayType.RunningMessage)
            {
				RunningMessageModel model = new RunningMessageModel ();
				model.content = obj.GetUtfString ("content");
				model.target = obj.GetUtfString ("target");
				model.targetId = obj.GetUtfString ("targetId");
				model.number = obj.GetInt ("times");
				model.isIngame = obj.GetBool ("isIngame");
				// Running messages with empty content are dropped.
				if (!string.IsNullOrEmpty (model.content)) {
                	MVC.entrance.gate.Gate.instance.sendNotification ((uint)MVC.Layer.Notications.HallNotication.RUNNING_MESSAGE, model);
				}
            }
            else if (obj.GetByte("displayType") == (byte)DisplayType.Popup)
            {
                UIManager.Instance.ShowMessage(obj.GetUtfString("content"));
            }
            else if (obj.GetByte("displayType") == (byte)DisplayType.Push)
            {
                JObject json = JObject.Parse(obj.GetUtfString("content"));
                string content = json["ch"].ToString();
                string pushID = json["tn"].ToString();
                Hashtable btn = json["wb"].ToObject<Hashtable>();
                if (btn != null)
                {
                    Singleton<GameManager>.Instance.btnWN = btn["label"].ToString();
                    Singleton<GameManager>.Instance.btnWU = btn ["url"].ToString();
                }
                // The push id is stored only when the checksum over content and id passes.
                if (Utility.Convert.CheckSum(content, pushID))
                {
                    Singleton<GameManager>.Instance.lstEF = pushID;
                }
            }
        }
        else
        {
            GamePlayCommand cd = (GamePlayCommand)command;
            Utility.ShowDebugLog("On CommandRecive:[ " + DateTime.Now + " ]" + cd + "," + SFSDataModelFactory.GetSfsObjectString(obj));

            if (currentCommand != null)
            {
                Utility.ShowDebugLog("Current command :" + (GamePlayCommand)currentCommand.command + ",Data:" + SFSDataModelFactory.GetSfsObjectString(currentCommand.sfsObject) +
                    ",Current command time:" + currentCommandTime);
            }

            //Nếu có lệnh refresh thì xoá hết lệnh và xử lý refresh ngay lập tức
            if (cd == GamePlayCommand.REFRESH_GAME)
            {
                // Refresh skips the queue: pending and current commands are dropped. Setting
                // currentCommand to null also restarts the clock before OnRefreshGame rebuilds the
                // state.
                commandQueue.Clear();
                currentCommand = null;
                OnRefreshGame(obj);
                return;
            }

            //Nếu không add command vào danh sách chờ xử lý
            commandQueue.Enqueue(new CommandGamePlay(command, obj));
        }
    }
    /// <summary>
    /// Hàm gửi lệnh Refresh game
    /// </summary>
    public virtual void RequestRefreshGame()
    {
        // Restarting the clock gives a stuck command a new window. For example, a stuck FINISHGAME
        // gets one refresh request every 20 seconds.
        currentCommandTime = System.DateTime.Now;
        Utility.ShowDebugLog("Calling Refresh game");
        NetworkEngine.SendGamePlayExtensionRequest(new CommandRequest((byte)GamePlayCommand.REFRESH_GAME));
    }

    /// <summary>
    /// Hàm xử lý Refresh game, abstract
    /// </summary>
    public abstract void OnRefreshGame(SFSObject obj);

    /// <summary>
    /// Bắt đầu xử lý lệnh
    /// </summary>
    public void StartProcessCommand()
    {
        //Nếu lệnh hiện đang xử lý trống thì xử lý tiếp
        if (currentCommand == null)
        {
            //Nếu có lệnh thì lấy ra lệnh và chuyển sang hàm process
            if (commandQueue.Count > 0)
            {
                // Only one command is taken per call.
                currentCommand = commandQueue.Dequeue();
                currentCommandTime = System.DateTime.Now;

                Action<SFSObject> cmdProccess;
                // A command with no handler, or a null handler, is discarded, and currentCommand
                // is cleared so the next call can continue.
                if (registerCommandProcess.TryGetValue(currentCommand.command, out cmdProccess) && cmdProccess != null)
                {
                    GamePlayCommand cmd = (GamePlayCommand)currentCommand.command;
                    Utility.ShowDebugLog("On Process:" + cmd + ",Data:" + SFSDataModelFactory.GetSfsObjectString(currentCommand.sfsObject));

                    // currentCommand stays set after the handler returns. The queue waits until it
                    // is set to null or a refresh arrives.
                    cmdProccess.Invoke(currentCommand.sfsObject);
                }
                else
                {
                    currentCommand = null;
                }

            }
        }
        else//Nếu lệnh hiện tại khác null thì cần check timeout xử lý lệnh không
        {
            // The limit is 5 seconds, or 20 when the current command is FINISHGAME. For example, a
            // FINISHGAME current for 21 seconds triggers a refresh request.
            if (((System.DateTime.Now - currentCommandTime).TotalSeconds) >= TIME_REFRESH + ((currentCommand.command == (byte)GamePlayCommand.FINISHGAME)?15:0))
            {

                RequestRefreshGame();
                //Nếu timeout thì gửi yêu cầu Refresh game
            }
        }
    }

    /// <summary>
    /// Posts the logged-in username and copies the money field of the response into GameManager's
    /// userInfo, only if the request finished and returned data.
    /// </summary>
    private void getInfoUser()
	{
		Hashtable dataPost = new Hashtable() { { "username",Singleton<GameManager>.Instance.userInfo.username} };
		ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_ACCOUNT_INFO, null, (isDone, response, json) => {
			if (isDone && json[ServerWeb.DATA] != null) {
				Hashtable userInfo = json[ServerWeb.DATA] as Hashtable;
				UserInfo info = new UserInfo (userInfo);
				Singleton<GameManager>.Instance.userInfo.money = info.money;
			}
		}, dataPost);
	}

    /// <summary>
    /// Lấy người chơi đang thực hiện game hiện tại
    /// </summary>
    protected IPlayer currentPlayer
    {
        get
        {
            // Returns null if no player in the game has the logged-in username.
            return playersInGame.Find(x => x.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username);
        }
    }
    /// <summary>
    /// Danh sách người chơi trong game
    /// </summary>
    public List<IPlayer> playersInRoom
    {
        get
        {
            // Returns the live list, so changes by callers affect this controller's player list.
            return playersInGame;
        }
    }

    /// <summary>
    /// Command đang thực hiện
    /// </summary>
    protected CommandGamePlay currentCommand
    {
        set
        {
            _currentCommand = value;
            // Clearing the command also restarts the clock.
            if (value == null) {
                currentCommandTime = System.DateTime.Now;
			}
        }
        get
        {
            return _currentCommand;
        }
    }

    /// <summary>
    /// Subclasses fill registerCommandProcess here. Instance calls it once for each new instance.
    /// </summary>
    public abstract void RegisterCommandHandler();

    public void ClearPlayersInGame()
    {
        if (playersInGame != null)
            playersInGame.Clear();
    }
}
