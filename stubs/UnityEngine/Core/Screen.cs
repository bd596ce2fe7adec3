// Stand-in for UnityEngine's Screen and SystemInfo (engine not available here): a fixed desktop window and
// machine.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 whatever the window, unlike Unity, which reports the actual screen
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        Landscape = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "3f2a9c4e7b1d4e6f8a0b2c4d6e8f0a1b3c5d7e9f"; } }
        public static string deviceModel { get { return "Desktop PC"; } }
        public static string operatingSystem { get { return "Windows 10  (10.0.0) 64bit"; } }
        public static int systemMemorySize { get { return 8192; } }
    }
}
