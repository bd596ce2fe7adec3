// Stand-in for the SmartFox client library's ByteArray (library not available here): a byte buffer.
// In JSON it is an array of numbers (a base64 string is read too), so game models holding one deserialize with Newtonsoft.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Sfs2X.Util
{
    [JsonConverter(typeof(ByteArrayJsonConverter))]
    public class ByteArray
    {
        public ByteArray()
        {
            Bytes = new byte[0];
        }

        public ByteArray(byte[] buf)
        {
            Bytes = buf ?? new byte[0];
        }

        public byte[] Bytes { get; set; }

        public int Length
        {
            get { return Bytes.Length; }
        }

        public override string ToString()
        {
            return "[ByteArray, length: " + Length + "]";
        }
    }

    internal class ByteArrayJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ByteArray);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            if (reader.TokenType == JsonToken.String) return new ByteArray(Convert.FromBase64String((string)reader.Value));
            List<byte> bytes = new List<byte>();
            while (reader.Read() && reader.TokenType != JsonToken.EndArray)
            {
                bytes.Add(unchecked((byte)Convert.ToInt64(reader.Value)));
            }
            return new ByteArray(bytes.ToArray());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (byte b in ((ByteArray)value).Bytes) writer.WriteValue((int)b);
            writer.WriteEndArray();
        }
    }
}
