/*
 * Activates each item with about even odds at Start. Integer Random.Range(1, 100) yields 1 to 99,
 * of which 49 are even, so the chance is 49/99. Items not picked keep their current state.
 */
using UnityEngine;

public class RandomActivator : MonoBehaviour {
    public GameObject[] Items;
    float res;

    void Start()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            res = UnityEngine.Random.Range(1, 100);
            if (res % 2 == 0)
            {
                Items[i].SetActive(true);
            }
        }
    }
}
