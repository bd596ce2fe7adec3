// Stand-in for the SmartFox client library's SmartFox client (library not available here). No socket: Connect and Send
// go to the in-process stand-in server (GameServer). As in the real library in thread-safe mode, the server's answers are
// queued and reach the listeners only when ProcessEvents is called (NetworkEngine.Update calls it each frame).
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private readonly List<BaseEvent> queue = new List<BaseEvent>();
        private bool lagMonitor;
        private int lagInterval;
        private DateTime nextPing;

        public SmartFox()
        {
            ThreadSafeMode = true;
            Logger = new Logger();
            JoinedRooms = new List<Room>();
        }

        // True: events wait for ProcessEvents. False: they are dispatched as soon as the server sends them.
        public bool ThreadSafeMode { get; set; }

        public bool IsConnected { get; internal set; }

        public ConfigData Config { get; private set; }

        public string CurrentZone { get; internal set; }

        public User MySelf { get; internal set; }

        public Room LastJoinedRoom { get; internal set; }

        public List<Room> JoinedRooms { get; private set; }

        public Logger Logger { get; private set; }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (listeners)
            {
                List<EventListenerDelegate> list;
                if (!listeners.TryGetValue(eventType, out list)) listeners[eventType] = list = new List<EventListenerDelegate>();
                list.Add(listener);
            }
        }

        public void RemoveEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (listeners)
            {
                List<EventListenerDelegate> list;
                if (listeners.TryGetValue(eventType, out list)) list.Remove(listener);
            }
        }

        public void RemoveAllEventListeners()
        {
            lock (listeners)
            {
                listeners.Clear();
            }
        }

        public void Connect(ConfigData config)
        {
            if (IsConnected)
            {
                Logger.Warn("Already connected");
                return;
            }
            Config = config ?? new ConfigData();
            Logger.Debug("Connecting to " + Config.Host + ":" + Config.Port + " (the in-process stand-in server)");
            GameServer.Connect(this);
        }

        public void Connect(string host, int port)
        {
            ConfigData config = new ConfigData();
            config.Host = host;
            config.Port = port;
            config.Zone = Config == null ? null : Config.Zone;
            Connect(config);
        }

        public void Disconnect()
        {
            if (IsConnected) GameServer.Drop(this, ClientDisconnectionReason.MANUAL);
        }

        public void Send(IRequest request)
        {
            if (!IsConnected)
            {
                Logger.Warn("You are not connected. Request cannot be sent: " + request.GetType().Name);
                return;
            }
            GameServer.Receive(this, request);
        }

        // While on and connected, a PING_PONG event {lagValue} every interval seconds of real time (the lag is 0 in process).
        public void EnableLagMonitor(bool enabled, int interval, int queueSize)
        {
            lagMonitor = enabled;
            lagInterval = Math.Max(1, interval);
            nextPing = DateTime.UtcNow.AddSeconds(lagInterval);
        }

        public void EnableLagMonitor(bool enabled, int interval)
        {
            EnableLagMonitor(enabled, interval, 10);
        }

        public void EnableLagMonitor(bool enabled)
        {
            EnableLagMonitor(enabled, 4, 10);
        }

        // Delivers the queued events, in order, to their listeners.
        public void ProcessEvents()
        {
            if (lagMonitor && IsConnected && DateTime.UtcNow >= nextPing)
            {
                nextPing = DateTime.UtcNow.AddSeconds(lagInterval);
                Hashtable args = new Hashtable();
                args["lagValue"] = 0;
                Dispatch(new SFSEvent(SFSEvent.PING_PONG, args));
            }
            BaseEvent[] events;
            lock (queue)
            {
                events = queue.ToArray();
                queue.Clear();
            }
            for (int i = 0; i < events.Length; i++)
            {
                try
                {
                    Deliver(events[i]);
                }
                catch (Exception ex)
                {
                    // Keep the events not yet delivered for the next call, and let the caller see the listener's error.
                    lock (queue)
                    {
                        queue.InsertRange(0, new ArraySegment<BaseEvent>(events, i + 1, events.Length - i - 1));
                    }
                    throw new Exception("Error dispatching event " + events[i].Type + ": " + ex.Message, ex);
                }
            }
        }

        // Called by the stand-in server: an event for this client.
        internal void Dispatch(BaseEvent evt)
        {
            evt.Target = this;
            if (!ThreadSafeMode)
            {
                Deliver(evt);
                return;
            }
            lock (queue)
            {
                queue.Add(evt);
            }
        }

        private void Deliver(BaseEvent evt)
        {
            EventListenerDelegate[] targets;
            lock (listeners)
            {
                List<EventListenerDelegate> list;
                if (!listeners.TryGetValue(evt.Type, out list)) return;
                targets = list.ToArray();
            }
            foreach (EventListenerDelegate listener in targets)
            {
                listener(evt);
            }
        }
    }
}
