// Stand-in for the SmartFox client library's JSON serialization of SFSObject/SFSArray (library not available here),
// written on Newtonsoft.Json: plain JSON out (byte arrays as arrays of numbers), typed values in.
using System;
using System.Collections;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

namespace Sfs2X.Protocol.Serialization
{
    internal static class SFSJsonCodec
    {
        public static string ToJson(ISFSObject obj)
        {
            return ToToken(obj).ToString(Formatting.None);
        }

        public static string ToJson(ISFSArray arr)
        {
            return ToToken(arr).ToString(Formatting.None);
        }

        public static SFSObject ObjectFromJson(string json)
        {
            JToken token = Parse(json);
            if (token.Type != JTokenType.Object) throw new ArgumentException("JSON is not an object: " + json);
            return (SFSObject)FromToken(token).Data;
        }

        public static SFSArray ArrayFromJson(string json)
        {
            JToken token = Parse(json);
            if (token.Type != JTokenType.Array) throw new ArgumentException("JSON is not an array: " + json);
            return (SFSArray)FromToken(token).Data;
        }

        private static JToken Parse(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                return JToken.ReadFrom(reader);
            }
        }

        private static JToken ToToken(object value)
        {
            if (value == null) return JValue.CreateNull();
            if (value is SFSDataWrapper) return ToToken(((SFSDataWrapper)value).Data);
            if (value is ISFSObject)
            {
                ISFSObject obj = (ISFSObject)value;
                JObject result = new JObject();
                foreach (string key in obj.GetKeys()) result[key] = ToToken(obj.GetData(key).Data);
                return result;
            }
            if (value is ISFSArray)
            {
                ISFSArray arr = (ISFSArray)value;
                JArray result = new JArray();
                for (int i = 0; i < arr.Size(); i++) result.Add(ToToken(arr.GetElementAt(i)));
                return result;
            }
            if (value is ByteArray) return ToToken(((ByteArray)value).Bytes);
            if (value is byte[])
            {
                JArray result = new JArray();
                foreach (byte b in (byte[])value) result.Add(new JValue((int)b));
                return result;
            }
            if (value is Array)
            {
                JArray result = new JArray();
                foreach (object o in (IEnumerable)value) result.Add(ToToken(o));
                return result;
            }
            if (value is string || value is bool || value.GetType().IsPrimitive) return new JValue(value);
            return JToken.FromObject(value);
        }

        private static SFSDataWrapper FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    SFSObject obj = new SFSObject();
                    foreach (JProperty p in ((JObject)token).Properties()) obj.Put(p.Name, FromToken(p.Value));
                    return new SFSDataWrapper(SFSDataType.SFS_OBJECT, obj);
                case JTokenType.Array:
                    SFSArray arr = new SFSArray();
                    foreach (JToken t in (JArray)token) arr.Add(FromToken(t));
                    return new SFSDataWrapper(SFSDataType.SFS_ARRAY, arr);
                case JTokenType.Integer:
                    object v = ((JValue)token).Value;
                    if (v is BigInteger) return new SFSDataWrapper(SFSDataType.DOUBLE, (double)(BigInteger)v);
                    long l = Convert.ToInt64(v);
                    if (l >= int.MinValue && l <= int.MaxValue) return new SFSDataWrapper(SFSDataType.INT, (int)l);
                    return new SFSDataWrapper(SFSDataType.LONG, l);
                case JTokenType.Float:
                    return new SFSDataWrapper(SFSDataType.DOUBLE, Convert.ToDouble(((JValue)token).Value));
                case JTokenType.Boolean:
                    return new SFSDataWrapper(SFSDataType.BOOL, (bool)token);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return new SFSDataWrapper(SFSDataType.NULL, null);
                default:
                    return new SFSDataWrapper(SFSDataType.UTF_STRING, token.ToString());
            }
        }
    }
}
