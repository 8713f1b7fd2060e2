// Stand-in for the maker's utilities plug-in (namespace AMUtils): AMNetwork reports the machine's
// network state as the engine gives it (Application.internetReachability, which
// EngineHost.SetReachability sets).
using UnityEngine;

namespace AMUtils
{
    public static class AMNetwork
    {
        public static bool IsConnected() => Application.internetReachability != NetworkReachability.NotReachable;
    }
}
