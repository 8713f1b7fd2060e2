using UnityEngine;

public class NURotator : MonoBehaviour 
{
    public Vector3 SpeedVector;
    RectTransform rt;

    void Start()
    {
        rt = this.GetComponent<RectTransform>();
    }

	// Update is called once per frame
	void Update () 
    {
        // SpeedVector is in degrees per second around local axes.
        rt.Rotate(SpeedVector * Time.deltaTime);
	}
}
