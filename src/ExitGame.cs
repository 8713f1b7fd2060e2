/*
 * Exit closes the running application through Application.Quit.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{

    public void Exit()
    {
        Application.Quit();
    }
}
