/*
 * Shows the server list popup. Awake registers a ServerListMediator under id 28, and OnDestroy
 * removes it by the same id. Start clones serverItem once per entry in GameManager's serverList,
 * fills each clone through ServerGameItem.SetData and places it beside the template under the same
 * parent. An empty list creates no items.
 */
using MVC.entrance.gate;
using System.Collections.Generic;
using MVC.interfaces;
using UnityEngine;

public class ServerListView : PopupBase
{
    public GameObject serverItem;

    public override string uiName
    {
        get
        {
            return "ui_server_list";
        }
    }

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        Gate.instance.registerMediator(new ServerListMediator(this, 28));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(28);
    }

    public override void Start()
    {
        base.Start();
        DisplayData();
    }

    private void DisplayData()
    {
        List<ServerGameModel> lst = Singleton<GameManager>.Instance.serverList;
        foreach (ServerGameModel server in lst)
        {
            GameObject item = GameObject.Instantiate(serverItem);
            item.GetComponent<ServerGameItem>().SetData(server);
            item.transform.SetParent(serverItem.transform.parent);
            // SetParent keeps world scale by default, so local scale is reset to one after
            // reparenting.
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.SetActive(true);
        }
    }
}
