/*
 * Lets enter events through only while the assigned TrainSpawner exists and is active; exit events
 * are not filtered.
 */
using UnityEngine;

public class TTrigger3st : TTrigger
{
    public TrainSpawner criteria;

	void Start()
	{

    }

    void Update() {

    }

    protected override void OnTriggerEnter(Collider col)
    {
		if (criteria)
		{
			if (criteria.active)
			{
				base.OnTriggerEnter(col);
			}
		}
    }
}
