using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Các hàm tiện ích dùng chung: log, font chữ, phản chiếu (reflection), sắp xếp,
/// định dạng tiền / thời gian (Utility.Convert) và nhập liệu / hiệu ứng (Utility.Input).
/// Chip() / ChipToK() cũng gọi được như hàm mở rộng: money.Chip(), text.ChipToK().
/// </summary>
public static class Utility
{
    /// <summary>Font chữ của game (Resources), đặt cho mọi Text để hiện đúng tiếng Việt.</summary>
    public const string FONT_PATH = "Fonts/GameFont";

    private static Font gameFont;
    private static bool fontLoaded;

    #region Log
    public static void ShowDebugLog(object message)
    {
        Debug.Log(message == null ? "Null" : message.ToString());
    }

    public static void ShowErrorLog(object message)
    {
        Debug.LogError(message == null ? "Null" : message.ToString());
    }
    #endregion

    #region Font
    private static Font GetGameFont()
    {
        if (!fontLoaded)
        {
            fontLoaded = true;
            gameFont = Resources.Load(FONT_PATH) as Font;
        }
        return gameFont;
    }

    /// <summary>Đặt font của game cho mọi Text trong đối tượng (kể cả con đang ẩn).</summary>
    public static void ChangeFrontInObject(GameObject obj)
    {
        Font font = GetGameFont();
        if (font == null || obj == null)
        {
            return;
        }
        foreach (Text text in obj.GetComponentsInChildren<Text>(true))
        {
            text.font = font;
        }
    }

    /// <summary>Đặt font của game cho mọi Text đang có trong scene.</summary>
    public static void ChangeFrontInAllObject()
    {
        Font font = GetGameFont();
        if (font == null)
        {
            return;
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            text.font = font;
        }
    }
    #endregion

    #region Reflection / List
    public static FieldInfo[] GetFieldInfo(Type type, BindingFlags flags)
    {
        return type.GetFields(flags);
    }

    /// <summary>
    /// Trả về danh sách mới sắp theo thuộc tính (hoặc trường) tên fieldName, tăng dần nếu isAscending.
    /// Giá trị là số (kể cả chuỗi số như "10000") được so theo số.
    /// </summary>
    public static List<T> CreateSortList<T>(List<T> list, string fieldName, bool isAscending)
    {
        List<T> result = new List<T>(list);
        Comparison<T> compare = (a, b) => CompareValue(GetMemberValue(a, fieldName), GetMemberValue(b, fieldName));
        result.Sort(compare);
        if (!isAscending)
        {
            result.Reverse();
        }
        return result;
    }

    private static object GetMemberValue(object item, string name)
    {
        if (item == null)
        {
            return null;
        }
        Type type = item.GetType();
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        PropertyInfo property = type.GetProperty(name, flags);
        if (property != null)
        {
            return property.GetValue(item, null);
        }
        FieldInfo field = type.GetField(name, flags);
        if (field != null)
        {
            return field.GetValue(item);
        }
        return null;
    }

    private static int CompareValue(object a, object b)
    {
        if (a == null || b == null)
        {
            return (a == null ? 0 : 1) - (b == null ? 0 : 1);
        }
        decimal numA, numB;
        if (decimal.TryParse(System.Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out numA)
            && decimal.TryParse(System.Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out numB))
        {
            return numA.CompareTo(numB);
        }
        IComparable comparable = a as IComparable;
        if (comparable != null && a.GetType() == b.GetType())
        {
            return comparable.CompareTo(b);
        }
        return string.CompareOrdinal(a.ToString(), b.ToString());
    }

    /// <summary>Mỗi byte thành một số nguyên (kết quả quay, danh sách ô...).</summary>
    public static int[] GetIntArrayFromByteArray(byte[] bytes)
    {
        if (bytes == null)
        {
            return new int[0];
        }
        int[] result = new int[bytes.Length];
        for (int i = 0; i < bytes.Length; i++)
        {
            result[i] = bytes[i];
        }
        return result;
    }
    #endregion

