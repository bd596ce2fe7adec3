using System.Collections;

public class RechargeSMSModel
{
    // nội dung template
    public string template { get; set; }

    // số tiền từ api
    public string fee { get; set; }

    // ảnh từ api
    public string img { get; set; }

    // code nạp số
    public string code { get; set; }

    // số tiền nhận được trong game
    public string gold_value { get; set; }

    // cú pháp gửi tin
    public string sms_sample { get; set; }

    public Hashtable templates { get; set; }
}
