// Stand-in for Ultimate Mobile's SMS/e-mail composers (UM_Composer, UM_ShareUtility; no phone here): a phone would
// open its SMS or mail app with the text filled in and nothing comes back to the game, so nothing happens here.
public class UM_Composer : SA_Singleton<UM_Composer>
{
    public void showSMSComposer(string body, string[] recipients)
    {
    }

    public void showEmailComposer(string subject, string body, string recipient)
    {
    }
}

public static class UM_ShareUtility
{
    public static void SendMail(string subject, string body, string recipient)
    {
    }
}
