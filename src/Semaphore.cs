/*
 * Keeps one instance as Instance and switches two groups of objects. ShowGo and ShowStop each hide
 * both groups first, so after either call only the requested group is active.
 */
using UnityEngine;

public class Semaphore : MonoBehaviour {

    public static Semaphore Instance;
    public GameObject[]Go; //Объект семафора : Go[0], Go[1];
    public GameObject[]Stop;

    void Awake()
    {
        if (Instance) {
            // Destroy(this) removes only this component from a duplicate, not its GameObject.
            Destroy(this);
        }
        else {
            Instance = this;
        }
        HideAll();
    }

    // Update is called once per frame
    void Update () {

    }

    public void ShowGo()
    {
        HideAll();
        foreach (GameObject order in Go)
            order.SetActive(true);
    }
    public void ShowStop()
    {
        HideAll();
        foreach (GameObject order in Stop)
            order.SetActive(true);
    }
    public void HideAll()
    {
        foreach (GameObject order in Go)//скрыть Go семафоры
            order.SetActive(false);
        foreach (GameObject order in Stop)//скрыть Stop семафоры
            order.SetActive(false);
    }
}
