/*
 * Builds typed models from SmartFox SFSObject payloads by turning the object into JSON with ToJson
 * and deserialising that text with Json.NET. The dictionary overload looks up a key, casts its
 * value to SFSObject and takes the same path, returning default(T) when the key is absent. The
 * private flatten helpers recursively convert an SFSObject tree into nested Dictionary and List
 * values. Object2Json serialises such a map with Json.NET.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using Sfs2X.Util;
using Sfs2X.Entities.Variables;
using Sfs2X.Logging;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

public class SFSDataModelFactory
{
    public static T CreateDataModel<T>(ISFSObject obj)
    {
        // The ToJson text feeds the string overload, so the members of T must match the SFSObject
        // keys as Json.NET maps them.
        return CreateDataModel<T>(GetSfsObjectString(obj));

    }

    public static T CreateDataModel<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);

    }

    public static T CreateDataModel<T>(IDictionary dictionary, string key)
    {
        // A missing key gives default(T) instead of an exception: null for reference types, zero
        // or false for value types.
        if (!dictionary.Contains(key))
        {
            return default(T);
        }
        // A present key whose value is not an SFSObject throws InvalidCastException here. A null
        // value becomes null and then fails on ToJson with NullReferenceException.
        SFSObject sfsObj = (SFSObject)dictionary[key];
        return CreateDataModel<T>(sfsObj);
    }

    public static string GetSfsObjectString(ISFSObject obj)
    {
        return obj.ToJson();
    }

    private static string Object2Json(Dictionary<string, object> map)
    {


        return JsonConvert.SerializeObject(map);
    }

    /// <summary>
    /// Returns a new map that flattenObject fills recursively.
    /// </summary>
    private static Dictionary<string, object> flatten(ISFSObject obj)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        flattenObject(data, obj);
        return data;

    }

    private static void flattenObject(Dictionary<string, object> map, ISFSObject sfsObj)
    {

        // Parse the SFSObject
        foreach (string key in sfsObj.GetKeys())
        {

            // Get element in key/value pair
            SFSDataWrapper data = sfsObj.GetData(key);

            // Nested objects become Dictionary entries and nested arrays become List entries, and
            // recursion continues until only simple values remain. For example, {a:1, b:{c:[2,3]}}
            // becomes a→1, b→Dictionary{c→List[2,3]}.
            if (data.Type == (int)SFSDataType.SFS_OBJECT)
            {
                // Add a new Object
                Dictionary<string, object> objData = new Dictionary<string, object>();
                // The child dictionary is added before it is filled, so the recursive call fills
                // it in place.
                map.Add(key, objData);

                // Parse nested SFSObject
                flattenObject(objData, (ISFSObject)data.Data);
            }
            else if (data.Type == (int)SFSDataType.SFS_ARRAY)
            {
                // Add a new Array
                List<object> arrData = new List<object>();
                map.Add(key, arrData);

                // Parse nested SFSArray
                flattenArray(arrData, (ISFSArray)data.Data);
            }
            else
            {
                // Convert simple data types directly
                map.Add(key, data.Data);
            }
        }
    }
    /// <summary>
    /// Walks indices 0 to Size()-1, which keeps the element order; an empty array leaves the list
    /// empty.
    /// </summary>
    private static void flattenArray(List<object> list, ISFSArray sfsArray)
    {

        // Parse the SFSArray
        for (int i = 0; i < sfsArray.Size(); i++)
        {

            // Get element at index
            SFSDataWrapper data = sfsArray.GetWrappedElementAt(i);

            // Uses the same three-way split as flattenObject, but appends each converted child to
            // the list instead of storing it under a key.
            if (data.Type == (int)SFSDataType.SFS_OBJECT)
            {
                // Add a new Object
                Dictionary<string, object> objData = new Dictionary<string, object>();
                list.Add(objData);

                // Parse nested SFSObject
                flattenObject(objData, (ISFSObject)data.Data);
            }
            else if (data.Type == (int)SFSDataType.SFS_ARRAY)
            {
                // Add a new Array
                List<object> arrData = new List<object>();
                list.Add(arrData);

                // Parse nested SFSArray
                flattenArray(arrData, (ISFSArray)data.Data);
            }
            else
            {
                // Convert simple data types directly
                list.Add(data.Data);
            }
        }
    }
}
