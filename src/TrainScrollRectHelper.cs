/*
 * On Start, attaches a click handler to the Button of each ItemTrainIcon child, which scrolls the
 * ScrollRect to a position based on that child's index. The move runs as a coroutine that steps
 * once per fixed update, and a new click stops the running one first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class TrainScrollRectHelper : MonoBehaviour
{

    public ScrollRect scroll;
    int childCount;

    public float test;

    void Start()
    {
        ItemTrainIcon[] childs = GetComponentsInChildren<ItemTrainIcon>();
        childCount = childs.Length;
        for (int i = 0; i < childs.Length; i++)
        {
            // A per-iteration copy, so each lambda captures its own index rather than the shared
            // loop variable.
            int t = i;
            childs[i].GetComponent<Button>().onClick.AddListener(() => Click(t));
        }
    }

    public void Click(int clickIndex)
    {
        StopAllCoroutines();
        // Index 0 maps to 1, the top; 1 maps to 0.75 and 4 maps to 0. Higher indexes give negative
        // targets.
        StartCoroutine(LerpScroll(1 - 0.25f*clickIndex));
    }

    void Update()
    {
        // Copies the current position into the inspector-visible field test every frame.
        test = scroll.verticalNormalizedPosition;
    }

    IEnumerator LerpScroll(float pos)
    {
        float t = 0;
        float startPos = scroll.verticalNormalizedPosition;
        // Advances t by 0.1 per fixed update until it reaches 1, about ten steps, using unclamped
        // interpolation.
        while (t < 1)
        {
            scroll.verticalNormalizedPosition = Mathf.LerpUnclamped(startPos, pos, t);
            t +=  0.1f;
            yield return new WaitForFixedUpdate();
        }
        // Runs only if rounding left t above 1; it then applies that t once and steps back below
        // 1.
        while (t > 1)
        {
            scroll.verticalNormalizedPosition = Mathf.LerpUnclamped(startPos, pos, t);
            t -= 0.1f;
            yield return new WaitForFixedUpdate();
        }
    }
}
