// Stand-in for the game's Android native plugin (no phone here): each call answers as a real phone would,
// a frame later, through UnitySendMessage to the "GameManager" object (lost if that object is not there).
public static class AndroidNative
{
    const string Receiver = "GameManager";

    public static void CheckSimulator()
    {
        NativeAnswers.SendToObject(Receiver, "IsSimulator", "0");
    }

    public static void GetCarrierName()
    {
        NativeAnswers.SendToObject(Receiver, "CarrierName", "Viettel");
    }

    public static void GetRefererName()
    {
        NativeAnswers.SendToObject(Receiver, "RefererName", "");
    }

    public static void GetBatteryLevel()
    {
        NativeAnswers.SendToObject(Receiver, "BatteryLevelGet", "100");
    }
}
