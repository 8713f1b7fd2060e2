/*
 * Forwards the GameObject's enable and disable to two UnityEvents set in the inspector, so scene
 * objects can react.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventOnEnable : MonoBehaviour
{
    public UnityEvent EventActivate;
    public UnityEvent EventDeactivate;

    void OnEnable()
    {
        EventActivate.Invoke();
    }

    private void OnDisable()
    {
        EventDeactivate.Invoke();
    }
}
