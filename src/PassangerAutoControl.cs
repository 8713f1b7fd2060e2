using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PassangerAutoControl : MonoBehaviour {

    public Animator animControl;
    public NavMeshAgent worker;
    public List<Transform> points;
    int num;
    public bool walk;
	// Use this for initialization
	void Start ()
    {
        // Range with integer bounds leaves out the upper bound, so Count lets every point be picked.
        num = Random.Range(0, points.Count);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (walk)
        {
            animControl.SetFloat("Forward", worker.speed);

            if (worker.remainingDistance < 1)
            {
                num = Random.Range(0, points.Count);
                worker.SetDestination(points[num].position);
            }
        }
        else
        {
            animControl.SetFloat("Forward", 0);
        }
    }

    /// <summary>
    /// Points are appended to the list rather than replacing it, and walking starts at once.
    /// </summary>
    public void SetWayPoints(Transform[] way)
    {
        for (int i = 0; i < way.Length; i++)
        {
            points.Add(way[i]);
        }
        walk = true;
    }

    public void DestroyMe()
    {
        Destroy(gameObject);
    }
}
