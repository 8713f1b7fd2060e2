/*
 * Shows the crash mini-game's time and sets the panel's Animator flag when the train stops or
 * starts. Activate turns the panel on three seconds later and subscribes to the controller's
 * change, win and lose events. A change rewrites the time text, and a win or a loss hides the
 * panel. The animationForward property keeps the Animator's "forward" bool in step with a stored
 * field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameCrashView : MonoBehaviour
{
    [SerializeField]
    Text time;

    [SerializeField]
    Animator animator;

    private bool _animationForward = false;
    bool animationForward
    {
        get
        {
            return _animationForward;
        }
        set
        {
            this.animator.SetBool("forward", value);
            _animationForward = value;
        }
    }

    void Awake()
    {
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
    }

    void OnEnable()
    {
        // Re-applies the stored flag so the Animator matches the field every time the panel is
        // enabled.
        this.animator.SetBool("forward", animationForward);
        EventAgregator.AddListener("TrainStoped", MaximaizeView);
        EventAgregator.AddListener("TrainStarted", MinimizeView);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("TrainStoped", MaximaizeView);
        EventAgregator.RemoveListener("TrainStarted", MinimizeView);
    }

    void MinimizeView()
    {
        this.animationForward = true;
    }

    void MaximaizeView()
    {
        this.animationForward = false;
    }

    public void Activate(MiniGameCrashController controller)
    {
        Invoke("SetActiveInvoke", 3);

        controller.onChange += onControllerChange;
        controller.onWin += onControllerWin;
        controller.onLoose += onControllerLoose;
    }

    void SetActiveInvoke()
    { 
        this.gameObject.SetActive(true);
    }

    void onControllerChange(System.Collections.Generic.List<object> changes)
    {
        DateTime t = new DateTime();
        // changes[0] is a whole number of seconds: 75 becomes 00:01:15 through TimeOfDay.
        t = t.AddSeconds((int)changes[0]);

        this.time.text = t.TimeOfDay.ToString();
    }

    void onControllerWin()
    {
        this.gameObject.SetActive(false);
    }

    void onControllerLoose()
    {
        this.gameObject.SetActive(false);
    }
}
