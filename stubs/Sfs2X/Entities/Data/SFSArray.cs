// Stand-in for the SmartFox client library's SFSArray (library not available here): a real typed list.
// Numeric getters convert whatever number is stored at that index.
using System.Collections.Generic;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Protocol.Serialization.DefaultSerializer;
using Sfs2X.Util;

namespace Sfs2X.Entities.Data
{
    public class SFSArray : ISFSArray
    {
        private readonly List<SFSDataWrapper> data = new List<SFSDataWrapper>();

        public static SFSArray NewInstance()
        {
            return new SFSArray();
        }

        // Builds an SFSArray from a JSON array (same mapping as SFSObject.NewFromJsonData).
        public static SFSArray NewFromJsonData(string json)
        {
            return SFSJsonCodec.ArrayFromJson(json);
        }

        public int Size()
        {
            return data.Count;
        }

        public bool IsNull(int index)
        {
            return index < 0 || index >= data.Count || data[index].Type == (int)SFSDataType.NULL;
        }

        /// <summary>
        /// Here an index outside the list gives null, whereas SmartFox's SFSArray indexes its list
        /// directly and throws ArgumentOutOfRangeException.
        /// </summary>
        public object GetElementAt(int index)
        {
            return index >= 0 && index < data.Count ? data[index].Data : null;
        }

        /// <summary>
        /// Returns null for an out-of-range index here, where the library's direct list access
        /// throws.
        /// </summary>
        public SFSDataWrapper GetWrappedElementAt(int index)
        {
            return index >= 0 && index < data.Count ? data[index] : null;
        }

        /// <summary>
        /// Silently does nothing for an out-of-range index here, while SmartFox's RemoveElementAt
        /// calls List.RemoveAt, which throws.
        /// </summary>
        public void RemoveElementAt(int index)
        {
            if (index >= 0 && index < data.Count) data.RemoveAt(index);
        }

        public void Add(SFSDataWrapper val)
        {
            data.Add(val);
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
            return "[SFSArray, size: " + Size() + "]";
        }

        public bool GetBool(int index) { return SFSValues.ToBool(GetElementAt(index)); }
        public byte GetByte(int index) { return SFSValues.ToByte(GetElementAt(index)); }
        public short GetShort(int index) { return SFSValues.ToShort(GetElementAt(index)); }
        public int GetInt(int index) { return SFSValues.ToInt(GetElementAt(index)); }
        public long GetLong(int index) { return SFSValues.ToLong(GetElementAt(index)); }
        public float GetFloat(int index) { return SFSValues.ToFloat(GetElementAt(index)); }
        public double GetDouble(int index) { return SFSValues.ToDouble(GetElementAt(index)); }
        public string GetUtfString(int index) { return SFSValues.ToText(GetElementAt(index)); }
        public string GetText(int index) { return SFSValues.ToText(GetElementAt(index)); }
        public bool[] GetBoolArray(int index) { return SFSValues.ToArray<bool>(GetElementAt(index), SFSValues.ToBool); }
        public ByteArray GetByteArray(int index) { return SFSValues.ToByteArray(GetElementAt(index)); }
        public short[] GetShortArray(int index) { return SFSValues.ToArray<short>(GetElementAt(index), SFSValues.ToShort); }
        public int[] GetIntArray(int index) { return SFSValues.ToArray<int>(GetElementAt(index), SFSValues.ToInt); }
        public long[] GetLongArray(int index) { return SFSValues.ToArray<long>(GetElementAt(index), SFSValues.ToLong); }
        public float[] GetFloatArray(int index) { return SFSValues.ToArray<float>(GetElementAt(index), SFSValues.ToFloat); }
        public double[] GetDoubleArray(int index) { return SFSValues.ToArray<double>(GetElementAt(index), SFSValues.ToDouble); }
        public string[] GetUtfStringArray(int index) { return SFSValues.ToArray<string>(GetElementAt(index), SFSValues.ToText); }
        public ISFSArray GetSFSArray(int index) { return SFSValues.ToSFSArray(GetElementAt(index)); }
        public ISFSObject GetSFSObject(int index) { return (ISFSObject)GetElementAt(index); }
        public object GetClass(int index) { return GetElementAt(index); }

        public void AddNull() { Add(new SFSDataWrapper(SFSDataType.NULL, null)); }
        public void AddBool(bool val) { Add(new SFSDataWrapper(SFSDataType.BOOL, val)); }
        public void AddByte(byte val) { Add(new SFSDataWrapper(SFSDataType.BYTE, val)); }
        public void AddShort(short val) { Add(new SFSDataWrapper(SFSDataType.SHORT, val)); }
        public void AddInt(int val) { Add(new SFSDataWrapper(SFSDataType.INT, val)); }
        public void AddLong(long val) { Add(new SFSDataWrapper(SFSDataType.LONG, val)); }
        public void AddFloat(float val) { Add(new SFSDataWrapper(SFSDataType.FLOAT, val)); }
        public void AddDouble(double val) { Add(new SFSDataWrapper(SFSDataType.DOUBLE, val)); }
        public void AddUtfString(string val) { Add(new SFSDataWrapper(SFSDataType.UTF_STRING, val)); }
        public void AddText(string val) { Add(new SFSDataWrapper(SFSDataType.TEXT, val)); }
        public void AddBoolArray(bool[] val) { Add(new SFSDataWrapper(SFSDataType.BOOL_ARRAY, val)); }
        public void AddByteArray(ByteArray val) { Add(new SFSDataWrapper(SFSDataType.BYTE_ARRAY, val)); }
        public void AddShortArray(short[] val) { Add(new SFSDataWrapper(SFSDataType.SHORT_ARRAY, val)); }
        public void AddIntArray(int[] val) { Add(new SFSDataWrapper(SFSDataType.INT_ARRAY, val)); }
        public void AddLongArray(long[] val) { Add(new SFSDataWrapper(SFSDataType.LONG_ARRAY, val)); }
        public void AddFloatArray(float[] val) { Add(new SFSDataWrapper(SFSDataType.FLOAT_ARRAY, val)); }
        public void AddDoubleArray(double[] val) { Add(new SFSDataWrapper(SFSDataType.DOUBLE_ARRAY, val)); }
        public void AddUtfStringArray(string[] val) { Add(new SFSDataWrapper(SFSDataType.UTF_STRING_ARRAY, val)); }
        public void AddSFSArray(ISFSArray val) { Add(new SFSDataWrapper(SFSDataType.SFS_ARRAY, val)); }
        public void AddSFSObject(ISFSObject val) { Add(new SFSDataWrapper(SFSDataType.SFS_OBJECT, val)); }
        public void AddClass(object val) { Add(new SFSDataWrapper(SFSDataType.CLASS, val)); }
    }
}
