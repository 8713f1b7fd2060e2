/// <summary>
/// Looks up an achievement by id in AchivData._achievements and passes the first match to
/// SteamStatsAndAchievements.SetAchiv, which adds one to its stat; both overloads do this, and an
/// id that is not found does nothing.
/// </summary>
public static class AchivController
{

    public static void GetAchiv(int incremental_points, string Name)
    {

        for (int i = 0; i < AchivData._achievements.Length; i++)
        {
            if (AchivData._achievements[i].id == Name)
            {
                SteamStatsAndAchievements.SetAchiv(AchivData._achievements[i]);
                break;
            }
        }


        
    }

    public static void GetAchiv(string Name)
    {

        for (int i = 0; i < AchivData._achievements.Length; i++)
        {
            if (AchivData._achievements[i].id == Name)
            {
                SteamStatsAndAchievements.SetAchiv(AchivData._achievements[i]);
                break;
            }
        }



    }

    public static void ShowAchivWindow() {

    
    
    
    }



}
