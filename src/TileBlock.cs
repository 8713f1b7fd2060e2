/*
 * A reusable track segment that WayController places and recycles. ChangePosition shows the model,
 * snaps the block onto WayController's EndBuild, hands its EndPos on as the next build point and
 * queues its waypoints on RouteController. Once itemWay marks the block active, it watches the
 * player's distance. When the player is farther away than the block's length, it hides itself,
 * returns a block to WayController's pool and triggers generation of another.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileBlock : MonoBehaviour {

    public enum TypeBlock
    {
        Linear,
        Turn,
        Station
    }

    [Header("Тип блока:")]
    public TypeBlock ItemType;
    [Header("Обрабатывать дистанцию с поездом:")]
    public bool ActiveBlock;
    [Header("Позиция поезда игрока:")]
    public Transform player;
    [Header("Стартовая точка блока:")]
    public Transform StartPos;
    [Header("Конечная точка блока:")]
    public Transform EndPos;
    [Header("Модель:")]
    public GameObject Model;
    private float lenghtBegin;
    private float lenghtTile;
    public float rotationTile;
    [Header("Список точек:")]
    public List<Transform> WayPoints = new List<Transform>();
 
	public TileBlock () {}

    void OnEnable () {
        // Blocks start hidden until ChangePosition places them.
        Model.SetActive(false);
	}

    void Awake () {
        // Устанавливаем длину блока.
        lenghtTile = EndPos.position.z - StartPos.position.z;
        // Запоминаем изначальную длину блока.
        lenghtBegin = lenghtTile;
    }

	void FixedUpdate () {
        if (ActiveBlock)
        {
            DistanceCheck();
        }
    }

    void DistanceCheck()
    {
        // Distance is measured from the block's pivot, so a block 40 long is released once the
        // player is more than 40 away from it.
        if (Vector3.Distance(transform.position, player.transform.position) > lenghtBegin)
        {
            ActiveBlock = false;
            Model.SetActive(false);
            // ReturnBlock pools the oldest live block, CurrentBlock[0], before a new one is drawn.
            WayController.Instance.ReturnBlock(ItemType);
            WayController.Instance.GenerateWay();
        }
    }

    public void ChangePosition()
    {
        // Включаем блок со старта блока.
        Model.SetActive(true);
        // Задаем позицию.
        transform.position = new Vector3(WayController.Instance.EndBuild.position.x,transform.position.y,WayController.Instance.EndBuild.position.z);
        // Задаем нужный поворот.
        transform.rotation = Quaternion.Euler(WayController.Instance.EndBuild.eulerAngles.x, WayController.Instance.EndBuild.eulerAngles.y, WayController.Instance.EndBuild.transform.eulerAngles.z);
        // Запоминаем поворот конечной точки.
        rotationTile = EndPos.rotation.eulerAngles.y;
        // Двигаем стартовую точку у Спавнера вперед.
        WayController.Instance.BuildWay(EndPos.position, rotationTile);

        SetWayPoint();
    }

    public void SetWayPoint()
    {
        for (int i = 0; i < WayPoints.Count; i++)
        {
            RouteController.Instance.CurrentPoints.Add(WayPoints[i]);
        }
    }
}
