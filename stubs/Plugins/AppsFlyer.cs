// Stand-in for the AppsFlyer analytics SDK (no ads/analytics here): the calls are accepted and nothing is
// recorded or answered, so no conversion data or billing validation ever comes back.
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
    }

    public static void setAppID(string appId)
    {
    }

    public static void createValidateInAppListener(string objectName, string successMethod, string failureMethod)
    {
    }

    public static void loadConversionData(string objectName, string successMethod, string failureMethod)
    {
    }

    public static void trackAppLaunch()
    {
    }
}
