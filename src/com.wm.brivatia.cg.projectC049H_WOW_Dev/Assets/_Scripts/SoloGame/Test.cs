using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bàn thử kéo thả bài: các lá đang chọn và thứ tự các lá.
/// </summary>
public class Test : MonoBehaviour
{
    public static Test instance;

    public List<GameObject> lstSelectCard = new List<GameObject>();
    public List<GameObject> lstCard = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }
}
