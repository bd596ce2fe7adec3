/*
 * Account tab that shows the username, full name and email from userInfo and validates two forms
 * before sending them as Gate notifications: a password change (216u) and a name and email change
 * (217u). For Facebook logins the password inputs are disabled and the profile button does
 * nothing.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

public class Profile_General_TabView : UITabButton
{
	public InputField txtUserName;
	public InputField txtName;
	public InputField txtOldPass;
	public InputField txtNewPass;
	public InputField txtReNewPass;
	public InputField txtEmail;
	public Button btnChange;
	public Button btnChangePass;
	/// <summary>
	/// For Facebook logins, turns off the three password input components; Start also makes them
	/// non-interactable.
	/// </summary>
	public override void InitTab ()
	{
		if (Facebook.Unity.FB.IsLoggedIn) {
			this.txtOldPass.enabled = this.txtNewPass.enabled = this.txtReNewPass.enabled = false;
		}
	}
	public override void Start ()
	{
		base.Start ();
		if (this.txtEmail != null && this.txtName != null && this.txtUserName != null) {
			txtUserName.text = Singleton<GameManager>.Instance.userInfo.username;
			txtName.text =Singleton<GameManager>.Instance.userInfo.fullName;
			txtEmail.text = Singleton<GameManager>.Instance.userInfo.email;
		}
		if (Facebook.Unity.FB.IsLoggedIn) {
			this.txtOldPass.interactable = this.txtNewPass.interactable = this.txtReNewPass.interactable = false;
		}
		#region cb
		if (this.btnChangePass != null) {
			btnChangePass.onClick.AddListener (delegate() {
				// Does nothing when all three fields are empty. Once any field is filled, all
				// three must be, and the two new passwords must match exactly, case included.
				if ((!string.IsNullOrEmpty(this.txtOldPass.text)) || !(string.IsNullOrEmpty(this.txtNewPass.text)) || !(string.IsNullOrEmpty(this.txtReNewPass.text)) ) {
					Utility.ShowDebugLog("Not emty.....");
					if ((string.IsNullOrEmpty(this.txtOldPass.text)) || string.IsNullOrEmpty(this.txtNewPass.text) || string.IsNullOrEmpty(this.txtReNewPass.text)) {
						UIManager.Instance.ShowMessage ("Các trường không được để trống");
						return;
					}
					if (!this.txtNewPass.text.Equals(this.txtReNewPass.text)) {
						UIManager.Instance.ShowMessage("Mật khẩu mới không trùng nhau. Vui lòng kiểm tra lại!");
						return;
					}
					// The old password is not checked here; the three texts go out untrimmed as
					// notification 216u.
					Gate.instance.sendNotification(216u, new object[] {txtOldPass.text, txtNewPass.text, txtReNewPass.text});
				}
			});
		}
		if (this.btnChange != null) {
			btnChange.onClick.AddListener (delegate() {
				// Facebook logins cannot change profile data, so the click does nothing.
				if (!Facebook.Unity.FB.IsLoggedIn) {
					if (!(string.IsNullOrEmpty(this.txtName.text)) && !(string.IsNullOrEmpty(this.txtEmail.text))){
						string[] arr = txtName.text.Split(new string[]{" "}, System.StringSplitOptions.RemoveEmptyEntries);
						// The name needs at least two words: "An" is rejected, while "Le  An"
						// passes.
						if (arr.Length<2) {
							UIManager.Instance.ShowMessage("Nhập lại họ tên!");
							return;
						}
						if (!Utility.Input.IsEmail(txtEmail.text)){
							UIManager.Instance.ShowMessage("Nhập lại email!");
							return;
						}
						// Sends 217u only if the name or email differs from userInfo; the
						// comparison uses the untrimmed text, while the trimmed values are sent.
						if (!txtName.text.Equals(Singleton<GameManager>.Instance.userInfo.fullName) || !txtEmail.text.Equals(Singleton<GameManager>.Instance.userInfo.email)) {
							Gate.instance.sendNotification(217u, new object[] {txtName.text.Trim(), txtEmail.text.Trim()});
						}
					}else{
						UIManager.Instance.ShowMessage("Nhập lại thông tin!");
					}
				}


			});
		}
		#endregion
	}

	public override void SetDataTab (IDictionary data)
	{

	}
}
