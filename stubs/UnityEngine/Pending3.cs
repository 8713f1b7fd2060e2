// temporary, replaced by issue 3: minimal placeholders of engine types that the package stand-ins
// need to compile (Texture, Texture2D, Screen); the full engine stand-in defines them.
namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }
    public static class Screen { public static int width => 1280; public static int height => 720; }
}
