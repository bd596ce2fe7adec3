using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles a lottery-type button. A click sends the component itself as a SELECT_TYPE_XO_SO
/// notification, so handlers can read its type and text fields.
/// </summary>
public class ButtonXoSo : MonoBehaviour
{
    public GameObject bgChon;
    public XoSoType type;
    public Text txtType;
    public Text txtRatio;

    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            Gate.instance.sendNotification(XoSoCommand.SELECT_TYPE_XO_SO, this);
        });
    }

    void Update()
    {
    }
}
