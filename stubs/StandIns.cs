// Not a stand-in: the reset of the package and service stand-ins' static state (the prefs file
// cache, Steam's memory, the banner switch, the screenshot event), called by EngineHost.Start so
// that each start of the player begins as a fresh one does.
namespace UnityEngine
{
    internal static class StandIns
    {
        internal static void Reset()
        {
            FileBasedPrefs.Unload();
            Steamworks.SteamUserStats.Clear();
            AMEvents.Ad.Banner.Clear();
            AppAdvisory.SharingSystem.VSSHARE.Clear();
        }
    }
}
