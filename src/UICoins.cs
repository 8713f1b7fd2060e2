/*
 * Mirrors Stats.Exp into a UILabel every frame, and removes itself at start if no label is found.
 */
#pragma warning disable 162

using UnityEngine;

public class UICoins : MonoBehaviour
{
    public UILabel label;

    private void Start()
    {
        if (!label) label = GetComponent<UILabel>();
        if (!label) Destroy(this);
    }

    private void Update()
    {
        label.text = Stats.Exp.ToString();
    }
}
