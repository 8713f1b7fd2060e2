/*
 * One second after Start, places a linePrefab child for each train door after the first. Each
 * child sits along local X at that door's straight-line distance from the first door.
 */
using UnityEngine;
using System.Collections.Generic;

public class StationDoorsLineSpawner : MonoBehaviour
{
	public GameObject linePrefab;

	List<Vector3> linePositions = new List<Vector3>();

	// Use this for initialization
	void Start ()
	{
		Invoke("InvokeStart", 1f);
	}

	void InvokeStart () {
		SpawnLines(GameController.Instance.trains);
	}

	void SpawnLines(Train[] trains)
	{
		Vector3 FirstPos = Vector3.zero;
		foreach (Train train in trains)
		{
			foreach (Transform pos in train.doorsPosition)
			{
				if (FirstPos == Vector3.zero) {
					FirstPos = pos.position;
				} else {
					// Only the distance is kept, so doors 3 and 5 units from the first give lines
					// at x = 3 and x = 5 regardless of direction.
					linePositions.Add(new Vector3(Vector3.Distance(FirstPos, pos.position), 0, 0));
				}
			}
		}
		foreach (Vector3 pos in linePositions)
		{
			GameObject line = Instantiate(linePrefab, transform, false);
			line.transform.localPosition = pos;
		}
	}

}
