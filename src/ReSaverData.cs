/*
 * For trains 1 to 3 that Stats reports as bought by index, calls BuyTrain with the matching name.
 * This runs on enable and from the context menu.
 */
using UnityEngine;

public class ReSaverData : MonoBehaviour
{
    [Header("Поезд который купили в прошлой версии префсов:")]
    public int TestTrainBuyed;

    [ContextMenu("Set")]
    public void SetTestTrain()
    {
        Stats.BuyTrain(TestTrainBuyed);
        for (int i = 1; i < 4; i++ )
        {
            if (Stats.IsTrainBuyed(i))
            {
                Stats.BuyTrain(NamesTrains[i]);
            }
            
        }
    }

    /// <summary>
    /// Indices 1 to 3 are read, so at least four entries are needed.
    /// </summary>
    public string[] NamesTrains;

    void OnEnable()
    {
        for (int i = 1; i < 4; i++ )
        {
            if (Stats.IsTrainBuyed(i))
            {
                Stats.BuyTrain(NamesTrains[i]);
            }
            
        }
    }

}
