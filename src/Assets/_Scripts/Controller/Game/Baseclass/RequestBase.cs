/*
 * Builds an SFSObject from a request by reflecting over the public properties of its runtime type,
 * so a subclass only has to declare properties for them to be written by name. getSFSObject
 * creates a new SFSObject on each call and hands it, with the property list, to addProperty.
 * addProperty writes each non-null property under its own name, using the Put method that matches
 * the property's declared type. An object[] property is not written under its own name; it is read
 * as alternating key/value entries, and each value is put under its key according to the value's
 * runtime type.
 */
using System.Reflection;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using UnityEngine;

/// <summary>
/// The class has no state of its own besides param, so every key in the result comes from public
/// properties, including those that subclasses declare.
/// </summary>
public abstract class RequestBase : IClientRequest
{
    protected RequestBase()
    {
    }

    /// <summary>
    /// This is read like any other object[] property: even indices hold string keys and each
    /// following entry holds that key's value. For example, {"seat", 3} writes an int under "seat",
    /// and "param" itself is never a key.
    /// </summary>
    public virtual object[] param { get; set; }

    /// <summary>
    /// Each call builds and returns a new SFSObject, so changes made to one result never reach a
    /// later one.
    /// </summary>
    public SFSObject getSFSObject()
    {
        return GetSFSObject();
    }

    private SFSObject GetSFSObject()
    {
        SFSObject obj = SFSObject.NewInstance();
        // GetType() returns the runtime subclass, so properties declared on derived types are
        // included as well as those of RequestBase.
        addProperty(obj, GetType().GetProperties());
        return obj;
    }


    public void addProperty(SFSObject obj, PropertyInfo[] propertyInfos)
    {
        // A type with no public properties yields an empty SFSObject.
        if (propertyInfos.Length <= 0) return;
        foreach (var info in propertyInfos)
        {
            var key = info.Name;
            var o = info.GetValue(this, null);
            // A null reference property is left out rather than written as an empty entry.
            // Value-type properties come back boxed, so they never hit this and are always
            // written, even when they hold 0.
            if (o == null)
                continue;
            if (info.PropertyType == typeof(object[]))
            {
                var pairs = (object[]) o;
                // An empty pair array adds no keys.
                if (pairs.Length == 0)
                    continue;
                // The loop steps by two, so i is always a key index and i + 1 its value. A key
                // that is not a string makes the cast below throw.
                for (var i = 0; i < pairs.Length; i += 2)
                {
                    var subKey = (string) pairs[i];
                    var value = pairs[i + 1];
                    // Matching uses the exact runtime type of the value. A value of any type not
                    // listed here, such as a boxed enum or a List, is skipped without a log,
                    // unlike an unmatched top-level property.
                    if (value.GetType() == typeof(int))
                    {
                        obj.PutInt(subKey, (int) value);
                    }
                    else if (value.GetType() == typeof(int[]))
                    {
                        obj.PutIntArray(subKey, (int[]) value);
                    }
                    else if (value.GetType() == typeof(string))
                    {
                        obj.PutUtfString(subKey, (string) value);
                    }
                    else if (value.GetType() == typeof(string[]))
                    {
                        obj.PutUtfStringArray(subKey, (string[]) value);
                    }
                    else if (value.GetType() == typeof(bool))
                    {
                        obj.PutBool(subKey, (bool) value);
                    }
                    else if (value.GetType() == typeof(bool[]))
                    {
                        obj.PutBoolArray(subKey, (bool[]) value);
                    }
                    else if (value.GetType() == typeof(float))
                    {
                        obj.PutFloat(subKey, (float) value);
                    }
                    else if (value.GetType() == typeof(float[]))
                    {
                        obj.PutFloatArray(subKey, (float[]) value);
                    }
                    else if (value.GetType() == typeof(double))
                    {
                        obj.PutDouble(subKey, (double) value);
                    }
                    else if (value.GetType() == typeof(double[]))
                    {
                        obj.PutDoubleArray(subKey, (double[]) value);
                    }
                    else if (value.GetType() == typeof(short))
                    {
                        obj.PutShort(subKey, (short) value);
                    }
                    else if (value.GetType() == typeof(short[]))
                    {
                        obj.PutShortArray(subKey, (short[]) value);
                    }
                    else if (value.GetType() == typeof(long))
                    {
                        obj.PutLong(subKey, (long) value);
                    }
                    else if (value.GetType() == typeof(long[]))
                    {
                        obj.PutLongArray(subKey, (long[]) value);
                    }
                    else if (value.GetType() == typeof(byte))
                    {
                        obj.PutByte(subKey, (byte) value);
                    }
                    else if (value.GetType() == typeof(byte[]))
                    {
                        // The raw byte[] is wrapped in a ByteArray because PutByteArray takes that
                        // type rather than a plain array.
                        var b = new ByteArray((byte[]) value);
                        obj.PutByteArray(subKey, b);
                    }
                    else if (value.GetType() == typeof(SFSArray))
                    {
                        obj.PutSFSArray(subKey, (SFSArray) value);
                    }
                }
            }
            else if (info.PropertyType == typeof(int))
            {
                // From here on, matching uses the declared property type rather than the value's
                // type. A property declared as object that holds an int therefore falls through to
                // the log branch.
                obj.PutInt(key, (int) o);
            }
            else if (info.PropertyType == typeof(int[]))
            {
                obj.PutIntArray(key, (int[]) o);
            }
            else if (info.PropertyType == typeof(string))
            {
                obj.PutUtfString(key, (string) o);
            }
            else if (info.PropertyType == typeof(string[]))
            {
                obj.PutUtfStringArray(key, (string[]) o);
            }
            else if (info.PropertyType == typeof(bool))
            {
                obj.PutBool(key, (bool) o);
            }
            else if (info.PropertyType == typeof(bool[]))
            {
                obj.PutBoolArray(key, (bool[]) o);
            }
            else if (info.PropertyType == typeof(float))
            {
                obj.PutFloat(key, (float) o);
            }
            else if (info.PropertyType == typeof(float[]))
            {
                obj.PutFloatArray(key, (float[]) o);
            }
            else if (info.PropertyType == typeof(double))
            {
                obj.PutDouble(key, (double) o);
            }
            else if (info.PropertyType == typeof(double[]))
            {
                obj.PutDoubleArray(key, (double[]) o);
            }
            else if (info.PropertyType == typeof(short))
            {
                obj.PutShort(key, (short) o);
            }
            else if (info.PropertyType == typeof(short[]))
            {
                obj.PutShortArray(key, (short[]) o);
            }
            else if (info.PropertyType == typeof(long))
            {
                obj.PutLong(key, (long) o);
            }
            else if (info.PropertyType == typeof(long[]))
            {
                obj.PutLongArray(key, (long[]) o);
            }
            else if (info.PropertyType == typeof(byte))
            {
                obj.PutByte(key, (byte) o);
            }
            else if (info.PropertyType == typeof(byte[]))
            {
                var b = new ByteArray((byte[]) o);
                obj.PutByteArray(key, b);
            }
            else if (info.PropertyType == typeof(SFSArray))
            {
                obj.PutSFSArray(key, (SFSArray) o);
            }
            else if (info.PropertyType == typeof(SFSObject))
            {
                obj.PutSFSObject(key, (SFSObject) o);
            }
            else
            {
                // An unsupported declared type is only logged, and the returned SFSObject simply
                // lacks that key.
                Utility.ShowDebugLog("Key :" + key + ", Type :" + info.PropertyType + " missing");
            }
        }
    }
}
