/*
 * Outside Android, Awake picks a random background sprite and may swap in the special back object.
 */
using UnityEngine;

public class LoadImage : MonoBehaviour
{
    public Sprite[] Backs;
    public UnityEngine.UI.Image CurBack;
    public GameObject UsualBack;
    public GameObject SpecialBack;
    public bool ShowSpecial;
	// Use this for initialization
	void Awake () {
	    if (Application.platform == RuntimePlatform.Android)
	        return;
        int index = Random.Range(0, Backs.Length);
        CurBack.sprite = Backs[index];
        if (ShowSpecial)
        {
            // Integer Random.Range excludes 60, so values 46–59 pass, which is 14 chances in 60.
            int specChance = Random.Range(0, 60);
            if (specChance > 45)
            {
                SpecialBack.SetActive(true);
                UsualBack.SetActive(false);
            }
        }
    }
}
