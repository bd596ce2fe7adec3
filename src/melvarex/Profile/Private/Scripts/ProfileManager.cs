/*
 * Handles the profile's side effects. It picks images through the UM_Camera singleton and hands
 * them on as Gate notification 269u, keeps a PlayerPrefs cache of avatar PNGs keyed by DateTime
 * and broadcasts it as 214u, and posts forms through ServerWeb.HttpSimpleAuthentication for avatar
 * upload, password change, info update, activation mail and SMS template. Each response callback
 * treats status "1" as success and reports through UIManager. ImgAvatarChose must be set before
 * AvatarSelect posts it, and chosen_avatar must be set before a successful upload can cache it.
 * ChangePassword parks the new password in PlayerPrefs so that OnChangePass can promote it.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using Sfs2X.Util;
using MVC.entrance.gate;
using MVC.interfaces;

public class ProfileManager : ManagerSingleton<ProfileManager>{
	/// <summary>
	/// Its texture and dateCreated are used after a successful upload. SetAvatar reads its
	/// dateCreated, so it must be set before SetAvatar runs.
	/// </summary>
	public AvatarItem chosen_avatar;
	/// <summary>
	/// Texture posted by AvatarSelect, which casts it and PNG-encodes it, so it must be a readable
	/// Texture2D. ProfileView.AddAvatar sets it.
	/// </summary>
	public Texture ImgAvatarChose;
	/// <summary>
	/// Holds the last cache dictionary produced by SetAvatar.
	/// </summary>
	Dictionary<System.DateTime, byte[]> avatarStore = new Dictionary<System.DateTime, byte[]> ();
	/// <summary>
	/// Subscribes to UM_Camera's pick and save events, so the results of PickImageFromAlbum and
	/// PickImageFromCamera come back through OnImagePicked.
	/// </summary>
	public ProfileManager(){
		SA_Singleton< UM_Camera >.Instance.OnImagePicked += OnImagePicked;
		SA_Singleton< UM_Camera >.Instance.OnImageSaved   += OnImageSaved;
	}
	/// <summary>
	/// Only a failed save or a null path leads to a message; a successful save shows nothing.
	/// </summary>
	void OnImageSaved(UM_ImageSaveResult result) {
		if(result.IsSucceeded && result.imagePath != null) {
		} else {
			UIManager.Instance.ShowMessage("Không chọn được ảnh!");
		}
	}
	/// <summary>
	/// A picked image goes out as notification 269u with the texture as payload; a failure or a
	/// null image shows an error instead.
	/// </summary>
	void OnImagePicked(UM_ImagePickResult result) {
		if(result.IsSucceeded && result.image != null) {
			Gate.instance.sendNotification(269u, result.image);
		} else {
			UIManager.Instance.ShowMessage("Chọn ảnh không thành công");
		}
	}
	/// <summary>
	/// Sends a given texture down the same 269u path as a real pick, without the camera plugin.
	/// </summary>
	public void OnImagePickedTest(Texture2D texture){
        Gate.instance.sendNotification(269u, texture);
	}
	/// <summary>
	/// Handles the avatar upload reply, closing the waiting overlay first whatever the outcome.
	/// </summary>
	private void OnChangeAvatar(bool isDone, WWW response, IDictionary json){
		UIManager.Instance.closeWaitting ();
		if (isDone) {
			// Status "1" is success: the texture of chosen_avatar, if any, is broadcast and
			// cached, and the server's DATA value becomes userInfo.avatar.
			if (json ["status"].ToString () == "1") {
				if (chosen_avatar != null) {
					EventDispatcher.Instance.OnChangeAvatar ((Texture2D)chosen_avatar.img.texture);
					SetAvatar ((Texture2D)chosen_avatar.img.texture);
				}
				if (json.Contains(ServerWeb.DATA)){
					Singleton<GameManager>.Instance.userInfo.avatar = json[ServerWeb.DATA].ToString();
				}
			}
			// A server MSG is always shown; the local fallback text appears only when no
			// ui_message window is already open, so it does not stack on an existing message.
			if (json.Contains(ServerWeb.MSG)){
				UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
			}else{
				if (!UIManager.Instance.isWindowOpen("ui_message")) {
					if (json["status"].ToString() == "1") {
				    	UIManager.Instance.ShowMessage("Thay đổi thông tin thành công!");
					}else{
						UIManager.Instance.ShowMessage("Thay đổi thông tin không thành công!");
					}
				}
			}
		} else {
			// isDone false means the request itself failed, and json is not read on this path.
			UIManager.Instance.ShowMessage("Thay đổi không thành công, hãy chọn avatar khác!");
		}
	}

	public void PickImageFromAlbum(){
		SA_Singleton<UM_Camera>.Instance.GetImageFromGallery();
	}
	public void PickImageFromCamera(){
		SA_Singleton<UM_Camera>.Instance.GetImageFromCamera();
	}
	/// <summary>
	/// Reads the cached avatars from PlayerPrefs as JSON, or starts from an empty dictionary when
	/// none are stored, and sends the result as 214u.
	/// </summary>
	public void LoadAvatar(){
		Dictionary<System.DateTime, byte[]> avatarCache = new Dictionary<System.DateTime, byte[]> ();
		if (PlayerPrefs.HasKey (Fields.Cache.LIST_AVATAR)) {
			avatarCache = JsonConvert.DeserializeObject<Dictionary<System.DateTime, byte[]>> (PlayerPrefs.GetString (Fields.Cache.LIST_AVATAR));
		}
		Gate.instance.sendNotification (214u, avatarCache);
	}
	/// <summary>
	/// Caches the texture as PNG under chosen_avatar.dateCreated and makes it the user's current
	/// avatar.
	/// </summary>
	public void SetAvatar(Texture2D texture){
		//nếu người dùng bấm cancle camera trên android thì texture null nên thoát ra
		if (texture == null) {
			return;
		}
		Dictionary<System.DateTime, byte[]> avatarCache = new Dictionary<System.DateTime, byte[]> ();
		if (PlayerPrefs.HasKey (Fields.Cache.LIST_AVATAR)) {
			avatarCache = JsonConvert.DeserializeObject<Dictionary<System.DateTime, byte[]>> (PlayerPrefs.GetString (Fields.Cache.LIST_AVATAR));
			//nếu dung lượng là 15 xóa item sớm nhất trong cache
			if (avatarCache.Count > 14) {
				// With more than 14 stored entries, the oldest is dropped so that the add below
				// keeps the cache at 15; for example, 15 dates become 14 and then 15 again. Only
				// one entry is removed per call.
				List<System.DateTime> keys = new List<System.DateTime> ();
				keys.AddRange (avatarCache.Keys);
				// DateTime sorts chronologically, so keys[0] is the earliest date.
				keys.Sort ();
				avatarCache.Remove (keys [0]);
			}
		}
		// A date that is already cached skips the add and both PlayerPrefs writes, so any eviction
		// made above is then kept only in memory.
		if (!avatarCache.ContainsKey(chosen_avatar.dateCreated)){
			avatarCache.Add (chosen_avatar.dateCreated, texture.EncodeToPNG ());
			PlayerPrefs.SetString (Fields.Cache.CURRENT_AVATAR, JsonConvert.SerializeObject (chosen_avatar.dateCreated));
			PlayerPrefs.SetString (Fields.Cache.LIST_AVATAR, JsonConvert.SerializeObject (avatarCache));
		}
		//cap nhat avatar so  avatar vua tao
		Singleton<GameManager>.Instance.userInfo.avatarTexture = texture;
		avatarStore = avatarCache;
		// Sends the in-memory cache, with any eviction applied, as notification 214u, the same
		// notification LoadAvatar uses.
		Gate.instance.sendNotification (214u, avatarCache);
	}
	/// <summary>
	/// Posts the username, access token and ImgAvatarChose as avatar.png; EncodeToPNG needs a
	/// readable Texture2D. The reply goes to OnChangeAvatar.
	/// </summary>
	public void AvatarSelect(){
		WWWForm form = new WWWForm ();
		form.AddField ("username", Singleton<GameManager>.Instance.userInfo.username);
		form.AddField("accesstoken",Singleton<GameManager>.Instance.userInfo.accessToken);
		form.AddBinaryData ("avatar", ((Texture2D)ImgAvatarChose).EncodeToPNG (), "avatar.png");
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_UPLOAD_AVATAR, form, OnChangeAvatar, new object[0]);
	}
	public void ChangePassword(string oldPass, string newPass, string reNewPass){
		// Stored before the request so that OnChangePass can copy it to SAVE_PASSWORD once the
		// server answers status "1"; only old_pass and new_pass are posted.
		PlayerPrefs.SetString (Fields.Cache.NEW_PASSWORD, newPass);
		WWWForm form = new WWWForm ();
		form.AddField ("username", Singleton<GameManager>.Instance.userInfo.username);
		form.AddField ("old_pass", oldPass);
		form.AddField("new_pass",newPass);
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_CHANGE_PASSWORD, form, OnChangePass, new object[0]);
	}
	/// <summary>
	/// Acts only when isDone is true and chooses its message with the same MSG-first rule as
	/// OnChangeAvatar. It closes no waiting overlay, since ChangePassword opens none.
	/// </summary>
	private void OnChangePass(bool isDone, WWW response, IDictionary json){
		if (isDone) {
			if (json ["status"].ToString () == "1") {
				//if password change success , now password is setted
				PlayerPrefs.SetString (Fields.Cache.SAVE_PASSWORD, PlayerPrefs.GetString (Fields.Cache.NEW_PASSWORD));
			}
			if (json.Contains(ServerWeb.MSG)){
				UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
			}else{
				if (!UIManager.Instance.isWindowOpen("ui_message")) {
					if (json["status"].ToString() == "1") {
						UIManager.Instance.ShowMessage("Thay đổi thông tin thành công!");
					}else{
						UIManager.Instance.ShowMessage("Thay đổi thông tin không thành công!");
					}
				}
			}
		}
	}
	/// <summary>
	/// Splits the full name into first and last name, updates userInfo and posts both with the
	/// email. A null or empty fullName returns before any request, and callers must pass at least
	/// one non-space word, as Profile_General_TabView does.
	/// </summary>
	public void ChangeInfo(string fullName, string email){
		if (string.IsNullOrEmpty (fullName)) {
			return;
		}
		// For example, "A  B C" gives arr {A, B, C}: the first name is A and the last name is "B
		// C", rejoined with single spaces. A single word leaves the last name empty.
		string[] arr = fullName.Split (new string[]{ " " },System.StringSplitOptions.RemoveEmptyEntries);
		// userInfo names change locally before the server replies, whatever the result.
		Singleton<GameManager>.Instance.userInfo.firstName = arr [0];
		Singleton<GameManager>.Instance.userInfo.lastname = arr.Length>1?string.Join(" ", arr, 1, arr.Length - 1):string.Empty;

		WWWForm form = new WWWForm ();
		form.AddField ("username", Singleton<GameManager>.Instance.userInfo.username);
		form.AddField("firstname",arr [0]);
		form.AddField("lastname",arr.Length>1?string.Join(" ", arr, 1, arr.Length - 1):string.Empty);
		form.AddField("email",email);
		form.AddField("accesstoken",Singleton<GameManager>.Instance.userInfo.accessToken);
		// The callback ignores isDone2 and goes by json: a null json or a status other than "1"
		// counts as failure, and the email is stored only on success. Nothing is shown while a
		// ui_message window is open.
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_UPDATE_INFO, form, delegate(bool isDone2, WWW response, IDictionary json) {
			if (!UIManager.Instance.isWindowOpen("ui_message")) {
				if (json != null) {
					if (json [ServerWeb.STATUS].ToString () == "1") {
						UIManager.Instance.ShowMessage("Thay đổi thông tin thành công!");
						Singleton<GameManager>.Instance.userInfo.email = email;
					}else{
						UIManager.Instance.ShowMessage("Thay đổi thông tin không thành công!");
					}
				} else {
					UIManager.Instance.ShowMessage("Thay đổi thông tin không thành công!");
				}
			}
		}, new object[0]);
	}
	/// <summary>
	/// Posts the username and token for an activation mail; the waiting overlay opened after the
	/// call is closed by OnActiveEmail.
	/// </summary>
	public void GetCodeActiveEmail(){
		WWWForm form = new WWWForm ();
		form.AddField ("username", Singleton<GameManager>.Instance.userInfo.username);
		form.AddField("accesstoken",Singleton<GameManager>.Instance.userInfo.accessToken);
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_GET_CODE_ACTIVE_EMAIL, form, OnActiveEmail, new object[0]);
		UIManager.Instance.showWaitting ();
	}
	/// <summary>
	/// On status "1" it confirms the mail and sends notification 267u; otherwise it shows the
	/// server MSG if present, else a fixed failure text.
	/// </summary>
	void OnActiveEmail(bool isDone, WWW response, IDictionary json) {
		UIManager.Instance.closeWaitting ();
		if (isDone) {
			if (json [ServerWeb.STATUS].ToString () == "1") {
				UIManager.Instance.ShowMessage ("Đã gửi thư kích hoạt đến email của bạn, hãy kiểm tra!");
				Gate.instance.sendNotification (267u);
			} else {
				UIManager.Instance.ShowMessage (json.Contains (ServerWeb.MSG) ? json [ServerWeb.MSG].ToString () : "Nhận mail kích hoạt thất bại!");
			}
		} else {
			UIManager.Instance.ShowMessage ("Thất bại!");
		}
	}

	/// <summary>
	/// Unlike the other requests, this one passes no form: the username and token travel in a
	/// Hashtable inside the args array.
	/// </summary>
	public void GetTempleSMS(){
		Hashtable ht = new Hashtable ();
		ht.Add ("username", Singleton<GameManager>.Instance.userInfo.username);
		ht.Add("accesstoken",Singleton<GameManager>.Instance.userInfo.accessToken);
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_GET_TEMPLE_SMS, null, OnGetTempleSMS, new object[]{ht});
		UIManager.Instance.showWaitting ();
	}
	void OnGetTempleSMS(bool isDone, WWW response, IDictionary json) {
		UIManager.Instance.closeWaitting ();
		if (isDone) {
			if (json [ServerWeb.STATUS].ToString () == "1") {
				if (json.Contains (ServerWeb.DATA)) {
					// DATA must be a Hashtable with "number" and "syntax" keys; any other type is
					// skipped without sending 264u.
					Hashtable hashTable = json [ServerWeb.DATA] as Hashtable;
					if (hashTable != null) {
						TempleSMSModel model = new TempleSMSModel ();
						model.number = hashTable ["number"].ToString ();
						model.syntax = hashTable ["syntax"].ToString ();		
						Gate.instance.sendNotification (264u, model);
					}
				}
				// Sent on every status "1", with or without DATA, and after any 264u.
				Gate.instance.sendNotification (268u);
			} else {
				UIManager.Instance.ShowMessage ("Thất bại!");
			}
		} else {
			UIManager.Instance.ShowMessage ("Thất bại!");
		}
	}
}
