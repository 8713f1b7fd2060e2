/*
 * Slides a pair of doors apart along axis. Start records the closed positions and derives the open
 * ones, Update places both doors by state, and Update eases state toward the goal that Open or
 * Close sets.
 */
using UnityEngine;

public class DoorsFix : MonoBehaviour
{
	public Vector3 axis;
	public Transform left;
	Vector3 leftClosedPos;
	Vector3 leftOpenPos;
	
	public Transform right;
	Vector3 rightClosedPos;
	Vector3 rightOpenPos;
	
	[Range(0,1)] public float state;
	float goal;
	
	void Start(){
		leftClosedPos = left.localPosition;
		leftOpenPos = leftClosedPos - axis;
		rightClosedPos = right.localPosition;
		rightOpenPos = rightClosedPos + axis;
	}
	
	void Update(){
		left.localPosition = Vector3.Lerp(leftClosedPos, leftOpenPos, state);
		right.localPosition = Vector3.Lerp(rightClosedPos, rightOpenPos, state);
		state = Mathf.Lerp(state, goal, Time.deltaTime);
	}
	
	
	public void Open(){
		goal = 1;
	}
	public void Close(){
		goal = 0;
	}
	
}
