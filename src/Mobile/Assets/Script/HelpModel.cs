/*
 * Holds one help entry as three string properties: an id, a subject and the content.
 */
using UnityEngine;

public class HelpModel
{

    public string help_id
    {
        get;
        set;
    }

    public string subject
    {
        get;
        set;
    }

    public string content
    {
        get;
        set;
    }
}
