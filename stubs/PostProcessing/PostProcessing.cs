// Stand-in for Unity's Post Processing Stack v1 (UnityEngine.PostProcessing): the behaviour on a
// camera and the profile asset with its depth-of-field switch. Plain holders; nothing is rendered.

namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { }

    public class PostProcessingProfile : ScriptableObject
    {
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
    }

    public class DepthOfFieldModel
    {
        public bool enabled;
    }
}
