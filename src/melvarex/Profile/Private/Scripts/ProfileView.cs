/*
 * Profile tab that fills the avatar, name, money, xu, level, email, phone and VIP fields from
 * GameManager's userInfo and lets the user pick or confirm a new avatar. Awake subscribes to two
 * EventDispatcher events and registers a ProfileMediator; OnDestroy undoes both. User actions
 * leave as Gate notifications: 210u to pick an image, and 215u after confirming an avatar change.
 * SetAvatar, AddAvatar, ShowSendSMS, HideEmail and HideSMS are entry points for other code to
 * update the view.
 */
using System;
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class ProfileView : UITab {
	public RawImage avatar;
	public Button btnPickImageFromAlbum;
	public Text txtName;
	public Text txtXu;
	public Text txtMoney;
	public Text txtLevel;
	public Text txtEmail;
	public Text txtPhone;
	public Text txtVip;
	public Image level_percent;
	public Button btnSendMail;
	public Button btnSendSMS;
	public GameObject borderElse;
	public GameObject borderWP;
	public GameObject avatarItemPrefab;
	public Transform gridAvatar;

	public override string uiName {
		get { return "ui_profile"; }
	}
	//unity function
	void Awake(){
		// Both subscriptions are removed again in OnDestroy.
		ManagerSingleton<EventDispatcher>.Instance.EvtAvatarChange += OnAvatarChange;
		ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm +=  OnConfirmMessage;
		Gate.instance.registerMediator (new ProfileMediator(this));
		// Starts with the WP border hidden, and with the other border and the avatar parent's Mask
		// turned on.
		borderWP.SetActive (false);
		avatar.transform.parent.GetComponent<Mask> ().enabled = true;
		borderElse.SetActive (true);
	}
	public override void OnDestroy () {
		base.OnDestroy ();
		ManagerSingleton<EventDispatcher>.Instance.EvtAvatarChange -= OnAvatarChange;
		ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -=  OnConfirmMessage;
		// Removes the mediator registered under id 22u.
		Gate.instance.removeMediator (22u);
	}
	public override void Start () {
		base.Start ();
		// Only a cached avatarTexture replaces the image, so the scene's default image stays when
		// there is none.
		if (Singleton<GameManager>.Instance.userInfo.avatarTexture != null) {
			avatar.texture = Singleton<GameManager>.Instance.userInfo.avatarTexture;
		}
		level_percent.fillAmount = Singleton<GameManager>.Instance.userInfo.level_percent;
		txtMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);
		txtXu.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.xu);
		txtPhone.text = "SDT: " + Singleton<GameManager>.Instance.userInfo.mobile;
		// A full name of 0 or 1 characters falls back to the username; for example, "A" shows the
		// username.
		if (Singleton<GameManager>.Instance.userInfo.fullName.Length > 1) {
			txtName.text = Singleton<GameManager>.Instance.userInfo.fullName;
		}else{
			txtName.text = Singleton<GameManager>.Instance.userInfo.username;
		}
		string emailMsg = "Mail: " +Singleton<GameManager>.Instance.userInfo.email;
		// "Mail: " uses 6 of the 24 characters, so at most 18 characters of the address show
		// before "..."; a 20-character address gives 26 characters, which are cut to 24.
		if (emailMsg.Length > 24) {
			txtEmail.text = emailMsg.Substring(0, 24) + "...";
		}else{
			txtEmail.text = emailMsg;
		}
		txtVip.text = Singleton<GameManager>.Instance.userInfo.vip+ string.Empty;
		txtLevel.text = "LV: "+Singleton<GameManager>.Instance.userInfo.level.ToString ();
		// Only mobile and Windows Store players send 210u; every other platform gets a
		// not-supported message.
		btnPickImageFromAlbum.onClick.AddListener (delegate() {
			if (Application.platform == RuntimePlatform.Android
				|| Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.WP8Player
                || Application.platform == RuntimePlatform.WSAPlayerARM
                || Application.platform == RuntimePlatform.WSAPlayerX86
                || Application.platform == RuntimePlatform.WSAPlayerX64) {
				Gate.instance.sendNotification (210u);
			}
			else{
				UIManager.Instance.ShowMessage("Thiết bị của bạn không được hỗ trợ!");
			}
		});
	}
    private void OnAvatarChange(Texture _avatar){
		if (_avatar != null) {
			avatar.texture = _avatar;
		}
	}
	public override void DeActiveAll () {
		base.DeActiveAll ();
	}
	/// <summary>
	/// Rebuilds the avatar grid from a date-to-PNG cache, with the oldest date first. Destroy is
	/// deferred to the end of the frame, so the loop over gridAvatar is not disturbed.
	/// </summary>
	public void SetAvatar(Dictionary<DateTime, byte[]> avatarCache){
		List<DateTime> keys = new List<DateTime> (avatarCache.Keys);
		keys.Sort ();
		foreach (Transform child in gridAvatar) {
			Destroy (child.gameObject);
		}
		foreach (DateTime key in keys) {
			// The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded PNG.
			Texture2D texture = new Texture2D (2, 2);
			texture.LoadImage (avatarCache [key]);
			GameObject obj = Instantiate (avatarItemPrefab, gridAvatar);
			obj.GetComponent<AvatarItem> ().SetData (texture, key);
		}
	}
	/// <summary>
	/// Stores the texture as ProfileManager.ImgAvatarChose before showing the confirm dialog, since
	/// AvatarSelect posts that field.
	/// </summary>
	public void AddAvatar(Texture2D texture){
		ManagerSingleton<ProfileManager>.Instance.ImgAvatarChose = texture;
		UIManager.Instance.ShowConfirm (eDialogSureType.eThayAvatar, "Bạn muốn đổi avatar này?");
	}
	/// <summary>
	/// Opens the SMS composer prefilled with the syntax and with the number as the sole recipient,
	/// then shows the syntax as a message.
	/// </summary>
	public void ShowSendSMS(TempleSMSModel model){
		SA_Singleton<UM_Composer>.Instance.showSMSComposer(model.syntax, new string[]{model.number});
		UIManager.Instance.ShowMessage ("Cú pháp kích hoạt tài khoản qua SMS: KH tentaikhoan gửi tới " + model.number);
	}
	/// <summary>
	/// Disables the button rather than hiding it.
	/// </summary>
	public void HideEmail(){
		btnSendMail.interactable = false;
	}
	public void HideSMS(){
		btnSendSMS.interactable = false;
	}
	/// <summary>
	/// EventDialogConfirm fires for any dialog; only eThayAvatar sends 215u and shows the waiting
	/// overlay.
	/// </summary>
	void OnConfirmMessage(eDialogSureType type){
		if (type == eDialogSureType.eThayAvatar) {
			Gate.instance.sendNotification(215u);
			UIManager.Instance.showWaitting();
		}
	}
}
