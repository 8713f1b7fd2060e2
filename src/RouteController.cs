/*
 * Steers a target object along a queue of waypoints for the train to chase. Each fixed step the
 * target eases toward currentPoint. Once the train's nose gets within damper of the target, the
 * front waypoint is told its block has ended, it is dropped from CurrentPoints, and the next one
 * becomes currentPoint. TileBlock appends waypoints, and TrainEngine reads target and sets damper.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouteController : MonoBehaviour {

	public static RouteController Instance;
	[Header("Нос поезда, от которого считаем расстояние до точки.")]
	public Transform PivotTrain;
	[Header("Цель,куда едем.")]
    public Transform target;
	[Header("Точка куда стремится цель при смене позиции:")]
	public Transform currentPoint;
	public int cur;
	[Header("Актуальный список точек:")]
	public List<Transform> CurrentPoints = new List<Transform>();
    public float damper = 1;

	void Awake () {
		Instance = this;
	}

	void Start () {
		if (!target) {
			target = Utils.CreateEmpty(transform).transform;
			target.position = transform.position + transform.forward * 10;
		}
		// Detaching lets the target move independently of this object's hierarchy.
		target.parent = null;
	}

	void OnDrawGizmos(){
		Gizmos.DrawLine (gameObject.transform.position, currentPoint.position);
	}
		
	void FixedUpdate () {
        if (currentPoint) {
			target.position = Vector3.Lerp(target.position, currentPoint.position, 5*Time.deltaTime);
            if (Vector3.Distance(PivotTrain.position,target.position) < damper)
            {
                NextCall();
            }
        }
	}

	void NextCall(){
		if (CurrentPoints [0] != null) {
			cur++;
			// Сообщаем текущему элементу о том что он последний и нужно загружать новый блок.
			CurrentPoints [0].GetComponent<itemWay> ().EndBlock ();
			//Убираем сточки точку.
            CurrentPoints.Remove(CurrentPoints [0]);
			// Меняем цель.
			currentPoint = CurrentPoints [0];

			// cur counts passed waypoints; when it equals the number still queued, the train's
			// speed is zeroed.
			if (cur == CurrentPoints.Count) {
				TrainController.Instance.speed = 0;
			}
		} else
			CDebug.LogError ("В методе смены цели NextCall все пошло по пизде", null);
	}

	void RestartNum(){
		cur = 0;
	}
}
