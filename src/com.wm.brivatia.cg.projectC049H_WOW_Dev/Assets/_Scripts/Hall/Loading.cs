using UnityEngine;

/// <summary>
/// Biểu tượng đang tải trên một bàn cược (hình vẽ của prefab).
/// </summary>
public class Loading : MonoBehaviour
{
}
