using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component does nothing at runtime.
/// </summary>
public class D2RRLq1mVCh : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
