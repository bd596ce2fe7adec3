// Stand-in helper of the SmartFox client library (library not available here): the conversions that let
// SFSObject/SFSArray getters read any stored number (and arrays of numbers) as the type the caller asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Sfs2X.Util;

namespace Sfs2X.Entities.Data
{
    internal static class SFSValues
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static bool ToBool(object v)
        {
            if (v == null) return false;
            if (v is bool) return (bool)v;
            if (v is string) return bool.Parse((string)v);
            return ToDouble(v) != 0;
        }

        public static long ToLong(object v)
        {
            if (v == null) return 0;
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is float || v is double || v is decimal) return (long)Convert.ToDouble(v, Inv);
            if (v is string)
            {
                long l;
                return long.TryParse((string)v, NumberStyles.Integer, Inv, out l) ? l : (long)double.Parse((string)v, Inv);
            }
            if (v is ulong) return unchecked((long)(ulong)v);
            return Convert.ToInt64(v, Inv);
        }

        public static double ToDouble(object v)
        {
            if (v == null) return 0;
            if (v is bool) return (bool)v ? 1 : 0;
            return Convert.ToDouble(v, Inv);
        }

        public static byte ToByte(object v) { return unchecked((byte)ToLong(v)); }
        public static short ToShort(object v) { return unchecked((short)ToLong(v)); }
        public static int ToInt(object v) { return unchecked((int)ToLong(v)); }
        public static float ToFloat(object v) { return (float)ToDouble(v); }

        public static string ToText(object v)
        {
            if (v == null) return null;
            if (v is string) return (string)v;
            if (v is bool) return (bool)v ? "true" : "false";
            if (v is IConvertible) return Convert.ToString(v, Inv);
            return v.ToString();
        }

        // Reads an array of T out of a T[], any other array/list, a ByteArray or an SFSArray.
        public static T[] ToArray<T>(object v, Func<object, T> convert)
        {
            if (v == null) return null;
            if (v is T[]) return (T[])v;
            List<T> list = new List<T>();
            if (v is ByteArray)
            {
                foreach (byte b in ((ByteArray)v).Bytes) list.Add(convert(b));
            }
            else if (v is ISFSArray)
            {
                ISFSArray arr = (ISFSArray)v;
                for (int i = 0; i < arr.Size(); i++) list.Add(convert(arr.GetElementAt(i)));
            }
            else if (v is IEnumerable && !(v is string))
            {
                foreach (object o in (IEnumerable)v) list.Add(convert(o));
            }
            else
            {
                throw new InvalidCastException("Not an array: " + v.GetType().Name);
            }
            return list.ToArray();
        }

        public static ByteArray ToByteArray(object v)
        {
            if (v == null) return null;
            if (v is ByteArray) return (ByteArray)v;
            return new ByteArray(ToArray<byte>(v, ToByte));
        }

        public static ISFSArray ToSFSArray(object v)
        {
            if (v == null || v is ISFSArray) return (ISFSArray)v;
            SFSArray arr = new SFSArray();
            foreach (object o in ToArray<object>(v, x => x)) arr.Add(Wrap(o));
            return arr;
        }

        // Tags a plain CLR value with its SFSDataType.
        public static SFSDataWrapper Wrap(object v)
        {
            if (v == null) return new SFSDataWrapper(SFSDataType.NULL, null);
            if (v is SFSDataWrapper) return (SFSDataWrapper)v;
            if (v is bool) return new SFSDataWrapper(SFSDataType.BOOL, v);
            if (v is byte) return new SFSDataWrapper(SFSDataType.BYTE, v);
            if (v is short) return new SFSDataWrapper(SFSDataType.SHORT, v);
            if (v is int) return new SFSDataWrapper(SFSDataType.INT, v);
            if (v is long) return new SFSDataWrapper(SFSDataType.LONG, v);
            if (v is float) return new SFSDataWrapper(SFSDataType.FLOAT, v);
            if (v is double) return new SFSDataWrapper(SFSDataType.DOUBLE, v);
            if (v is string) return new SFSDataWrapper(SFSDataType.UTF_STRING, v);
            if (v is bool[]) return new SFSDataWrapper(SFSDataType.BOOL_ARRAY, v);
            if (v is byte[]) return new SFSDataWrapper(SFSDataType.BYTE_ARRAY, new ByteArray((byte[])v));
            if (v is ByteArray) return new SFSDataWrapper(SFSDataType.BYTE_ARRAY, v);
            if (v is short[]) return new SFSDataWrapper(SFSDataType.SHORT_ARRAY, v);
            if (v is int[]) return new SFSDataWrapper(SFSDataType.INT_ARRAY, v);
            if (v is long[]) return new SFSDataWrapper(SFSDataType.LONG_ARRAY, v);
            if (v is float[]) return new SFSDataWrapper(SFSDataType.FLOAT_ARRAY, v);
            if (v is double[]) return new SFSDataWrapper(SFSDataType.DOUBLE_ARRAY, v);
            if (v is string[]) return new SFSDataWrapper(SFSDataType.UTF_STRING_ARRAY, v);
            if (v is ISFSArray) return new SFSDataWrapper(SFSDataType.SFS_ARRAY, v);
            if (v is ISFSObject) return new SFSDataWrapper(SFSDataType.SFS_OBJECT, v);
            return new SFSDataWrapper(SFSDataType.CLASS, v);
        }
    }
}
