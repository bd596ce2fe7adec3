using UnityEngine;
using MVC.entrance.gate;
using LitJson;
using Sfs2X;

public class UiModel
{
    public UiItem[] UI { get; set; }

}
