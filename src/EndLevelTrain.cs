/*
 * Ends the level the first time a collider with a Train component enters the trigger; already
 * blocks any repeat, and Awake only logs the names of child colliders.
 */
using UnityEngine;

public class EndLevelTrain : MonoBehaviour {
    bool already = false;
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<Train>() && !already)
        {
            already = true;
            EndLevel();
        }     
    }

	void Awake() {
		Collider[] colliders = this.GetComponentsInChildren<Collider>();
		foreach(Collider childCollider in colliders){
			Debug.Log(childCollider.gameObject.name);
		}
	}
	
    public void EndLevel()
    {
        GameController.Instance.endLevel = true;
        GameController.Instance.StopTrainChoose();
    }
}