    #region Extension
    public static string Chip(this long money)
    {
        return Convert.Chip(money);
    }

    public static string Chip(this string money)
    {
        return Convert.Chip(money);
    }

    public static string ChipToK(this long money)
    {
        return Convert.ChipToK(money);
    }

    public static string ChipToK(this string money)
    {
        return Convert.ChipToK(money);
    }
    #endregion

    /// <summary>Định dạng và chuyển đổi: tiền, thời gian, băm, SFSObject.</summary>
    public static class Convert
    {
        private static readonly CultureInfo vietnam = CreateVietnamCulture();

        private static CultureInfo CreateVietnamCulture()
        {
            try
            {
                return CultureInfo.GetCultureInfo("vi-VN");
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InvariantCulture;
            }
        }

        #region Money
        /// <summary>Tiền đầy đủ, ngăn cách hàng nghìn bằng dấu chấm: 1234567 → "1.234.567".</summary>
        public static string Chip(long money)
        {
            string text = Math.Abs(money).ToString("#,0", CultureInfo.InvariantCulture).Replace(',', '.');
            return money < 0 ? "-" + text : text;
        }

        public static string Chip(double money)
        {
            return Chip((long)Math.Round(money));
        }

        /// <summary>Chuỗi số (từ server) thành tiền; chuỗi không phải số được trả lại như cũ.</summary>
        public static string Chip(string money)
        {
            double value;
            if (TryParseMoney(money, out value))
            {
                return Chip(value);
            }
            return money;
        }

        /// <summary>Tiền rút gọn: 950 → "950", 1200 → "1.2K", 3000000 → "3M", 2500000000 → "2.5B".</summary>
        public static string ChipToK(long money)
        {
            long abs = Math.Abs(money);
            string text;
            if (abs >= 1000000000L)
            {
                text = Short(abs, 1000000000L) + "B";
            }
            else if (abs >= 1000000L)
            {
                text = Short(abs, 1000000L) + "M";
            }
            else if (abs >= 1000L)
            {
                text = Short(abs, 1000L) + "K";
            }
            else
            {
                text = abs.ToString(CultureInfo.InvariantCulture);
            }
            return money < 0 ? "-" + text : text;
        }

        public static string ChipToK(double money)
        {
            return ChipToK((long)Math.Round(money));
        }

        public static string ChipToK(string money)
        {
            double value;
            if (TryParseMoney(money, out value))
            {
                return ChipToK(value);
            }
            return money;
        }

        // Một chữ số thập phân, cắt bớt (không làm tròn lên): 1990 → "1.9".
        private static string Short(long value, long unit)
        {
            long whole = value / unit;
            long tenth = (value % unit) * 10 / unit;
            if (tenth == 0 || whole >= 100)
            {
                return whole.ToString(CultureInfo.InvariantCulture);
            }
            return whole.ToString(CultureInfo.InvariantCulture) + "." + tenth.ToString(CultureInfo.InvariantCulture);
        }

