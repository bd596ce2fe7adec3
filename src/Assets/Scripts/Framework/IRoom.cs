using System;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;

/// <summary>
/// Phòng hiện tại (màn chơi) nhận các sự kiện SmartFox từ GameManager.
/// </summary>
public interface IRoom : IDisposable
{
    List<IPlayer> playersInRoom { get; }
    void OnEventHandler(BaseEvent evt);
    void OnJoinZoom(Room room);
}
