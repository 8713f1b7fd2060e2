/*
 * During the animator's IK pass, moves the right hand to rightHandPos and turns it to
 * rightHandRotation, blended by CurrentSmooth, while isIKActive is set; otherwise both weights are
 * set to 0 so the animation alone poses the hand.
 */
using UnityEngine;

public class IKTutorialMachinist : MonoBehaviour {

	public Transform rightHandPos;
	public Transform rightHandRotation;
	/// <summary>
	/// Used as both the position and the rotation weight: 0 keeps the animated pose, 1 puts the
	/// hand fully on the targets.
	/// </summary>
	public float CurrentSmooth = 0;
	public bool isIKActive;
	public float smoothBooster;

	private Animator animator;

	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator>();
	}

	void OnAnimatorIK()
	{
		if(animator)
		{
			if(isIKActive)
			{
				animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandPos.position);
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, CurrentSmooth);

				animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandRotation.rotation);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, CurrentSmooth);
			}
			else
			{
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
			}
		}
	}
}
