/*
 * Awards up to three end-of-level stars by fading them in, using the thresholds picked by the
 * spawner index read at Start. Each star requires the one before it, so they light in order and a
 * later star never shows alone.
 */
using UnityEngine;

public class StarsLevel : MonoBehaviour
{
    public static StarsLevel Instance;
    public TweenAlpha[] Star;
    private int LevelGame; 

    /// <summary>
    /// Each row holds three ascending thresholds for the first, second and third star.
    /// </summary>
    private int[] Level1Win = { 5, 15, 28 };
    private int[] Level2Win = { 10, 20, 35 };
    private int[] Level3Win = { 15, 25, 40 };
    private int[] Level4Win = { 30, 40, 60 };

	void Start () {
        Instance = this;
        LevelGame = TrainSpawnManager.currentSpawner;
    }

    /// <summary>
    /// A level index outside 0 to 3 awards no stars.
    /// </summary>
    public void GetFinalStars(int winNum)
    {
        switch (LevelGame)
        {
            case 0:
                CheckNumbers(winNum, Level1Win);
                break;
            case 1:
                CheckNumbers(winNum, Level2Win);
                break;
            case 2:
                CheckNumbers(winNum, Level3Win);
                break;
            case 3:
                CheckNumbers(winNum, Level4Win);
                break;
        }
    }

    /// <summary>
    /// Example: on level 1 a value of 20 meets 5 and 15 but not 28, so two stars light.
    /// </summary>
    private void CheckNumbers(int timeP, int[] levelNeed)
    {
        if(timeP >= levelNeed[0])
        {
            TweenStar(Star[0]);
            if(timeP >= levelNeed[1])
            {
                TweenStar(Star[1]);
                if(timeP >= levelNeed[2])
                {
                    TweenStar(Star[2]);
                }
            }
        }
    }

    private void TweenStar(TweenAlpha item)
    {
        // Resetting first makes the fade replay from the start even if it has played before.
        item.ResetToBeginning();
        item.PlayForward();
    }
}
