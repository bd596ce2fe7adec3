/*
 * List row for one game server. SetData stores the model, shows its name and reveals the selection
 * image for the current server. Clicking a non-current server sends notification 250 with its
 * model, which ServerListMediator turns into a server change.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;

public class ServerGameItem : MonoBehaviour {
    public Text txtName;
    public Image imgSelected;
    private ServerGameModel model;
	void Start () {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if(model == null)
            {
                UIManager.Instance.ShowMessage("Server Game đang bận. Vui lòng chọn server khác!");
                return;
            }
            if (!model.isCurrent)
            {
                Gate.instance.sendNotification(250, model);
            }
        });
	}
	
	public void SetData(ServerGameModel data)
    {
        model = data;
        txtName.text = data.serverName;

        if(data.isCurrent)
        {
            imgSelected.gameObject.SetActive(true);
        }
    }

}
