// Stand-in for the SmartFox client library's SFSObject (library not available here): a real typed map.
// Numeric getters convert whatever number is stored; a missing key reads as the type's default (null for objects).
using System.Collections.Generic;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Protocol.Serialization.DefaultSerializer;
using Sfs2X.Util;

namespace Sfs2X.Entities.Data
{
    public class SFSObject : ISFSObject
    {
        private readonly Dictionary<string, SFSDataWrapper> data = new Dictionary<string, SFSDataWrapper>();
        private readonly List<string> keys = new List<string>();

        public static SFSObject NewInstance()
        {
            return new SFSObject();
        }

        // Builds an SFSObject from a JSON object: ints -> INT (LONG beyond int range), other numbers -> DOUBLE,
        // strings -> UTF_STRING, booleans -> BOOL, objects -> SFS_OBJECT, arrays -> SFS_ARRAY, null -> NULL.
        public static SFSObject NewFromJsonData(string json)
        {
            return SFSJsonCodec.ObjectFromJson(json);
        }

        public bool IsNull(string key)
        {
            SFSDataWrapper w = GetData(key);
            return w == null || w.Type == (int)SFSDataType.NULL;
        }

        /// <summary>
        /// A null key gives false here, whereas SmartFox's SFSObject hands the key to its
        /// Dictionary, which throws ArgumentNullException on null.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return key != null && data.ContainsKey(key);
        }

        public void RemoveElement(string key)
        {
            if (data.Remove(key)) keys.Remove(key);
        }

        public string[] GetKeys()
        {
            return keys.ToArray();
        }

        public int Size()
        {
            return keys.Count;
        }

        public SFSDataWrapper GetData(string key)
        {
            SFSDataWrapper w;
            return key != null && data.TryGetValue(key, out w) ? w : null;
        }

        public void Put(string key, SFSDataWrapper val)
        {
            if (!data.ContainsKey(key)) keys.Add(key);
            data[key] = val;
        }

        public string ToJson()
        {
            return SFSJsonCodec.ToJson(this);
        }

        public string GetDump()
        {
            return DumpFormatter.Dump(this);
        }

        public override string ToString()
        {
            return "[SFSObject, size: " + Size() + "]";
        }

        private object Value(string key)
        {
            SFSDataWrapper w = GetData(key);
            return w == null ? null : w.Data;
        }

        public bool GetBool(string key) { return SFSValues.ToBool(Value(key)); }
        public byte GetByte(string key) { return SFSValues.ToByte(Value(key)); }
        public short GetShort(string key) { return SFSValues.ToShort(Value(key)); }
        public int GetInt(string key) { return SFSValues.ToInt(Value(key)); }
        public long GetLong(string key) { return SFSValues.ToLong(Value(key)); }
        public float GetFloat(string key) { return SFSValues.ToFloat(Value(key)); }
        public double GetDouble(string key) { return SFSValues.ToDouble(Value(key)); }
        public string GetUtfString(string key) { return SFSValues.ToText(Value(key)); }
        public string GetText(string key) { return SFSValues.ToText(Value(key)); }
        public bool[] GetBoolArray(string key) { return SFSValues.ToArray<bool>(Value(key), SFSValues.ToBool); }
        public ByteArray GetByteArray(string key) { return SFSValues.ToByteArray(Value(key)); }
        public short[] GetShortArray(string key) { return SFSValues.ToArray<short>(Value(key), SFSValues.ToShort); }
        public int[] GetIntArray(string key) { return SFSValues.ToArray<int>(Value(key), SFSValues.ToInt); }
        public long[] GetLongArray(string key) { return SFSValues.ToArray<long>(Value(key), SFSValues.ToLong); }
        public float[] GetFloatArray(string key) { return SFSValues.ToArray<float>(Value(key), SFSValues.ToFloat); }
        public double[] GetDoubleArray(string key) { return SFSValues.ToArray<double>(Value(key), SFSValues.ToDouble); }
        public string[] GetUtfStringArray(string key) { return SFSValues.ToArray<string>(Value(key), SFSValues.ToText); }
        public ISFSArray GetSFSArray(string key) { return SFSValues.ToSFSArray(Value(key)); }
        public ISFSObject GetSFSObject(string key) { return (ISFSObject)Value(key); }
        public object GetClass(string key) { return Value(key); }

        public void PutNull(string key) { Put(key, new SFSDataWrapper(SFSDataType.NULL, null)); }
        public void PutBool(string key, bool val) { Put(key, new SFSDataWrapper(SFSDataType.BOOL, val)); }
        public void PutByte(string key, byte val) { Put(key, new SFSDataWrapper(SFSDataType.BYTE, val)); }
        public void PutShort(string key, short val) { Put(key, new SFSDataWrapper(SFSDataType.SHORT, val)); }
        public void PutInt(string key, int val) { Put(key, new SFSDataWrapper(SFSDataType.INT, val)); }
        public void PutLong(string key, long val) { Put(key, new SFSDataWrapper(SFSDataType.LONG, val)); }
        public void PutFloat(string key, float val) { Put(key, new SFSDataWrapper(SFSDataType.FLOAT, val)); }
        public void PutDouble(string key, double val) { Put(key, new SFSDataWrapper(SFSDataType.DOUBLE, val)); }
        public void PutUtfString(string key, string val) { Put(key, new SFSDataWrapper(SFSDataType.UTF_STRING, val)); }
        public void PutText(string key, string val) { Put(key, new SFSDataWrapper(SFSDataType.TEXT, val)); }
        public void PutBoolArray(string key, bool[] val) { Put(key, new SFSDataWrapper(SFSDataType.BOOL_ARRAY, val)); }
        public void PutByteArray(string key, ByteArray val) { Put(key, new SFSDataWrapper(SFSDataType.BYTE_ARRAY, val)); }
        public void PutShortArray(string key, short[] val) { Put(key, new SFSDataWrapper(SFSDataType.SHORT_ARRAY, val)); }
        public void PutIntArray(string key, int[] val) { Put(key, new SFSDataWrapper(SFSDataType.INT_ARRAY, val)); }
        public void PutLongArray(string key, long[] val) { Put(key, new SFSDataWrapper(SFSDataType.LONG_ARRAY, val)); }
        public void PutFloatArray(string key, float[] val) { Put(key, new SFSDataWrapper(SFSDataType.FLOAT_ARRAY, val)); }
        public void PutDoubleArray(string key, double[] val) { Put(key, new SFSDataWrapper(SFSDataType.DOUBLE_ARRAY, val)); }
        public void PutUtfStringArray(string key, string[] val) { Put(key, new SFSDataWrapper(SFSDataType.UTF_STRING_ARRAY, val)); }
        public void PutSFSArray(string key, ISFSArray val) { Put(key, new SFSDataWrapper(SFSDataType.SFS_ARRAY, val)); }
        public void PutSFSObject(string key, ISFSObject val) { Put(key, new SFSDataWrapper(SFSDataType.SFS_OBJECT, val)); }
        public void PutClass(string key, object val) { Put(key, new SFSDataWrapper(SFSDataType.CLASS, val)); }
    }
}
