using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;
using MVC.entrance.gate;

public class Profile_Avatar_TabView : UITabButton
{
    /// <summary>
    /// Phần xử lý show nội dung tab
    /// </summary>
    public override void InitTab()
    {
        Gate.instance.sendNotification(213);
    }

    public override void SetDataTab(IDictionary data)
    {
    }

    void Awake()
    {
    }
}
