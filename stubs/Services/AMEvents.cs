// Stand-in for the maker's ads plug-in (namespace AMEvents): no ad is ever ready here, so Show does
// nothing and the stand-in raises none of the ad events itself; banners stay on until the game
// disables them (after an ad-removal purchase). AMEvents.PauseEvent/ResumeEvent are the plug-in's
// pause and resume of the game around an ad, which never shows.
using System;

namespace AMEvents
{
    public static class Ad
    {
        public static event Action CrossClicked;

        /// <summary>Shows or hides the close cross over the banner; there is no banner drawn here.</summary>
        public static void EnableCross(bool enable) { }

        public static class Banner
        {
            static bool disabled;
            internal static void Clear() => disabled = false;

            public static bool IsAdDisabled() => disabled;
            public static void DisableAd() => disabled = true;
        }

        public static class Interstitial
        {
            public static event Action Closed;
            public static event Action Impression;

            public static bool IsReady() => false;
            /// <summary>Shows an interstitial if one is ready; none ever is.</summary>
            public static void Show() { }
        }

        public static class RewardedVideo
        {
            public static event Action<int> Success;
            public static event Action Closed;
            public static event Action Impression;

            public static bool IsReady() => false;
            /// <summary>Shows a rewarded video if one is ready; none ever is.</summary>
            public static void Show() { }
        }
    }

    public static class AMEvents
    {
        public static event Action PauseEvent;
        public static event Action ResumeEvent;
    }
}
