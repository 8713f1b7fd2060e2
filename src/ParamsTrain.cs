/*
 * Holds a train's display stats, set in the inspector, plus an Index that TrainUISpawner assigns.
 * When NameNeedLocalize is set, Start treats NameTrain as a localization key and replaces it with
 * its translation.
 */
using System;
using UnityEngine;

public class ParamsTrain : MonoBehaviour {

    [Header("Наименование модели:")]
    public string NameTrain;
    [Header("Если имя нужно локализовать то ставим галку и выше пишем ключ:")]
    public bool NameNeedLocalize;
	[Header("МAX Скорость:")]
	public float MaxSpeed;
	[Header("MAX Мощность:")]
	public float MaxOutPut;
	[Header("Вес:")]
	public float Weight;
	[Header("Пассажировместимость:")]
	public float PeopleCapacity;
	[HideInInspector]
	public int Index;

    float CurMaxSpeed;

    // Use this for initialization
    void Start () 
	{
        if (NameNeedLocalize) NameTrain = Localizator.GetString(NameTrain);
    }
}
