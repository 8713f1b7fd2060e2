/*
 * Drives one passenger's walking and state through a NavMeshAgent and an Animator. Passengers who
 * are outside, or not going to the train, wander to random points in their station's spawn
 * collider. GoInside sends an outside passenger to the nearest train, GoAway sends one to the
 * nearest exit, and the CloseDoors, PassangersPanic and TrainGoDepo events move passengers between
 * states. Root motion sets the agent's speed, and ChangeSpeed feeds the agent's velocity back into
 * the animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


public class PassangerController : MonoBehaviour
{

	public enum PState { outside, goExit, goSit, inside, dontGoingTrain };

	Animator animControl;
	NavMeshAgent worker;

	Transform transform_this;

	public GameObject mesh;
	public Transform[] walkPoints;
	public Transform[] targetPoints;

	public PState state;
	public GameObject checkTicketIcon;

	public Transform destination;
	public bool taken;
	public Station station;
	public Collider col;
	public bool pathPending;
	public bool canSit;
	public float minSpeed = 0.3f;
	public float maxSpeed = 5f;

	float speed = 0.3f;

	public bool canGoToTrain = true;

	Vector3 previosPos;

	private void OnEnable()
	{
		worker = this.GetComponent<NavMeshAgent>();
		animControl = this.GetComponent<Animator>();

		transform_this = transform;

		if(checkTicketIcon)
		{
			checkTicketIcon.SetActive(false);
		}

		worker.avoidancePriority = Random.Range(1, 100);

		speed = minSpeed;

		EventAgregator.AddListener("CloseDoors", IsDoorsClosed);
		InvokeRepeating("ChangeSpeed", 0, 0.3f);

		EventAgregator.AddListener("PassangersPanic", CrashPanic);
		EventAgregator.AddListener("TrainGoDepo", DontGoingTrain);

		// A passenger enabled while the crash mini game runs starts panicking at once.
		if(MiniGameCrashController.isPlaing)
		{
			CrashPanic();
			SteamStatsAndAchievements.SetAchiv(AchivData.rebel);
		}
	}

	private void OnDisable()
	{
		state = PState.outside;

		CancelInvoke("ChangeSpeed");

		EventAgregator.RemoveListener("CloseDoors", IsDoorsClosed);
		EventAgregator.RemoveListener("PassangersPanic", CrashPanic);
		EventAgregator.RemoveListener("TrainGoDepo", DontGoingTrain);
	}

	void DontGoingTrain()
	{
		if(state != PState.inside)
		{
			state = PState.dontGoingTrain;
		}
	}


	void IsDoorsClosed()
	{
		// A passenger still walking to the train when the doors close is sent back to wander
		// outside.
		if(state == PState.goSit && worker.isActiveAndEnabled)
		{
			worker.SetDestination(GetTargetPosition());
			state = PState.outside;
		}
	}

	public void Disable()
	{
		worker.enabled = false;
	}

	public void Sit(Transform sitPoint)
	{
		worker.enabled = false;

		transform_this.position = sitPoint.position;
		transform_this.rotation = sitPoint.rotation;

		animControl.SetBool("sit", true);
	}

	void FixedUpdate()
	{
		if(state == PState.outside || state == PState.dontGoingTrain)
		{
			// Wandering: once within 0.5 units of the current destination, the passenger picks a
			// new random point.
			var distance = Vector3.Distance(transform_this.position, worker.destination);

			if(distance < 0.5f)
			{
				worker.SetDestination(GetTargetPosition());
			}
		}
	}

	public void GoInside(List<Train> trains)
	{
		if(state == PState.outside)
		{
			// The list is sorted in place, so the caller's trains end up ordered by distance from
			// this passenger.
			trains.Sort(delegate (Train t1, Train t2)
			{
				return Vector3.Distance(t1.stayCollider.transform.position, transform_this.position).CompareTo(
						Vector3.Distance(t2.stayCollider.transform.position, transform_this.position));
			});

			var target = Utils.GetRandomPositionInsideCollider(trains[0].stayCollider);

			float maxDist = 50;

			// Speed grows with distance up to 50 units. For example, 25 units gives ratio 0.5 and,
			// with the default limits, speed 0.3 + 0.5 × 4.7 = 2.65.
			float ratio = Mathf.InverseLerp(0, maxDist, Vector3.Distance(transform.position, target));

			speed = Mathf.Lerp(minSpeed, maxSpeed, ratio);

			// Sit or Disable may have turned the agent off, and it must be active before
			// SetDestination can take effect.
			worker.enabled = false;
			worker.enabled = true;

			worker.SetDestination(target);
			state = PState.goSit;
			taken = true;
		}
	}

	void ChangeSpeed()
	{
		// Forward is the speed field scaled by the agent's velocity relative to its own speed. For
		// example, at half speed with speed 2, Forward is 1.
		animControl.SetFloat("Forward", Mathf.Lerp(0f, speed, Mathf.InverseLerp(0f, worker.speed, worker.velocity.magnitude)));
	}

	void CrashPanic()
	{
		StartCoroutine(CrashRoutine(3f));
	}

	IEnumerator CrashRoutine(float time)
	{
		// After the delay the passenger can no longer sit, runs at maxSpeed and, unless already
		// inside a train, heads for the station exit.
		yield return new WaitForSeconds(time);
		canSit = false;
		speed = maxSpeed;

		if(state != PState.inside)
		{
			GoAway(station);
		}

		StartCoroutine(PanikaSound());
	}

	IEnumerator PanikaSound()
	{
		while(true)
		{
			// The shared source is restarted only when it is silent, so many panicking passengers
			// do not retrigger it.
			if(!PassangersManager.Instance.panikaSound.isPlaying)
			{
				PassangersManager.Instance.panikaSound.Play();
			}

			yield return new WaitForSeconds(1f);
		}
	}

	public void GoAway(Station _station)
	{
		state = PState.goExit;
		worker.avoidancePriority = 1;

		station = _station;
		transform.SetParent(station.transform);
		station.passangers.Add(this);
		worker.enabled = true;

		animControl.SetBool("sit", false);

		if(station.exitPoint.Count > 0)
		{
			station.exitPoint.Sort(delegate (Transform p1, Transform p2)
			{
				return Vector3.Distance(p1.position, transform_this.position).CompareTo(
						Vector3.Distance(p2.position, transform_this.position));
			});

			worker.SetDestination(station.exitPoint[0].position);
		}
		else
		{
			var target = Utils.GetRandomPositionInsideCollider(station.passangerSpawnCollder);

			worker.SetDestination(target);
		}

		canGoToTrain = false;

		previosPos = transform.position;
		StartCoroutine(DontStopCostil());
	}

	/// <summary>
	/// If the passenger has not moved 1 unit from where GoAway left it within 3 s, it is nudged 0.1
	/// on each axis every frame until it has.
	/// </summary>
	IEnumerator DontStopCostil()
	{
		var time = 0f;

		while(Vector3.Distance(previosPos, transform.position) < 1)
		{
			time += Time.deltaTime;

			if(time > 3f)
			{
				transform.position += new Vector3(0.1f, 0.1f, 0.1f);
			}

			yield return null;
		}
	}

	Vector3 GetTargetPosition()
	{
		Vector3 pos = new Vector3();

		pos = Utils.GetRandomPositionInsideCollider(station.passangerSpawnCollder);
		pos.y = transform.position.y;

		return pos;
	}

	void OnAnimatorMove()
	{
		// Root motion sets the agent's speed, and the added 0.01 keeps that speed above zero.
		worker.speed = ((animControl.deltaPosition) / Time.deltaTime).magnitude + 0.01f;
	}
}
