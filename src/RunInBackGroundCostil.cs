using UnityEngine;

/// <summary>
/// Turns off running in the background once at start.
/// </summary>
public class RunInBackGroundCostil : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Application.runInBackground = false;
    }
}
