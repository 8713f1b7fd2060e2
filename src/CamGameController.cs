/*
 * Declares an empty MonoBehaviour whose only member is a parameterless constructor with no body.
 */
using UnityEngine;
using UnityEngine.UI;
using Syroza;

public class CamGameController : MonoBehaviour
{
    public CamGameController()
    {

    }
}
