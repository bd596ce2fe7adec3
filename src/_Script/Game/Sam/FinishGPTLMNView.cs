/*
 * Builds a result window. Awake registers its mediator and wires both buttons to close the result
 * window, and ShowData spawns one row per summary entry under the grid.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MVC.entrance.gate;
using Sfs2X.Entities.Variables;
using UnityEngine.UI;
public class FinishGPTLMNView : MonoBehaviour
{

    public GameObject grid;
    public GameObject itemPlayer;
    public Button btnExit;
    public Button btnOk;
    private void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        Gate.instance.registerMediator(new FinishGPTLMNMediator(this));
        btnExit.onClick.AddListener(() =>
        {
            OnClick();
        });
        btnOk.onClick.AddListener(() =>
        {
            OnClick();
        });
    }
    void OnDestroy()
    {
        // Unregisters by the constant mediator ID rather than by the instance created in Awake.
        Gate.instance.removeMediator(Constant.MEDIATORID_FINISHGPTLMN);
        
    }
    private void Start()
    {

    }
    void OnClick()
    {
        UIManager.Instance.closeWindow(Constant.UI_RESULT_TLMN, true);

    }
    public void ShowData(FinishTLMNModel model)
    {
        // Rows are appended to the grid without clearing earlier children. Every row receives its
        // own summary along with the shared actions array and the whole model.
        for (int i = 0; i < model.result.summary.Length; i++)
        {
            SummaryTLMN sum = model.result.summary[i];
            GameObject itmPlayer = GameObject.Instantiate(itemPlayer);
            itmPlayer.transform.SetParent(grid.transform);
            // SetParent keeps world scale by default, so the local scale is reset to 1 to size the
            // row relative to the grid.
            itmPlayer.transform.localScale = new Vector3(1, 1, 1);
            itmPlayer.GetComponent<ResultItem>().txtDetails.gameObject.SetActive(false);

            itmPlayer.GetComponent<ResultItem>().SetValue(model.result.summary[i], model.result.actions, model);
        }
    }
    
}
