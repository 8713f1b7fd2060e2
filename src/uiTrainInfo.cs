/*
 * Shows a garage train card as bought or locked, based on Stats.IsTrainBuyed for NameTrain. Start
 * draws it once, and each "UpdatePrices" message while it is enabled redraws it. A bought train
 * shows the Access objects, hides Lock and Locked, and tints the icon white. Otherwise the reverse
 * applies and the icon is tinted None.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Отображение инфы о поезде в меню, запирание, отпирание.
/// </summary>
public class uiTrainInfo : MonoBehaviour {

	public Text SilverPrice;

	public GameObject Lock;

	public GameObject[] Access;
	public GameObject[] Locked;

    public Image IconTrain;

    public string Silver;
    public string NameTrain;

    public Color32 None;

    private void OnEnable() {
		EventAgregator.AddListener("UpdatePrices", UpdateInfo);
	}

	// Use this for initialization
	void Start () {
		UpdateInfo();
	}
	
	private void OnDisable() {
		EventAgregator.RemoveListener("UpdatePrices", UpdateInfo);
	}

	public void UpdateInfo()
	{
        // Concatenating with string.Empty turns a null Silver into empty text.
        SilverPrice.text = string.Empty + Silver;

        if (Stats.IsTrainBuyed(NameTrain))
        {
            Lock.SetActive(false);
            IconTrain.color = Color.white;            
            foreach (GameObject go in Access)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in Locked)
            {
                go.SetActive(false);
            }
        }
		else
		{
            Lock.SetActive(true);
            IconTrain.color = None;
            foreach (GameObject go in Access)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in Locked)
            {
                go.SetActive(true);
            }
        }
	}
}
