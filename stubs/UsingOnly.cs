// Stand-in for the namespaces that the game's files name in a `using` directive and use nothing
// from: Rewired (input), DG.Tweening (DOTween), MyBox, ch.sycoforge.Decal (Easy Decal),
// UnityEngine.Purchasing (Unity IAP), UnityEngine.SocialPlatforms. A namespace has to hold a type
// to exist for the game's build, so each holds one empty internal class. Also UnityEngine.Analytics
// (Unity Analytics), whose Analytics.CustomEvent writes the event's name to the log.
using System.Collections.Generic;

namespace Rewired { internal class UsingOnly { } }
namespace DG.Tweening { internal class UsingOnly { } }
namespace MyBox { internal class UsingOnly { } }
namespace ch.sycoforge.Decal { internal class UsingOnly { } }
namespace UnityEngine.Purchasing { internal class UsingOnly { } }
namespace UnityEngine.SocialPlatforms { internal class UsingOnly { } }

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
            => Debug.Log("Analytics: " + customEventName);
    }
}
