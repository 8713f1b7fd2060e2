/*
 * Builds the profile screen's data. Start may save an experience baseline in prefs.
 * LoadUserProfile then copies counters from Stats and prefs into the shared UserProfile, counts
 * owned trains, refreshes the next-rank level and hands the profile to PlayerProfileView. A
 * "screenshot" build type replaces the stored stats with fixed values first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Leaderboards;

public class PlayerProfileManager : MonoBehaviour {
	public UserProfile user;
	public PlayerProfileView view;

    void Start() {
        // The baseline is written only while the key is absent and only when Exp is below the
        // threshold lvlCur[Level-1], which is 0 at level 0. The view then uses this Exp as the
        // lower end of the progress bar instead of that threshold.
        if (!PlayerPrefsHelper.HasKey("LvlUpCostilExp"))
        {
            if (Stats.Exp < (Stats.Level != 0 ? UtilSkill.Instance.lvlCur[Stats.Level-1] : 0))
            {
                PlayerPrefsHelper.SetInt("LvlUpCostilExp",Stats.Exp);
            }
        }

        LoadUserProfile();
    }

    /// <summary>
    /// Maps indices 0 to 3 to localized rank names; any other index logs a message and returns an
    /// empty string.
    /// </summary>
    public string GetNameRank(int index)
    {
        string name = string.Empty;

        switch (index)
        {
            case 0:
                name = Localizator.GetString("zvanie_3class");
                break;

            case 1:
                name = Localizator.GetString("zvanie_2class");
                break;

            case 2:
                name = Localizator.GetString("zvanie_chief");
                break;

            case 3:
                name = Localizator.GetString("zvanie_superior");
                break;

            default:
                CDebug.Log("С индексами для звания в GetNameRank что-то пошло не так.");
                break;
        }
        return name;
    }

    void LoadUserProfile()
	{
        user._id = "0";
        if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
        {
            user.level = 59;
            Stats.Exp = 19601;
            user.exp = Stats.Exp;
            Stats.Level = user.level;
            PlayerPrefsHelper.SetInt("persImage", 3);
            PlayerPrefsHelper.SetInt("howNext", 60);
            Stats.Tickets = 37;
            Stats.Passangers = 1349;
            Stats.Trips = 721;
        }
        else
        {
            user.level = Stats.Level + 1;
            user.level = Stats.Level;
            user.exp = Stats.Exp;
        }
        user.gold = Stats.Gold;
        user.trips = Stats.Trips;
        user.passengers = Stats.Passangers;
        user.tickets = Stats.Tickets;
		user.online = true;

		user.name = PlayerPrefsHelper.GetString ("namePlayer","Player");

		int dayilyTrains = 0;
		// Ten slots: i 0 to 3 are checked through Stats.IsTrainBuyed, i 4 to 9 through store
		// nonconsumables[i-3], so i = 4 reads nonconsumables[1]. Owning nonconsumables[8] counts
		// all six store slots, even before the store is inited.
		for (int i = 0; i < 7+3; i++)
		{
			if (i > 3)
			{
				if (DDDStoreManager.Instance)
				{
					if ((DDDStoreManager.Instance.inited && DDDStoreManager.Instance.nonconsumables[i - 3].bought)
						|| DDDStoreManager.Instance.nonconsumables[8].bought)
					{
						dayilyTrains++;
					}
				}
			}
			else
			{
				if (Stats.IsTrainBuyed(i))
				{
					dayilyTrains++;
				}
			}

		}

		user.trains = dayilyTrains;
        user.rank = PlayerPrefsHelper.GetInt("persImage", 0);
		user.pass_mod = (int)Stats.MainPassMood;
		// The next-rank level is stored only below level 58; at 58 and above, "howNext" keeps its
		// previous value.
		if(user.level < 58)
        {
            int nextLvl = UtilSkill.Instance.HowNextRank(user.level);
            PlayerPrefsHelper.SetInt("howNext", nextLvl);
        }
        else
        {
          
        }
        float lvlExp;
        if (user.level < 58)
        {
            lvlExp = UtilSkill.Instance.lvlCur[user.level];
        }
        else
        {
            lvlExp = UtilSkill.Instance.lvlCur[59];
        }
        // LoadProfile needs the finished profile; UpdateRankLine reads Stats directly rather than
        // the profile.
        view.LoadProfile (user);
        view.UpdateRankLine(user);

    }
}
