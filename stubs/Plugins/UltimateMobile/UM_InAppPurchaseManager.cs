// Stand-in for Ultimate Mobile's in-app billing manager (no store here): Init connects to nothing; no purchase
// is ever made or paid.
public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    public bool IsInited { get; private set; }

    public void Init()
    {
        IsInited = true;
    }

    public bool IsProductPurchased(string productId)
    {
        return false;
    }
}
