using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window that tells of a daily mission done and the silver it paid.
/// </summary>
public class MissionsInteface : MonoBehaviour
{
    public static MissionsInteface Instance;

    public GameObject Window;
    public Text Description;
    public Text Silver;

    void Awake()
    {
        Instance = this;
    }

    public void SetInformation(string description, int silver)
    {
        Description.text = description;
        Silver.text = "+" + silver;
        Window.SetActive(true);
    }
}
