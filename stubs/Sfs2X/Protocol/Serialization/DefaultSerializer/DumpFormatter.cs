// Stand-in for the SmartFox client library's object dump formatter (library not available here):
// the readable text of SFSObject.GetDump / SFSArray.GetDump, one indented "(type) key: value" line per value.
using System;
using System.Text;
using Newtonsoft.Json;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

namespace Sfs2X.Protocol.Serialization.DefaultSerializer
{
    internal static class DumpFormatter
    {
        public static string Dump(ISFSObject obj)
        {
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, 1);
            return sb.ToString();
        }

        public static string Dump(ISFSArray arr)
        {
            StringBuilder sb = new StringBuilder();
            WriteArray(sb, arr, 1);
            return sb.ToString();
        }

        private static void WriteObject(StringBuilder sb, ISFSObject obj, int depth)
        {
            foreach (string key in obj.GetKeys()) WriteValue(sb, key, obj.GetData(key), depth);
        }

        private static void WriteArray(StringBuilder sb, ISFSArray arr, int depth)
        {
            for (int i = 0; i < arr.Size(); i++) WriteValue(sb, i.ToString(), arr.GetWrappedElementAt(i), depth);
        }

        private static void WriteValue(StringBuilder sb, string key, SFSDataWrapper w, int depth)
        {
            sb.Append('\n').Append('\t', depth);
            sb.Append('(').Append(((SFSDataType)w.Type).ToString().ToLowerInvariant()).Append(") ").Append(key).Append(": ");
            if (w.Data is ISFSObject) WriteObject(sb, (ISFSObject)w.Data, depth + 1);
            else if (w.Data is ISFSArray) WriteArray(sb, (ISFSArray)w.Data, depth + 1);
            else if (w.Data is Array || w.Data is ByteArray) sb.Append(JsonConvert.SerializeObject(SFSValues.ToArray<object>(w.Data, x => x)));
            else sb.Append(w.Data == null ? "null" : SFSValues.ToText(w.Data));
        }
    }
}
