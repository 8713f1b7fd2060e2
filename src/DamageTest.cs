/*
 * Applies NumDamage to the train named NameTrain from the component's context menu.
 */
using UnityEngine;

public class DamageTest : MonoBehaviour {

    public string NameTrain;
    public float NumDamage;


    [ContextMenu("Test Damage:")]
    public void TestDamage()
    {
        Stats.SetDamageTrain(NameTrain, NumDamage);
    }
}
