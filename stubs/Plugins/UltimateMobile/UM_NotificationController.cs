// Stand-in for Ultimate Mobile's UM_NotificationController (no phone here): local notifications are held in a list
// as the phone would hold them until cancelled; the push id request answers a frame later with a registration id
// made on this machine (no push service here).
using System;
using System.Collections.Generic;

public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
    public static event Action<UM_PushRegistrationResult> OnPushIdLoadResult;

    readonly List<UM_LocalNotification> scheduled = new List<UM_LocalNotification>();
    int lastId;

    // The local notifications waiting to be shown.
    public IList<UM_LocalNotification> ScheduledNotifications
    {
        get { return scheduled.AsReadOnly(); }
    }

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        lastId++;
        scheduled.Add(new UM_LocalNotification(lastId, title, message, seconds));
        return lastId;
    }

    public void CancelAllLocalNotifications()
    {
        scheduled.Clear();
    }

    public void RetrieveDevicePushId()
    {
        NativeAnswers.NextFrame(() =>
        {
            if (OnPushIdLoadResult != null)
            {
                OnPushIdLoadResult(new UM_PushRegistrationResult(true, Guid.NewGuid().ToString("N")));
            }
        });
    }
}

public class UM_LocalNotification
{
    public UM_LocalNotification(int id, string title, string message, int seconds)
    {
        Id = id;
        Title = title;
        Message = message;
        Seconds = seconds;
    }

    public int Id { get; private set; }

    public string Title { get; private set; }

    public string Message { get; private set; }

    public int Seconds { get; private set; }
}

public class UM_PushRegistrationResult
{
    public UM_PushRegistrationResult(bool succeeded, string deviceId)
    {
        IsSucceeded = succeeded;
        this.deviceId = deviceId;
    }

    public bool IsSucceeded { get; private set; }

    public string deviceId { get; private set; }
}
