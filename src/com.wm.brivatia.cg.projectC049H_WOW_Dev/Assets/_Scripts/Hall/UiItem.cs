/*
 * Describes one UI element by its name, source, position and parent, all held as strings.
 */
using UnityEngine;
using MVC.entrance.gate;
using Sfs2X;

public class UiItem
{
    public string Name { get; set; }

    public string Source { get; set; }

    public string Position { get; set; }

    public string Parent { get; set; }
   
}
