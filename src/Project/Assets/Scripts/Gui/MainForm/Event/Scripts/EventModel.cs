using System;

/// <summary>
/// Một sự kiện (URL_EVENT).
/// </summary>
public class EventModel
{
    public string event_id { get; set; }
    public string subject { get; set; }
    public string content { get; set; }
    public string event_type { get; set; }
    public DateTime created_time { get; set; }
}
