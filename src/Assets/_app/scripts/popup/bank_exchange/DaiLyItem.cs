/*
 * Shows one agent row: setData copies a DaiLyModel's fields into the labels and keeps the model
 * and Facebook link, and the buttons wired in Start read them on click. One button opens the link,
 * and the other sends SHOW_TRANSFER with the agent's username through Gate.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DaiLyItem : MonoBehaviour {
    public Text txtStt;
    public Text txtDaiLy;
    public Text txtNickName;
    public Text txtSDT;
    public Text txtDiaChi;
    public Button btnFacebook;
    public Button btnChuyenKhoan;
    private string url_fb;
    private DaiLyModel model;
	// Use this for initialization
	void Start () {
        btnFacebook.onClick.AddListener(() => { Application.OpenURL(url_fb); });
        // The lambda reads model when clicked, not when added, so setData must have run before
        // this button is pressed.
        btnChuyenKhoan.onClick.AddListener(() => { Gate.instance.sendNotification(NotifyConst.SHOW_TRANSFER, model.username); });
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void setData(int index,DaiLyModel dailyModel)
    {
        this.model = dailyModel;
        txtStt.text = index.ToString();
        txtDaiLy.text = model.display_name;
        txtNickName.text = model.username;
        txtSDT.text = model.mobile;
        txtDiaChi.text = model.address;
        url_fb = model.fb_url;
        // This only ever turns the Facebook button on and never hides it, so it is shown whenever
        // the link is non-empty.
        if(!url_fb.Equals(string.Empty))
        {
            btnFacebook.gameObject.SetActive(true);
        }
    }
}
