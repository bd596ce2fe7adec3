// Stand-in for UnityEngine's WWWForm (engine not available here): fields for a POST, encoded as
// application/x-www-form-urlencoded, or as multipart/form-data once binary data is added.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        sealed class Part
        {
            public string name;
            public byte[] content;
            public string fileName;
            public string mimeType;
        }

        readonly List<Part> parts = new List<Part>();
        readonly string boundary = "----UnityFormBoundary" + System.Guid.NewGuid().ToString("N").Substring(0, 16);
        bool multipart;

        public void AddField(string fieldName, string value)
        {
            parts.Add(new Part { name = fieldName, content = Encoding.UTF8.GetBytes(value ?? "") });
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            multipart = true;
            parts.Add(new Part { name = fieldName, content = contents ?? new byte[0], fileName = fileName ?? fieldName + ".dat", mimeType = mimeType ?? "application/octet-stream" });
        }

        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Content-Type", multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" }
                };
            }
        }

        public byte[] data
        {
            get
            {
                if (!multipart)
                {
                    var pairs = new List<string>();
                    foreach (Part p in parts)
                        pairs.Add(WebUtility.UrlEncode(p.name) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(p.content)));
                    return Encoding.UTF8.GetBytes(string.Join("&", pairs));
                }
                var body = new MemoryStream();
                foreach (Part p in parts)
                {
                    string head = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + p.name + "\"";
                    if (p.fileName != null)
                        head += "; filename=\"" + p.fileName + "\"\r\nContent-Type: " + p.mimeType;
                    else
                        head += "\r\nContent-Type: text/plain; charset=\"utf-8\"";
                    Write(body, head + "\r\n\r\n");
                    body.Write(p.content, 0, p.content.Length);
                    Write(body, "\r\n");
                }
                Write(body, "--" + boundary + "--\r\n");
                return body.ToArray();
            }
        }

        static void Write(Stream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.Write(b, 0, b.Length);
        }
    }
}
