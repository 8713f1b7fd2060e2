/*
 * Defines a ScriptableObject asset, created from the MenuTrain/Train menu, that describes one
 * selectable train. It holds the prefabs and icon, unlock level, silver and gold prices, a free
 * flag, a DLC app id, and the display stats in TrainInfo. TrainInfo keeps the raw name private and
 * exposes it two ways: name passes it through Localizator.GetString when nameNeedLocalize is set,
 * and nonLocolizeName always returns it unchanged.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "NewTrain", menuName = "MenuTrain/Train", order = 1)]
public class TrainSO : ScriptableObject
{
    public GameObject trainModelPrefab;
    public ItemTrainIcon trainIconPrefab;
    public Sprite icon;
    /// <summary>
    /// The selection view compares this minus one with the player's level.
    /// </summary>
    public int levelToOpen;
    public int priceSilver;
    public int priceGold;
    public bool isFree;
    public TrainInfo info;
    /// <summary>
    /// Initialized to an empty string rather than null.
    /// </summary>
    public string dlcAppID = string.Empty;

    [Serializable]
    public class TrainInfo
    {
        [SerializeField]
        string _nameTrain;

        [Header("Если имя нужно локализовать то ставим галку и выше пишем ключ:")]
        public bool nameNeedLocalize;
        [Header("МAX Скорость:")]
        public float speed;
        [Header("MAX Мощность:")]
        public float power;
        /// <summary>
        /// Text shown for power, while power itself sets the length of the stat bar.
        /// </summary>
        public string powerString;
        [Header("Вес:")]
        public float weight;
        [Header("Пассажировместимость:")]
        public float passangers;
        public string name
        {
            get
            {
                if (nameNeedLocalize) return Localizator.GetString(_nameTrain);
                else return _nameTrain;
            }
        }

        public string nonLocolizeName
        {
            get
            {
                return _nameTrain;
            }
        }
    }


}
