/// <summary>
/// Nhóm phòng (GroupId) của các bàn chơi nhanh (zoom) và bàn bạc.
/// </summary>
public enum EGameType
{
    Zoom2 = 7,
    Zoom3 = 8,
    Zoom4 = 9,
    Silver = 11
}
