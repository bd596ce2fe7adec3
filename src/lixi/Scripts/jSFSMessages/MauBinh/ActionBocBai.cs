public class ActionBocBai : ActionBase
{
    public ActionBocBai()
    {
        this.command = 20;//command game binh, 
        this.action = 2;//action bắt bài
    }
    public byte[] cards { get; set; }
}
