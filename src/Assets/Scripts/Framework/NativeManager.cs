/*
 * Routes mail sending and image picking through one singleton, where picks start on UM_Camera and
 * each result returns through OnImgPick to EventDispatcher.OnImage.
 */
using UnityEngine;

public class NativeManager : Singleton<NativeManager> {
    
	
    public void showSMSComposer(string[] recipients, string body)
	{
	}
	
	public void showMailComposer(string toAddress, string subject, string body)
	{
        // UM_ShareUtility takes subject and body before the recipient, the reverse of this
        // method's order.
        UM_ShareUtility.SendMail(subject, body, toAddress);
	}
	
	public bool IsSMSAvailable()
	{
        return true;
	}
    
    
    public void GetImageFromGallery()
    {
        UM_Camera.Instance.GetImageFromGallery();
    }
    
    public void GetImageFromCamera()
    {
        UM_Camera.Instance.GetImageFromCamera();
    }
    private void Awake()
    {
        // The handler added here is removed in OnDestroy, so a destroyed instance no longer
        // forwards picks.
        UM_Camera.Instance.OnImagePicked += OnImgPick;
    }
    
    private void OnImgPick(UM_ImagePickResult result) {
        ManagerSingleton<EventDispatcher>.Instance.OnImage(result);
    }
    public override void OnDestroy ()
    {
        UM_Camera.Instance.OnImagePicked -= OnImgPick;
        base.OnDestroy ();
    }
	public bool IsEmailAvailable()
	{
        return true;
	}

    
}
