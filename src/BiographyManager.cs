/*
 * Fills a train biography panel with the train name, technical figures, flag and photo slots, and
 * a delayed biography text. Other code reaches the panel through the static Instance, which is set
 * each time the component is enabled, and calls SetInfo with a train and its bio data. A null bio
 * hides BioBtn instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class BiographyManager : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and never cleared, so it keeps pointing at this panel after it is disabled.
    /// </summary>
    public static BiographyManager Instance;

    public Text Biography;

    public Text NameTrain;
    public Text manufactureYear;
    public Text Power;
    public Text Lenght;
    public Text Weight;
    public Text Capacity;

    public GameObject[] Photos;
    public GameObject[] Flags;

    public GameObject BioBtn;

    void OnEnable()
    {
        Instance = this;
    }

    /// <summary>
    /// When bioItem is null, only BioBtn changes, so the texts and images keep the previous train's
    /// values.
    /// </summary>
    public void SetInfo(TrainSO train, BioItem bioItem)
    {
        if(bioItem!=null)
        {
            NameTrain.text = train.info.name;

            manufactureYear.text = bioItem.manufactureYear;
            Power.text = bioItem.Power;
            Lenght.text = bioItem.Lenght;                           
            Capacity.text = bioItem.Capacity;                
            Weight.text =  bioItem.Weight;

            // The biography text is written half a second later by the coroutine, not in this
            // call.
            StartCoroutine(InvokeLocolizeCostil(bioItem));

            // Every slot is hidden first, so flags and photos from a previously shown train do not
            // linger when the new one has fewer.
            foreach (GameObject Flag in Flags)
            {
                Flag.SetActive(false);
            }
            foreach (GameObject Photo in Photos)
            {
                Photo.SetActive(false);
            }

            // bioItem.Flags and bioItem.Photos must be no longer than the Flags and Photos slot
            // arrays. Example: with three photo slots and two photos, slots one and two show the
            // photos and slot three stays hidden.
            for (int i = 0; i < bioItem.Flags.Length; i++)
            {
                Flags[i].GetComponent<Image>().sprite = bioItem.Flags[i];
                Flags[i].SetActive(true);
            }
            for (int i = 0; i < bioItem.Photos.Length; i++)
            {
                Photos[i].GetComponent<Image>().sprite = bioItem.Photos[i];
                Photos[i].SetActive(true);
            }

            BioBtn.SetActive(true);
        }
        else
        {
            BioBtn.SetActive(false);
        }
    }

    IEnumerator InvokeLocolizeCostil(BioItem bioItem)
    {
        yield return new WaitForSeconds(0.5f);
        Biography.text = bioItem.KeyBio;
    }
}
