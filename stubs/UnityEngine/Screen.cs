// Stand-in for the Unity engine (UnityEngine): the screen (a 1920x1080 desktop monitor until
// SetResolution), the cursor lock, the device's sleep setting, SystemInfo, and WWW, which reads
// file:// addresses only (no run here reaches a server).
using System;
using System.IO;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>Phones and tablets have one; desktops do not.</summary>
        public static bool supportsGyroscope => Application.isMobilePlatform;
    }

    public class WWW : CustomYieldInstruction
    {
        public string text { get; }
        public WWW(string url)
        {
            var uri = new Uri(url);
            text = uri.IsFile && File.Exists(uri.LocalPath) ? File.ReadAllText(uri.LocalPath) : "";
        }
        public override bool keepWaiting => false;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Named here only by a using directive.
    public enum UserScope { Global, FriendsOnly }
}
