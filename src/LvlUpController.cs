/*
 * Listens for the LevelUp event and merges the prizes of every gained level into one list, matched
 * by prize reference with counts summed. It then passes the level range and that list to the view.
 * Instance is set only in Start.
 */
using System.Collections.Generic;
using UnityEngine;


public class LvlUpController : MonoBehaviour
{
    public static LvlUpController Instance;

    public LvlUpModel model;
    public LvlUpView view;

    private List<LvlUpModel.LvlPrizes.Prize> prizes = new List<LvlUpModel.LvlPrizes.Prize>();
    // Use this for initialization
    private void Start()
    {
        Instance = this;
    }

    [ContextMenu("Test")]
    void test()
    { LvlUp(31, 32); }

    private void OnEnable()
    {
        EventAgregator.AddListener("LevelUp", LevelUpListener);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("LevelUp",  LevelUpListener);
    }

    void LevelUpListener(object obj)
    {
        // obj is the number of levels gained. With Stats.Level 12 and obj 2, from is 10 and
        // LvlUp(11, 13) reads lvlPrizes[11] and [12].
        var from = Stats.Level-((int) obj);
		var to = Stats.Level;
        Debug.Log("oldLevel = "+from);
        Debug.Log("nowLevel = "+to);
        LvlUp(from+1, to+1);
    }
    
    public void LvlUp(int from, int to)
    {
        // A new list is built on each call, so the list the view received last time is left
        // unchanged.
        prizes = new List<LvlUpModel.LvlPrizes.Prize>();
        for (int i = from; i < to; i++)
        {
            // Any index at or beyond lvlPrizes.Count throws here.
            foreach (var prize in model.lvlPrizes[i].prizes)
            {
                // Entries that point to the same basePrize are merged into one, so the view shows
                // each prize once with its total count.
                var find = prizes.Find(p => p.prize == prize.prize);
                if (find != null)
                {
                    find.count += prize.count;
                }
                else
                {
                    var p = new LvlUpModel.LvlPrizes.Prize();
                    p.prize = prize.prize;
                    p.count = prize.count;
                    prizes.Add(p);
                }
            }
        }
        view.Activate(from, to, prizes);
    }
}
