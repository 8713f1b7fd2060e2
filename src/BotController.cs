/*
 * Empty component whose Start and Update hooks do nothing, so attaching it has no effect.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
