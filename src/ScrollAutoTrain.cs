/*
 * Scrolls the train list vertically to a fixed position for each selected train index. While
 * enabled, ChangeScroll listens to the selection event of TrainUISpawner, and each selection
 * restarts the Lerp coroutine, which moves the list's local y toward target over half a second.
 * StopLerp lets other code halt the motion.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScrollAutoTrain : MonoBehaviour
{
    public ScrollRect ScrollTrain;
    public RectTransform list;
    public float target;
    private float temp;
    private float duration = 0.5f;


    void Start()
    {
        temp = 0.45f;
    }

    void OnEnable()
    {
        // TrainUISpawner.Instance must already exist when this component is enabled.
        TrainUISpawner.Instance.eventSelect.AddListener(ChangeScroll);
    }

    void OnDisable()
    {
        TrainUISpawner.Instance.eventSelect.RemoveListener(ChangeScroll);
    }

    /// <summary>
    /// Indices 2, 3 and 4 share the position 175; an index outside 0 to 13 leaves both the target
    /// and any running animation unchanged.
    /// </summary>
    public void ChangeScroll(int num)
    {
        switch (num)
        {
            case 0:
                target = 40;
                // Stopping by name before restarting keeps a single Lerp moving the list. The
                // string form is needed because StopCoroutine with a name only stops coroutines
                // started by name.
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 1:
                target = 109;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 2:
                target = 175;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 3:
                target = 175;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 4:
                target = 175;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 5:
                target = 200;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 6:
                target = 350;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 7:
                target = 400;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 8:
                target = 450;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 9:
                target = 480;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 10:
                target = 550;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 11:
                target = 600;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 12:
                target = 750;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
            case 13:
                target = 800;
                StopCoroutine("Lerp");
                StartCoroutine("Lerp");
                break;
        }
    }

    /// <summary>
    /// The factor t grows from 0 to 1 over duration, but each frame interpolates from the current y
    /// rather than a fixed start, so the motion slows as it nears the target. Example: 0.25 s in, t
    /// is 0.5 and that frame closes half of the remaining gap.
    /// </summary>
    IEnumerator Lerp()
    {
        float end = Time.time + duration;
        while (Time.time < end)
        {
            float t = (end - Time.time) / duration;

            t = 1 - t;

            list.transform.localPosition = new Vector3(list.localPosition.x,
                Mathf.Lerp(list.localPosition.y, target, t), list.localPosition.z);
            yield return null;
        }
    }

    public void StopLerp()
    {
        StopCoroutine("Lerp");
    }
}
