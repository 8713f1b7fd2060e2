// Stand-in for the Unity engine (UnityEngine.Animator): nothing is animated. An animator keeps the
// parameters the scripts set and read; it has no root motion and sends no OnAnimatorMove or
// OnAnimatorIK, and the IK goals set on it move nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public Vector3 deltaPosition => Vector3.zero;
        public float speed { get; set; } = 1f;

        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0f;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
    }
}
