// Stand-in for the sharing plug-in (AppAdvisory.SharingSystem.VSSHARE): taking a screenshot raises
// OnScreenshotTaken with a blank texture; the share button only logs, as there is no share sheet
// here.
using System;
using UnityEngine;

namespace AppAdvisory.SharingSystem
{
    public static class VSSHARE
    {
        public static event Action<Texture2D> OnScreenshotTaken;
        internal static void Clear() => OnScreenshotTaken = null;

        public static void DOTakeScreenShot() => OnScreenshotTaken?.Invoke(new Texture2D());
        public static void DOOpenScreenshotButton() => Debug.Log("VSSHARE: share screenshot");
    }
}
