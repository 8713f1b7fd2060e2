using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows Stats.Exp as the coin count. It is refreshed every frame, with no change events.
/// </summary>
public class NewUICoins : MonoBehaviour
{

    private Text text;
	// Use this for initialization
	void Start ()
	{
	    text = GetComponent<Text>();
	}
	
	// Update is called once per frame
    void Update()
    {
        text.text = Stats.Exp.ToString();
    }
}
