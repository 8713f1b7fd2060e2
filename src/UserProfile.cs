/*
 * Serializable data records: a player profile with progress and trip statistics, and two
 * leaderboard lists of such profiles. All fields are public, so Unity's serializer can read and
 * write them.
 */
using System.Collections.Generic;

[System.Serializable]
public class TopPlayers
{
	public List <UserProfile> topStandart = new List<UserProfile>();
	public List <UserProfile> topPlayerSurround = new List<UserProfile>();
}

[System.Serializable]
public class UserProfile {
	public string _id;
	public string name;
	public int level;
	public int exp;
	public int score;
	public int gold;
	public int trains;
	public bool online;
	public int rank;

	//propely for stats
	public int trips;
	public int passengers;
	public int tickets;
	public int pass_mod;
}
