/// <summary>
/// Defines each achievement as a static AchievementData with its Steam id, the stat that counts
/// toward it and the count that unlocks it. Several share one stat: beginner, amateur and
/// skilled_driver all read total_passengers_count with targets 100, 400 and 1000, so a stat of 450
/// reaches the first two targets but not the third. Achievements with a target of 1 unlock on their
/// first increment that reaches it. _achievements is the table AchivController searches by id; it
/// lists only first_time, so only that id is found there, while the other fields are reachable by
/// field name.
/// </summary>
public static class AchivData
{
    static AchievementData[] _alla;
    const string Achiv_Progress_Prefs = "Achiv_Progress";

    /// <summary>
    /// The last argument only starts the cached progress; the stat itself is read from Steam, so the
    /// player's saved counters stay.
    /// </summary>
    public static AchievementData first_time = new AchievementData("first_time", string.Empty, 1, 0);
    public static AchievementData young_explorer = new AchievementData("young_explorer", "1st_line_stations_count", 3, 0);
    public static AchievementData nostalgy = new AchievementData("nostalgy", string.Empty, 1, 0);
    public static AchievementData favorite_train = new AchievementData("favorite_train", "the_same_train_count", 50, 0);
    public static AchievementData noise_maker = new AchievementData("noise_maker", "whistle_count", 40, 0);
    public static AchievementData anarchist = new AchievementData("anarchist", "fines_count", 100, 0);
    public static AchievementData shaker = new AchievementData("shaker", "sudden_stop_count", 5, 0);
    public static AchievementData breaking_the_wall = new AchievementData("breaking_the_wall", string.Empty, 1, 0);
    public static AchievementData beginner = new AchievementData("beginner", "total_passengers_count", 100, 0);
    public static AchievementData amateur = new AchievementData("amateur", "total_passengers_count", 400, 0);
    public static AchievementData skilled_driver = new AchievementData("skilled_driver", "total_passengers_count", 1000, 0);
    public static AchievementData exemplary_driver = new AchievementData("exemplary_driver", string.Empty, 1, 0);
    public static AchievementData depot_chief = new AchievementData("depot_chief", "collected_basic_trains_count", 4, 0);
    public static AchievementData explorer = new AchievementData("explorer", "visited_stations_count", 13, 0);
    public static AchievementData blackout = new AchievementData("blackout", string.Empty, 1, 0);
    public static AchievementData designer = new AchievementData("designer", string.Empty, 1, 0);
    public static AchievementData persuasion_skills = new AchievementData("persuasion_skills", string.Empty, 1, 0);
    public static AchievementData infractor = new AchievementData("infractor", string.Empty, 1, 0);
    public static AchievementData rebel = new AchievementData("rebel", string.Empty, 1, 0);
    public static AchievementData savior = new AchievementData("savior", string.Empty, 1, 0);
    public static AchievementData zen = new AchievementData("zen", string.Empty, 1, 0);

    public static readonly AchievementData[] _achievements =
    {
        first_time
    };
}
