using UnityEngine;

/// <summary>
/// Spawns one task row per mission into a scroll list; Instance holds whichever spawner woke last.
/// </summary>
public class TaskScrollSpawner : MonoBehaviour
{
    public static TaskScrollSpawner Instance;

    [Header("Что спауним:")]
    public GameObject TaskPrefab;

    [Header("Тестовый спаун:")]
    public int TestNum;

    [Header("Где спауним:")]
    public GameObject Target;

    private void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start ()
    {

	}

    //Метод для спавна префаба
    public void SpawnItem(BaseTask inputItem, int i)
    {
        var spawner = Instantiate(TaskPrefab);
        // worldPositionStays false keeps the prefab's own layout values under the UI parent
        // instead of converting its world position.
        spawner.transform.SetParent(Target.transform, false);

        spawner.GetComponent<itemInterfaceTask>().SetInformation(inputItem, i);
    }
}
