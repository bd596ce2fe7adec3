/*
 * Serializable holder for a name, an icon string and an untyped sub-type list.
 */
using System;
using System.Collections;
[Serializable]
public class TopType{

    public ArrayList subType;
    public String name;
    public String icon;
}
