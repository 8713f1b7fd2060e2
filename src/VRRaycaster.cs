/*
 * Gaze selector: each physics step it casts a ray from Center along its forward axis against the
 * VRLayout layer. The private state machine goes from free to busy when the ray first hits a
 * VRCabine. It starts the Lerp fill coroutine, moves to finish after the fill, and returns to free
 * only when the ray misses. Success on the target runs only if the ray has not missed during the
 * fill. Nothing updates while the game menu is paused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VRRaycaster : MonoBehaviour {
	public enum State {free = 0,start = 1, busy = 2, finish = 3 }

	public Image Point, Select, FillProccess;

	[Header ("Центр откуда стреляем лучем:")]
	public GameObject Center;

	[Header ("Длина луча:")]
	public float RayLenght;
	/// <summary>
	/// Recomputed each step as a one-bit mask: layer index n gives 1 &lt;&lt; n.
	/// </summary>
	public int layout;
	RaycastHit hit;
	Ray ray;
	public float duration;
	public GameObject[] tags;
	private State statemachine;
	private Sprite standartIcn;
	private VRCabine target;
	void Start()
	{
		Input.gyro.enabled = true;
		standartIcn = Select.sprite;
	}
	void FixedUpdate() 
	{
		if(NGameMenu.Instance.State != NGameMenu.NGameMenuState.Pause)
		{
		ray.origin = Center.transform.position;
		ray.direction = Center.transform.forward;
		layout = 1 << LayerMask.NameToLayer ("VRLayout");
			if (Physics.Raycast (ray, out hit,RayLenght, layout)) 
			{
				Transform objectHit = hit.transform;
				switch (statemachine) 
				{
				case State.free:
					// Tag objects are hidden while the gaze rests on a VR object.
					foreach(GameObject g in tags)
					{
						g.SetActive(false);
					}
					StopCoroutine ("Lerp");
					Point.enabled = false;
					Select.enabled = true;
					FillProccess.fillAmount = 0;
					// A hit without a VRCabine returns and leaves the state free, so the next step
					// tries again.
					if (hit.collider.GetComponent<VRCabine> ()) 
					{
						// The fill acts on the target it started on, wherever the gaze slides meanwhile.
						target = hit.collider.GetComponent<VRCabine> ();
						hit.collider.GetComponent<VRCabine> ().StartAction ();
						Select.sprite = hit.collider.GetComponent<VRCabine> ().GetIcon ();
					} 
					else return;
					// Moving to busy makes later hits do nothing until the fill ends.
					statemachine = State.busy;
					StartCoroutine ("Lerp");
						break;
				case State.busy:
						break;
				// After a completed fill the crosshair returns but the state stays finish, so the
				// same object cannot fire again until the gaze leaves it.
				case State.finish:
					Point.enabled = true;
					Select.enabled = false;
					break;
				}
			}
			else 
			{
				// A miss resets the selector and cancels any running fill's Success, because the
				// state goes back to free.
				Point.enabled = true;
				Select.enabled = false;
				Select.sprite = standartIcn;
				FillProccess.enabled = false;
				FillProccess.fillAmount = 0;
				statemachine = State.free;
				foreach(GameObject g in tags)
				{
					// Tags reappear only while the section has not ended.
					g.SetActive(!GameController.Instance.EndSection);
				}
			}
		}
	}
	/// <summary>
	/// Fills the progress image over duration seconds of unscaled time, so it runs even with time
	/// scaled to zero. Each frame t = 1 - remaining/duration; with duration 2 and 1 second left, t
	/// is 0.5 and the fill moves halfway to 1.
	/// </summary>
	IEnumerator Lerp()
	{
		float end = Time.unscaledTime + duration;
		FillProccess.enabled = true;
		if (statemachine == State.free)
			StopCoroutine ("Lerp");
		while (Time.unscaledTime < end) 
		{
			float t = (end - Time.unscaledTime)/ duration;
			t = 1 - t;
			FillProccess.fillAmount = Mathf.Lerp (FillProccess.fillAmount, 1, t);
			yield return null;
		} 
		// A state reset to free by a miss means the gaze left, so the target's Success is skipped.
		if(statemachine != State.free)
		{
			target.Success();
		}
		statemachine = State.finish;
		FillProccess.enabled = false;
		FillProccess.fillAmount = 0;
	}
}
