/*
 * Walks a NavMeshAgent between randomly chosen points and feeds the agent's speed to the
 * animator's Forward value.
 */
using UnityEngine;

public class WorkerController : MonoBehaviour 
{
    public Animator animControl;
	public UnityEngine.AI.NavMeshAgent worker;
    public Transform[] points;
    int num = 0;
    

	// Use this for initialization
	void Start () 
    {
        num = Random.Range(0, points.Length);
        worker.SetDestination(points[num].position);
	}
	
	// Update is called once per frame
	void Update () 
    {
        animControl.SetFloat("Forward", worker.speed);

		// Within 1 unit of the target, a new random point is picked, which may be the same point
		// again.
		if (worker.remainingDistance < 1.0f) {

            num = Random.Range(0, points.Length);
            worker.SetDestination(points[num].position);
		}

	}

   
}
