/*
 * Runs inspector-assigned EventDelegate lists when a collider enters or exits, but only while
 * activated and only for a matching collider. Excecute applies one filter: the player's Train
 * among the collider's parents, or the criteria Transform among those parents, or, when neither is
 * set, any collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class TTrigger : MonoBehaviour {
    public bool isCriteriaPlayer;
    public Transform criteria;
    public bool autoDestroy = false;
    public bool activated = false;
    [HideInInspector]
    public List<EventDelegate> onTriggerEnter = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> onTriggerExit = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> onTriggerStay = new List<EventDelegate>();

    protected virtual void OnTriggerEnter(Collider col)
    {
        Excecute(onTriggerEnter, col);
    }

    void OnTriggerExit(Collider col)
    {
        Excecute(onTriggerExit, col);
    }

    void Excecute(List<EventDelegate> events, Collider col)
    {
        bool allow = false;
        if (activated)
        {
            if (isCriteriaPlayer)
            {
                if (col.GetComponentInParent<Train>() == Train.player)
                {
                    EventDelegate.Execute(events);
					allow = true;
                }
            }
            else if (criteria)
            {
                List<Transform> parents = new List<Transform>(col.GetComponentsInParent<Transform>());
                if (parents.Contains(criteria))
                {
                    EventDelegate.Execute(events);
					allow = true;
                }
            }
            else
            {
                EventDelegate.Execute(events);
				allow = true;
            }
        }

		// A trigger that fires is one-shot: it destroys its GameObject or clears activated, and
		// stays silent until something such as TTriggerManager or CircleLineControl sets activated
		// again.
		if (allow)
		{
			if (autoDestroy) {
				Destroy(gameObject);
			}
			else
			{
				activated = false;
			}
		}
	}
}
