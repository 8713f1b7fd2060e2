/*
 * Marks one label in Labels as the active tab by giving it the Active colour and all the others
 * Non; Start selects the first label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsWindow : MonoBehaviour
{

    public Color32 Active, Non;

    void Start()
    {
        Set(0);
    }

    public UnityEngine.UI.Text[] Labels;

    /// <summary>
    /// i must be a valid index into Labels.
    /// </summary>
    public void Set(int i)
    {

        foreach (UnityEngine.UI.Text label in Labels)
        {
            label.color = Non;
        }

        Labels[i].color = Active;
    }

}
