/*
 * Activates every object in go five seconds after Start.
 */
using UnityEngine;

public class WaitInitSteam : MonoBehaviour
{
    public GameObject[] go;

    void Start()
    {
        // The method is looked up by name, so renaming Wait requires changing this string as well.
        Invoke("Wait", 5);
    }

    void Wait()
    {
        foreach (var item in go)
        {
            item.SetActive(true);
        }
        
    }

    void TestSteamInit()
    {
        string user = Steamworks.SteamUser.GetSteamID().ToString();
    }
}
