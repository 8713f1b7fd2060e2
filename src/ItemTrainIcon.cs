/*
 * Shows one train's icon and name in a list entry. Spawn clones this prefab under a parent, fills
 * the clone from a TrainSO and adds a Button that carries the click callback. The selected
 * property shows or hides the selection image along with its flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class ItemTrainIcon : MonoBehaviour
{
    public UnityEngine.UI.Image icnTrain;
    public UnityEngine.UI.Text nameTrain;
    public GameObject curentClickImg;
    [SerializeField]
    private GameObject selectedImg;
    bool _selected;

    public bool selected 
    {
        get
        {
            return _selected;
        }
        set
        {
            _selected = value;
            selectedImg.SetActive(value);
        }
    }

    public virtual ItemTrainIcon Spawn(TrainSO train, Transform parent, UnityAction onClick)
    {
        var item = Instantiate(gameObject, parent).GetComponent<ItemTrainIcon>();
        item.icnTrain.sprite = train.icon;
        item.nameTrain.text = train.info.name;

        // The Button is added when the entry is spawned, so each clone's click runs the onClick
        // that was passed in.
        var btn = item.gameObject.AddComponent<UnityEngine.UI.Button>();
        

        btn.onClick.AddListener(onClick);

        return item;
    }

    public void Click()
    {
        curentClickImg.SetActive(true);
    }
}
