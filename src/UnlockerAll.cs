/*
 * On enable, sends saved achievement progress to Steam once per listed achievement. Then, if
 * unlock is set, it sets Stats.Level to 59 and Gold and Silver to 99999.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockerAll : MonoBehaviour
{
    public bool unlock = true;
    void OnEnable()
    {
        AchivCosyilUpd();


        if (unlock)
        {
            Stats.Level = 59;
            Stats.Gold = 99999;
            Stats.Silver = 99999;
        }
    }


    void AchivCosyilUpd()
    {
        List<AchievementData> AchivsFixingInSteam = new List<AchievementData>();
        AchivsFixingInSteam.Add(AchivData.young_explorer);
        AchivsFixingInSteam.Add(AchivData.favorite_train);
        AchivsFixingInSteam.Add(AchivData.noise_maker);
        AchivsFixingInSteam.Add(AchivData.anarchist);
        AchivsFixingInSteam.Add(AchivData.shaker);
        AchivsFixingInSteam.Add(AchivData.skilled_driver);
        AchivsFixingInSteam.Add(AchivData.depot_chief);
        AchivsFixingInSteam.Add(AchivData.explorer);

        foreach (var item in AchivsFixingInSteam)
        {
            // A SteamAchivCostil flag per achievement id marks it as sent, so later enables skip
            // it.
            if (!PlayerPrefsHelper.HasKey("SteamAchivCostil" + item.id))
            {
                // Calls SetAchiv once per saved progress point. With progress 0, nothing is sent
                // and no flag is written, so the achievement is checked again on the next enable.
                for (int i = 0; i < PlayerPrefsHelper.GetInt(item.id+"_progress",0); i++)
                {
                    SteamStatsAndAchievements.SetAchiv(item);
                    PlayerPrefsHelper.SetBool("SteamAchivCostil" + item.id, true);
                }
            }
        }
    }
}
