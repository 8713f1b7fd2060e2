/*
 * A ScriptableObject asset that holds per-level prize lists, where each prize is a basePrize
 * reference plus a count. The list index is the level slot, and its hidden name labels it in the
 * Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LvlUpModel", menuName = "Models/LevelUP", order = 1)]
public class LvlUpModel : ScriptableObject
{
    public PrizeGold baseGold;
    public PrizeSilver baseSilver;

    public List<LvlPrizes> lvlPrizes = new List<LvlPrizes>();

    [System.Serializable]
    public class LvlPrizes
    {
        [HideInInspector] public string name;


        public List<Prize> prizes = new List<Prize>();

        [System.Serializable]
        public class Prize
        {
            
            public basePrize prize;
            public int count;
        }
    }

    private void OnValidate()
    {
        for (int i = 0; i < lvlPrizes.Count; i++)
        {
            // Labels are 1-based, so element 0 shows as "1".
            lvlPrizes[i].name = (i+1).ToString();
        }
    }

    [ContextMenu("FillSiverAndGold")]
    private void FillSiverAndGold()
    {
        // Ensures 60 level entries, each with a silver prize. New entries get one prize, while
        // existing entries only have their first prize overwritten, so they must already contain
        // at least one.
        for (int i = 0; i < 60; i++)
        {
            if (lvlPrizes.Count <= i)
            {
                LvlPrizes lvlp = new LvlPrizes();
                LvlPrizes.Prize p = new LvlPrizes.Prize();
                p.prize = baseSilver;
                p.count = BalanceFormul(i,5,1.1f);
                
                lvlPrizes.Add(lvlp);
                lvlp.prizes.Add(p);
            }
            else
            {
                lvlPrizes[i].prizes[0].prize = baseSilver;
                lvlPrizes[i].prizes[0].count = BalanceFormul(i, 5, 1.1f);
            }
        }                   
        
        // Called by hand so that newly added entries get their labels right away.
        OnValidate();
    }

    private int BalanceFormul(int numLevel, int baseValue, float koef)
    {
        // The count is baseValue·koef^(numLevel−1), truncated. Index 0 gives 5·1.1⁻¹ ≈ 4.55, so 4;
        // index 10 gives 5·1.1⁹ ≈ 11.79, so 11.
        return (int) (baseValue* Mathf.Pow(koef, numLevel-1));
    }
}
