using UnityEngine;

public class PlayButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Enter or Space acts like pressing play; a MainMenu must exist among the parents.
		if( Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) )
		{
			GetComponentInParent<MainMenu>().PlayButton();
		}
	}
}
