using UnityEngine;

public class EndLevelTrain : MonoBehaviour {
    bool already = false;
    /// <summary>
    /// The flag lets only the first train contact end the level, even if several cars pass through
    /// the trigger.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<Train>() && !already)
        {
            already = true;
            EndLevel();
        }     
    }

	void Awake() {
		Collider[] not0 = this.GetComponentsInChildren<Collider>();
		foreach(Collider tempCollider0 in not0){
			Debug.Log(tempCollider0.gameObject.name);
		}
	}
	
    public void EndLevel()
    {
        GameController.Instance.endLevel = true;
        GameController.Instance.StopTrainChoose();
    }
}
