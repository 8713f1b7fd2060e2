/*
 * Holds the data for one train's bio panel, all set in the inspector: photos, flags and spec
 * strings. KeyBio looks up the localization key on every read.
 */
using UnityEngine;

public class BioItem : MonoBehaviour
{
    public string KeyBio
    {
        get
        {
            return Localizator.GetString(_KeyBio);
        }
    }

    [SerializeField]
    private string _KeyBio;

    public Sprite[] Photos;
    public Sprite[] Flags;

    public string manufactureYear;
    public string Weight;
    public string Capacity;
    public string Power;
    public string Lenght;

    public bool BioEnable;

    string tempBio;
}
