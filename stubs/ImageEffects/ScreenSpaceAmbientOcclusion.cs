// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): the
// ambient-occlusion effect on a camera, switched by `enabled`; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
}
