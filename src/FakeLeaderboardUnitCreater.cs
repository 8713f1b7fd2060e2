/*
 * Builds an offline leaderboard from 60 made-up profiles plus the player's own profile, which is
 * found by the id "0". The user list is static. The first CreateTop call fills it, and later calls
 * randomly drift the online fake users and refresh the player's entry. Every call then sorts the
 * list and returns the first ten, ranked 1 to 10, plus the player's entry. Names are drawn from
 * the pool without being put back, so no two fake users share a name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public static class FakeLeaderboardUnitCreater
{
	private static string[] names = new string[] {
		"Xdeath_lordX", "Raziel", "Warmageddon", "Sfa_Dude", "IAmGroot", "steverdead777", "Into_shadows8", "Heal4r103", "Deadangel789", "gothic_66", 
		"TheAdmiral24", "peter125gan", "PVPbot11", "CaptainJack", "addyos", "TitanOfBots", "darkWarrior", "Nightless", "The8ramp", "rokkoo325", 
		"Iron_deamon", "Veraster01", "robokiller20", "marta8940", "some_guy", "BeCarEFuL", "xbinary_chaosx", "KuzquN_", "Sasser90", "Ferret_19", 
		"steelMax", "IronBlaze", "adam587", "neo_bot66", "mannu", "Medusa1194", "B1ndow", "Degy159", "Nix1476", "Razor71", 
		"NEQRID", "bot060693", "RoboBeazt", "metalSoul_", "Xmarnikvdv", "sanna1205", "moAirMax", "_Jitur7", "metalPhoenixxx", "TerrorRazor", 
		"Слэйд", "киберВоин", "Серега21", "CD_БoТ", "алексей3928", "сталкер_228", "MYтант_24", "Горен_301", "XxxминиоботxxX", "х_ТеньЛуны_х", 
		"Капас", "xШТАЙНЕРx", "др0ид95", "ВоинботоВ", "Аурета123", "ТрУ_Воин_15", "микроБот", "робот_Механник", "КулАрхен", "Сентрин", 
		"疾风", "蓝衣", "残月", "少爷596", "枫叶jjj", "秋雨98", "浅语", "冷风", "南梦", "凉心", 
		"琉璃", "困兽rush", "繁花盛开", "一米阳光", "幽兰", "听雨", "白雾", "童话pp", "星宇", "星光", 
		"绽放89", "牧歌", "水晶mm", "晨光111", "修仙hu", "紫丁香", "四叶草dd", "春烟ab", "笑眼醉人", "小晴天kk" };

	private static List<string> namesList = new List<string>(names);

	/// <summary>
	/// Persists across calls, so fake users keep their stats from one opening to the next.
	/// </summary>
	private static List<UserProfile> users = new List<UserProfile>();

	public static TopPlayers CreateTop()
	{
		if (users.Count == 0)
		{
			users.Add(StatisticPlayer.Instance.user);
			for (int i = 0; i < 60; i++)
			{
				users.Add(CreateFakeUser());
			}
		}
		else
		{
			for (int i = 0; i < users.Count; i++)
			{
				users[i] = UpdateFakeUser(users[i]);
			}
		}
		// Sorts highest first by level, then gold, then trains. For example, of two level-40 users
		// with 5000 and 7000 gold, the one with 7000 comes first.
		users.Sort(delegate(UserProfile u1, UserProfile u2)
		{
			if (u2.level - u1.level == 0)
			{
				if (u2.gold - u1.gold == 0)
				{
					return u2.trains - u1.trains;
				}
				return u2.gold - u1.gold;
			}
			return u2.level - u1.level;
		});
		TopPlayers topPlayers = new TopPlayers();
		// Needs at least ten users, which the 61 entries provide.
		for (int i = 0; i < 10; i++)
		{
			users[i].rank = i + 1;
			topPlayers.topStandart.Add(users[i]);
		}
		// If the player made the first ten, UpdatePlayerRank receives the rank just set there.
		// Otherwise it receives whatever rank the profile already had.
		topPlayers.topPlayerSurround.Add(UpdatePlayerRank(users.Find((UserProfile user) => user._id == "0")));
		return topPlayers;
	}

	private static UserProfile UpdatePlayerRank(UserProfile myProfile)
	{
		if (myProfile.rank == 0)
		{
			// The level maps to a value from about 0.01 to 1.01, and the rank band narrows toward
			// 10 as the level rises. For example, level 1 draws a rank from 9900 to 9949.
			float value = Mathf.InverseLerp(1f, 60f, myProfile.level);
			value += 0.01f;
			float bestRank = Mathf.Lerp(10000f, 10f, value);
			float worstRank = Mathf.Lerp(10000f, 10f, value / 2f);
			// bestRank is the higher-rank (smaller) bound and worstRank the larger, so the draw falls
			// between them. For example, level 30 gives roughly 5100..7500.
			myProfile.rank = UnityEngine.Random.Range((int)bestRank, (int)worstRank);
		}
		else if (UnityEngine.Random.Range(0, 10) < 3)
		{
			if (UnityEngine.Random.Range(0, 2) == 1)
			{
				// Three calls in ten shift the rank by up to 999 either way, down to rank 1 at
				// best.
				myProfile.rank += UnityEngine.Random.Range(1, 1000);
			}
			else
			{
				myProfile.rank = Mathf.Max(1, myProfile.rank - UnityEngine.Random.Range(1, 1000));
			}
		}
		return myProfile;
	}

	private static UserProfile CreateFakeUser()
	{
		UserProfile userProfile = new UserProfile();
		int index = UnityEngine.Random.Range(0, namesList.Count);
		userProfile.name = namesList[index];
		namesList.RemoveAt(index);
		// An integer Range excludes its maximum, so level runs from 20 to 60, gold from 2000 to
		// 9999 and trains from 4 to 9.
		userProfile.level = UnityEngine.Random.Range(20, 61);
		userProfile.gold = UnityEngine.Random.Range(2000, 10000);
		userProfile.trains = UnityEngine.Random.Range(4, 10);
		userProfile.online = (UnityEngine.Random.Range(0, 2) == 0);
		userProfile.trips = userProfile.level * UnityEngine.Random.Range(30, 50);
		userProfile.passengers = userProfile.trips * UnityEngine.Random.Range(50, 100);
		// Tickets are trips times a factor from 1.00 to 2.99, truncated. For example, 1200 trips
		// at a factor of 1.5 gives 1800.
		userProfile.tickets = (int)(userProfile.trips * (UnityEngine.Random.Range(100, 300) / 100f));
		userProfile.pass_mod = UnityEngine.Random.Range(70, 95);
		return userProfile;
	}

	private static UserProfile UpdateFakeUser(UserProfile profile)
	{
		if (profile._id != "0")
		{
			// Only online fake users change, each with a 3 in 10 chance per call. Level and trains
			// are capped at 60 and 10, and gold can fall as well as rise.
			if (profile.online && UnityEngine.Random.Range(0, 10) < 3)
			{
				profile.level += UnityEngine.Random.Range(0, 2);
				if (profile.level > 60)
				{
					profile.level = 60;
				}
				profile.gold += UnityEngine.Random.Range(-500, 500);
				profile.trains += UnityEngine.Random.Range(0, 2);
				if (profile.trains > 10)
				{
					profile.trains = 10;
				}
				profile.online = (UnityEngine.Random.Range(0, 2) == 0);
				profile.trips += UnityEngine.Random.Range(0, 10);
				profile.passengers += UnityEngine.Random.Range(50, 100);
				profile.tickets += UnityEngine.Random.Range(1, 9);
				profile.pass_mod = UnityEngine.Random.Range(70, 99);
			}
		}
		else
		{
			StatisticPlayer.Instance.UpdateUserInfo();
			// Swaps in the live user object; CreateTop puts it in the list slot.
			profile = StatisticPlayer.Instance.user;
		}
		return profile;
	}
}
