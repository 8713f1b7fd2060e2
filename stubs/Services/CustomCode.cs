// Stand-in for the maker's custom-resources plug-in (namespace CustomCode): it has nothing to load
// here, so it is ready at once and calls back straight away.
using System;

namespace CustomCode
{
    public class CustomResourcesManager
    {
        public static CustomResourcesManager Instance { get; } = new CustomResourcesManager();

        public static void isInitPlugin(Action callback) => callback?.Invoke();

        /// <summary>Told when the game goes inactive (a restart); it holds nothing to release.</summary>
        public void OnApplicationInactive() { }
    }
}
