/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class SpeedSettings : MonoBehaviour
{


    void Start()
    {
    }

    void Update()
    {

    }
}
