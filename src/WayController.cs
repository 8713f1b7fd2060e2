/*
 * Builds an endless track from pooled TileBlock objects. EndBuild marks where the next block
 * snaps, and each placed block moves EndBuild to its end and counts toward CurrentLenght.
 * GenerateWay places tunnel blocks until LenghtTunnel is reached, then a station, whose placement
 * resets the count. Tunnel blocks leave their pool while live in CurrentBlock and go back through
 * ReturnBlock; station blocks stay in StationBlock.
 */
using UnityEngine;
using System.Collections.Generic;

public class WayController : MonoBehaviour {

	public static WayController Instance;

    [Header("Включение генерации кривого пути:")]
    public bool TurnRoute;
	[Header("Последний стартовый блок на карте:")]
	public Transform LastBlock;
	[Header("Объект последней точки куда спаунить:")]
    public Transform EndBuild;
    [Header("Длина перегона:")]
    public int LenghtTunnel;
	[Header("Сколько блоков проехали между станциями:")]
    public int CurrentLenght;
    [Header("Сколько блоков заспауним на старте:")]
    public int StartBlocks;
	[Header("Индекс следующей станции:")]
	public int StationsCount;
    [Header("Сколько всего станций:")]
    public int LenghtStations;
    [Header("Через сколько будем генерить поворотный блок:")]
    public int LenghtLinear;
    int countLinear;
    int count;

    [Header("Действующий лист блоков:")]
    public List<TileBlock> CurrentBlock = new List<TileBlock>();
    [Header("Блоки прямых туннелей:")]
    public List<TileBlock> frontTunnel = new List<TileBlock>();
    [Header("Блоки поворотных туннелей:")]
    public List<TileBlock> turnTunnel = new List<TileBlock>();
    [Header("Блоки станций:")]
    public List<TileBlock> StationBlock = new List<TileBlock>();

    void Awake () {
		Instance = this; 
        // The first block snaps onto the last hand-placed start block.
        EndBuild.position = new Vector3(LastBlock.position.x, LastBlock.position.y, LastBlock.position.z);
        CurrentLenght = 0;
        InvokeRepeating("StartLoad", 0.2f, 0.4f);      
    }

    void StartLoad()
    {
        // Index 0 each time: loading removes the block from frontTunnel, so the next call takes a
        // different one.
        LoadLinear(0);
        count++;
        // With StartBlocks 5, counts 1 to 5 load five blocks before cancelling; count is reset
        // afterwards.
        if (count > StartBlocks-1)
        {
            count = 0;
            CancelInvoke("StartLoad");
        }
    }

    public void GenerateWay()
    {
        if (CurrentLenght < LenghtTunnel)
        {
            RespawnTunnel();
        }
        else
        {
            RespawnStation();
        }
    }

    public void BuildWay(Vector3 Pos, float rot)
    {
        CurrentLenght++;
        EndBuild.position = Pos;
        EndBuild.rotation = Quaternion.Euler(0, rot, 0);
    }

    public void RespawnTunnel()
    {
        // Если countLinear стал больше LenghtLinear, то генерим блок с поворотом
        countLinear++;
        // With LenghtLinear 3, three straight blocks are followed by a turn, because countLinear
        // reaches 4 on the fourth call.
        if (countLinear > LenghtLinear)
        {
            countLinear = 0;
            LoadTurn(Random.Range(0, turnTunnel.Count));
        }
        // Иначе генерируем прямую линию.
        else
        {
            LoadLinear(Random.Range(0, frontTunnel.Count));
        }
    }

    public void RespawnStation()
    {

        LoadStation(StationsCount);
        StationsCount++;
		if (StationsCount > (LenghtStations-1)) {
			StationsCount = 0;
		}
        // This reset follows the station's BuildWay increment, so the station does not count
        // toward the next tunnel run.
        CurrentLenght = 0;
    }

    public void LoadLinear(int num)
    {
        CurrentBlock.Add(frontTunnel[num]);
        CurrentBlock[CurrentBlock.Count-1].ChangePosition();
        // Removed after placement, so a pooled block cannot be drawn twice while live.
        frontTunnel.Remove(frontTunnel[num]);
    }

    public void LoadTurn(int num)
    {
        CurrentBlock.Add(turnTunnel[num]);
        CurrentBlock[CurrentBlock.Count - 1].ChangePosition();
        turnTunnel.Remove(turnTunnel[num]);
    }

    public void LoadStation(int num)
    {
        CurrentBlock.Add(StationBlock[num]);
        // Station blocks stay in StationBlock and are reused in place by index.
        CurrentBlock[CurrentBlock.Count - 1].ChangePosition();
    }

    public void ReturnBlock(TileBlock.TypeBlock item)
    {
        // Always releases the oldest live block, CurrentBlock[0]; the type picks which pool
        // receives it, and stations are only dropped.
        switch (item)
        {
            case TileBlock.TypeBlock.Linear:
                frontTunnel.Add(CurrentBlock[0]);
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            case TileBlock.TypeBlock.Turn:
                turnTunnel.Add(CurrentBlock[0]);
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            case TileBlock.TypeBlock.Station:
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            default:
                CDebug.LogError("В методе ReturnBlock все пошло по пизде.", null);
                break;
        }
    }
}
