/*
 * Holds one inbox message with its sender, recipient, subject, body, creation time and read state.
 */
using System;
using UnityEngine;

public class MessageModel
{
    public string msgid { get; set; }
    public string subject { get; set; }
    public string from { get; set; }
    public string to { get; set; }
    public string body { get; set; }
    public DateTime created_time { get; set; }
    public bool isRead { get; set; }
}
