using UnityEngine;

public class HDView : MonoBehaviour
{
    
    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
    }
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }
}
