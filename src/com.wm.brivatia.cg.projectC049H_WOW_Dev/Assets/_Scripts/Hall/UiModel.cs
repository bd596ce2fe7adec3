/*
 * Groups UiItem entries into one array.
 */
using UnityEngine;
using MVC.entrance.gate;
using Sfs2X;

public class UiModel
{
    public UiItem[] UI { get; set; }

}
