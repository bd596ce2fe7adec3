using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One transfer history row. DaiLyView fills these text fields directly after instantiating it.
/// </summary>
public class LichSuChuyenTienItem : MonoBehaviour {
    public Text txtDate;
    public Text txtSotien;
    public Text txtTaiKhoan;
    public Text txtGhiChu;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
