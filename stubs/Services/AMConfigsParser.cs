// Stand-in for the maker's build-config plug-in (namespace AMConfigsParser): the build parameters
// of a normal release build (not the "screenshot" build), with a banner, on desktop.
namespace AMConfigsParser
{
    public static class AMBuildParamsInside
    {
        public static string build_type = "release";
        public static bool hasBanner = true;
        public static string platform = "windows";
        public static string payment = "free";
        public static string bundle = "com.example.traingame";
    }
}
