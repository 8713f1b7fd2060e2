/*
 * On the ReverseVagon event, turns the model around if the Train component on the same object has
 * ReverseVagon set.
 */
using UnityEngine;

public class ReverseVagon : MonoBehaviour {

    public GameObject Model;
    public bool NeedTranslate;
    public float Koef;
    public bool Reversed;

    public ReverseVagon() { }

    void OnEnable () {
        EventAgregator.AddListener("ReverseVagon", Reverse);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("ReverseVagon", Reverse);
    }

    void Reverse()
    {
        // Each event rotates by 180 degrees again, so two events restore the original facing while
        // Reversed stays true; the shift by Koef runs along the model's turned local z.
        if (gameObject.GetComponent<Train>().ReverseVagon)
        {
            Model.transform.Rotate(0, 180, 0);
            if (NeedTranslate)
            {
                Model.transform.Translate(0, 0, Koef);
            }
            Reversed = true;
        }
    }
}
