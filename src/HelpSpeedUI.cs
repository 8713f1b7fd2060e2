using UnityEngine;

/// <summary>
/// The hint to keep to the recommended speed. Stations turn visibleHelp off; UISpeedometer hides
/// the hint on over-speed or at speed without help, and otherwise shows it again when visible.
/// </summary>
public class HelpSpeedUI : MonoBehaviour
{
    public static HelpSpeedUI Instance;

    public GameObject Help;
    public bool visibleHelp = true;

    void Awake()
    {
        Instance = this;
    }

    public void StopHelp()
    {
        Help.SetActive(false);
    }

    public void Reset()
    {
        Help.SetActive(visibleHelp);
    }
}