        private static bool TryParseMoney(string money, out double value)
        {
            value = 0;
            if (string.IsNullOrEmpty(money))
            {
                return false;
            }
            return double.TryParse(money.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Đổi các số tiền trong nội dung (vd. "1000000 IP") sang dạng tiền "1.000.000 IP".
        /// </summary>
        public static string ChangeTextToCurrentMoney(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            return Regex.Replace(text, @"\d+(?:[.,]\d{3})*", m => Chip(Regex.Replace(m.Value, "[.,]", "")));
        }
        #endregion

        #region Hash
        /// <summary>SHA-256 của chuỗi (UTF-8), dạng hex chữ thường.</summary>
        public static string SHA256(string text)
        {
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder builder = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>Mã kiểm tra checkSum khớp với dữ liệu data: checkSum là SHA-256 của data.</summary>
        public static bool CheckSum(string checkSum, string data)
        {
            if (string.IsNullOrEmpty(checkSum) || string.IsNullOrEmpty(data))
            {
                return false;
            }
            return string.Equals(checkSum.Trim(), SHA256(data), StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Time
        /// <summary>Chuỗi thời gian theo văn hóa culture ("vi-VN": ngày/tháng/năm); không đọc được thì DateTime.MinValue.</summary>
        public static DateTime StringToTime(string time, string culture)
        {
            if (string.IsNullOrEmpty(time))
            {
                return DateTime.MinValue;
            }
            CultureInfo info;
            try
            {
                info = CultureInfo.GetCultureInfo(culture);
            }
            catch (CultureNotFoundException)
            {
                info = vietnam;
            }
            DateTime result;
            if (DateTime.TryParse(time, info, DateTimeStyles.None, out result)
                || DateTime.TryParse(time, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return DateTime.MinValue;
        }

        /// <summary>Giờ và ngày: "14:05:09 25/12".</summary>
        public static string TimeToStringShort(DateTime time)
        {
            return time.ToString("HH:mm:ss dd/MM", CultureInfo.InvariantCulture);
        }

        /// <summary>Ngày: "25/12/2017".</summary>
        public static string TimeToStringShortDay(DateTime time)
        {
            return time.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
        #endregion

        #region SFSObject
        /// <summary>Từ điển (chuỗi → giá trị) thành SFSObject, mỗi giá trị theo kiểu của nó.</summary>
        public static ISFSObject ToSFSObject(IDictionary<string, object> data)
        {
            ISFSObject obj = new SFSObject();
            if (data == null)
            {
                return obj;
            }
            foreach (KeyValuePair<string, object> item in data)
            {
                PutValue(obj, item.Key, item.Value);
            }
            return obj;
        }

        private static void PutValue(ISFSObject obj, string key, object value)
        {
            if (value == null)
            {
                return;
            }
            if (value is string) obj.PutUtfString(key, (string)value);
            else if (value is bool) obj.PutBool(key, (bool)value);
            else if (value is byte) obj.PutByte(key, (byte)value);
            else if (value is short) obj.PutShort(key, (short)value);
            else if (value is int) obj.PutInt(key, (int)value);
            else if (value is long) obj.PutLong(key, (long)value);
            else if (value is float) obj.PutFloat(key, (float)value);
            else if (value is double) obj.PutDouble(key, (double)value);
            else if (value is ISFSObject) obj.PutSFSObject(key, (ISFSObject)value);
            else if (value is ISFSArray) obj.PutSFSArray(key, (ISFSArray)value);
            else if (value is IDictionary<string, object>) obj.PutSFSObject(key, ToSFSObject((IDictionary<string, object>)value));
            else obj.PutUtfString(key, value.ToString());
        }
        #endregion
    }

    /// <summary>Kiểm tra nhập liệu và hiệu ứng hình.</summary>
    public static class Input
    {
        private static readonly Regex emailRegex = new Regex(@"^[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}$");

        public static bool IsEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && emailRegex.IsMatch(email.Trim());
        }

        /// <summary>
        /// Hiệu ứng khung hình: sau delay giây hiện img và lần lượt đặt các sprite [begin, end) của sprites
        /// (ảnh nameImg0, nameImg1...), mỗi khung 0.1 giây, rồi ẩn img.
        /// </summary>
        public static IEnumerator CreateEfect(GameObject img, string nameImg, int begin, int end, float delay, List<Sprite> sprites)
        {
            yield return new WaitForSeconds(delay);
            img.SetActive(true);
            SpriteRenderer render = img.GetComponent<SpriteRenderer>();
            for (int i = begin; i < end; i++)
            {
                if (render != null && sprites != null && i < sprites.Count)
                {
                    render.sprite = sprites[i];
                }
                yield return new WaitForSeconds(0.1f);
            }
            img.SetActive(false);
        }
    }
}
