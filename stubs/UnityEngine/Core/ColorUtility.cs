// Stand-in for UnityEngine's ColorUtility (engine not available here): reads an HTML colour string
// ("#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a basic colour name) into a Color.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default(Color);
            if (string.IsNullOrEmpty(htmlString))
            {
                return false;
            }
            if (htmlString[0] != '#')
            {
                return TryParseName(htmlString.ToLowerInvariant(), out color);
            }
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                string wide = string.Empty;
                foreach (char c in hex)
                {
                    wide += new string(c, 2);
                }
                hex = wide;
            }
            if (hex.Length != 6 && hex.Length != 8)
            {
                return false;
            }
            uint value;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            if (hex.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }
            color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            return true;
        }

        static bool TryParseName(string name, out Color color)
        {
            // Names other than these give false here, while Unity also reads a few more, such as
            // "silver", "navy" and "teal".
            switch (name)
            {
                case "red": color = new Color32(255, 0, 0, 255); return true;
                case "cyan": case "aqua": color = new Color32(0, 255, 255, 255); return true;
                case "blue": color = new Color32(0, 0, 255, 255); return true;
                case "yellow": color = new Color32(255, 255, 0, 255); return true;
                case "green": color = new Color32(0, 128, 0, 255); return true;
                case "lime": color = new Color32(0, 255, 0, 255); return true;
                case "white": color = new Color32(255, 255, 255, 255); return true;
                case "black": color = new Color32(0, 0, 0, 255); return true;
                case "grey": case "gray": color = new Color32(128, 128, 128, 255); return true;
                case "orange": color = new Color32(255, 165, 0, 255); return true;
                case "purple": color = new Color32(128, 0, 128, 255); return true;
                case "magenta": case "fuchsia": color = new Color32(255, 0, 255, 255); return true;
                default: color = default(Color); return false;
            }
        }
    }
}
