// Stand-in for UnityEngine's Texture and Texture2D (engine not available here): a pixel buffer with real PNG
// encoding; LoadImage reads the size of PNG/JPEG bytes and keeps them (the image is not decoded).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        byte[] loadedImage;   // the encoded bytes given to LoadImage, while the pixels are untouched

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        void Resize(int w, int h)
        {
            width = Math.Max(0, w);
            height = Math.Max(0, h);
            pixels = new Color32[width * height];
            loadedImage = null;
        }

        /// <summary>
        /// Does nothing here, while Unity uploads the changed pixels to the graphics card.
        /// </summary>
        public void Apply()
        {
        }

        // Takes the size from PNG or JPEG bytes; false (and an 8x8 texture, as Unity shows) for other data.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (data == null || !ImageSize(data, out w, out h))
            {
                Resize(8, 8);
                return false;
            }
            // Only the size is taken and the bytes are kept, so the pixels stay blank, whereas
            // Unity decodes the image into them.
            Resize(w, h);
            loadedImage = (byte[])data.Clone();
            return true;
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = BigEndian(d, 16);
                h = BigEndian(d, 20);
                return w > 0 && h > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length && d[i] == 0xFF)
                {
                    byte marker = d[i + 1];
                    int length = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        static int BigEndian(byte[] d, int i)
        {
            return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
        }

        // A real PNG of the pixels (RGBA, 8 bit), or the bytes last loaded when the pixels were not changed since.
        public byte[] EncodeToPNG()
        {
            // Returns the loaded PNG bytes as they were, while Unity encodes its decoded pixels
            // again; after a JPEG load the result is a PNG of the blank pixels.
            if (loadedImage != null && loadedImage[0] == 0x89)
                return (byte[])loadedImage.Clone();
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 p = pixels[y * width + x];
                    raw.Write(new[] { p.r, p.g, p.b, p.a }, 0, 4);
                }
            }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
                raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var header = new byte[13];
            PutBigEndian(header, 0, width);
            PutBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void PutBigEndian(byte[] d, int i, int v)
        {
            d[i] = (byte)(v >> 24);
            d[i + 1] = (byte)(v >> 16);
            d[i + 2] = (byte)(v >> 8);
            d[i + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            PutBigEndian(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
            data.CopyTo(typeAndData, 4);
            s.Write(typeAndData, 0, typeAndData.Length);
            var crc = new byte[4];
            PutBigEndian(crc, 0, (int)Crc32(typeAndData));
            s.Write(crc, 0, 4);
        }

        static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }
}
