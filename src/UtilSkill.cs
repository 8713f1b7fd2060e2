/*
 * Keeps the experience needed for each of 60 levels in lvlCur and maps a level to one of four
 * character ranks. The thresholds come from NewBalance, run from the Check context-menu entry.
 * QuickRes finds the first threshold above Stats.Exp, sets Stats.Level and saves the rank image
 * index. The rank methods compare the level with the rank start levels in intervalsForPers.
 */
using UnityEngine;

public class UtilSkill : MonoBehaviour {

    public static UtilSkill Instance;
    private int tempScore;
    private int tempRes;
    public float[] lvlCur=new float[60];   
    public bool Game;
    public bool lvlUpGame;
    /// <summary>
    /// Rank 0 starts at level 0, rank 1 at level 14, rank 2 at 39 and rank 3 at 59.
    /// </summary>
    private int[] intervalsForPers = new int[4] { 0,14, 39, 59};

    void Awake()
    {
        Instance = this;
    }
   

    [ContextMenu("CheckInterval")]
    public void Check()
    {
        NewBalance(200,1.015f,60);
    }

    /// <summary>
    /// Each entry is (i + 1 + y) to the power z, plus b. Example: y 0, z 2, b 10 gives 19 at i = 2.
    /// </summary>
    void Balance(int beg, int end, int y, int z, int b)
    {
        for (int i = beg; i < end; i++)
        {
            float x = i + 1 + y;
            x = Mathf.Pow(x, z);
            lvlCur[i] = x + b;
        }
    }
    /// <summary>
    /// Running totals where each step grows by upCoef. With Check's values (200, 1.015), entry 0 is
    /// 200, entry 1 is 200 + 203 = 403, and entry 2 is 403 + 206.045 = 609.045.
    /// </summary>
    void NewBalance(int startExp,float upCoef,int numLevel)
    {
        for (int i = 0; i < numLevel; i++)
        {
            if (i == 0)
                lvlCur[i]= startExp;
            else 
                lvlCur[i] = (lvlCur[i-1]) + (startExp*(Mathf.Pow(upCoef,i)) );
        }
    }

    /// <summary>
    /// Straight-line fill from intervalA to intervalB. x starts at 1, so the first entry is already
    /// one step in and entry b-1 gets intervalB. Example: a 0, b 4, values 0 to 100 give 25, 50,
    /// 75, 100.
    /// </summary>
    void Res(int a, int b, int intervalA, int intervalB)
    {
        float x = 0;
        for (int i = a; i < b; i++)
        {
            x++;
            lvlCur[i] = Mathf.Lerp(intervalA, intervalB, x * 1.0f / (b-a));
        }
    }

    public void QuickRes(int curLevel)
    {
        tempScore = Stats.Exp;
        for (int i = curLevel; i < 60; i++)
        {
            // If Exp is above the last threshold, the rising thresholds from NewBalance never
            // satisfy the check below. The loop then runs to the end and leaves Level at 59
            // without changing the rank.
            if(tempScore > lvlCur[59])
            {
                Stats.Level = i;
            }
            // Example with Check's table: Exp 450 from level 0 skips 200 and 403 and stops at
            // 609.045, so Level becomes 2.
            if (tempScore < lvlCur[i])
            {
                Stats.Level = i;
                ChangePersMenu(i);
                lvlUpGame = true;
                break;
            }
        }
    }

    public void ChangeImagePers(int index)
    {
        for (int i = 0; i < 4; i++)
        {
            // Example: index 20 passes 0 and 14 and stops at 39, so rank 1 is saved. The
            // preference is written on every match, and the last write wins.
            if (index >= intervalsForPers[i])
            {
                tempRes = i;
                PlayerPrefsHelper.SetInt("persImage", i);
            }
            else
                break;
        }
        // Only in-game does the win/lose screen get the new rank; ChangePersMenu does the same
        // thing without this step.
        if (Game)
            WinLoosePers.Instance.ChangePers(tempRes);

    }

	public void ChangePersMenu(int index)
	{
		for (int i = 0; i < 4; i++)
		{
			if (index >= intervalsForPers[i])
			{
				tempRes = i;
				PlayerPrefsHelper.SetInt("persImage", i);
			}
			else
				break;
		}
	}

    public int HowNextRank(int index)
    {
        int res=15;

        // i only takes the values 1 and 2. So a level below 14 gives 15, a level from 14 to 38
        // gives 40, and 39 or higher gives 60.
        for (int i = 1; i <3; i++)
        {
            if (index >= intervalsForPers[i])
            {
                if (i != 3)
                    res = intervalsForPers[i + 1] + 1;
                else
                    res = 60;
            }
        }

        return res;
    }
}
