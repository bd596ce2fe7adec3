/// <summary>
/// Danh sách game server gửi về Hall (LOBBY_GET_HALL, LOBBY_GET_HALL_NEW).
/// </summary>
public class HallModel
{
    public HallRoomModel[] rooms { get; set; }
}
