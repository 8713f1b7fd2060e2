/*
 * Shows a UserProfile on the profile screen. Start wires the name field so edits are saved to
 * prefs and copied to every name label. LoadProfile fills the text, rank and portrait widgets, and
 * UpdateRankLine sets the level progress bars from Stats. PlayerProfileManager calls LoadProfile
 * first and then UpdateRankLine.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileView : MonoBehaviour {
	public InputField nameInput;
	public Text[] names;

	public Text trips;
	public Text passangers;
	public Text tickets;
	public Text mood;
	public Text[] levels;
	public Text rank;
	public Text nextRankAvaibleAt;

	public Image rankImg;
	public Image[] machinistImgs;

	public List<Sprite> rankSprites = new List<Sprite>();
	public List<Sprite> machinistSprites = new List<Sprite>();

	public Image[] levelProgress;

	void Start () 
	{
        nameInput.onEndEdit.AddListener((string name) =>
		{
		    // An empty entry is not saved; the stored name, or "Player" when none is stored, is
		    // written back and restored in the field.
		    if (name != string.Empty)
		    {
                PlayerPrefsHelper.SetString("namePlayer", name);
		    }
		    else
		    {
		        PlayerPrefsHelper.SetString("namePlayer", PlayerPrefsHelper.GetString("namePlayer", "Player"));
                nameInput.text = PlayerPrefsHelper.GetString("namePlayer","Player");
		    }
		    foreach (var nametxt in names)
		    {
                nametxt.text = PlayerPrefsHelper.GetString("namePlayer", "Player");
		    }

		});
	}

	public void LoadProfile(UserProfile user)
	{
		nameInput.text = user.name;
		foreach(var nametxt in names)
		{
			nametxt.text = user.name;
		}

		trips.text = user.trips.ToString();
		passangers.text = user.passengers.ToString();
		tickets.text = user.tickets.ToString();
		mood.text = user.pass_mod.ToString() + "%";

		foreach(var level in levels)
            level.text = (user.level+1).ToString() + " " + Localizator.Localize("[Level]");

		rank.text = GetNameRank(user.rank);

		// user.rank indexes both sprite lists, so each list needs an entry for every rank value
		// the prefs may hold.
		rankImg.sprite = rankSprites[user.rank];

        nextRankAvaibleAt.text = string.Empty + Localizator.GetString("levelUp") + UtilSkill.Instance.HowNextRank(user.level);

        foreach (var img in machinistImgs)
		{
			img.sprite = machinistSprites[user.rank];
		}
		    	

	}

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

	public void UpdateRankLine(UserProfile user)
	{
		float lvlExp;
        if (user.level < 58)
        {
            lvlExp = UtilSkill.Instance.lvlCur[user.level];
        }
        else
        {
            lvlExp = UtilSkill.Instance.lvlCur[59];
        }

        foreach (var LvlP in levelProgress)
		{
		    // Normally the bar runs from lvlCur[Level-1] to lvlCur[Level]: with 1000 and 1500 and
		    // Exp 1250 it is half full. When Exp is below the lower threshold, the baseline saved
		    // under "LvlUpCostilExp" becomes the lower end; InverseLerp clamps the fill to 0 to 1.
		    if (Stats.Exp < (Stats.Level != 0 ? UtilSkill.Instance.lvlCur[Stats.Level - 1] : 0))
		    {
                LvlP.fillAmount = Mathf.InverseLerp(PlayerPrefsHelper.GetInt("LvlUpCostilExp", 0), UtilSkill.Instance.lvlCur[Stats.Level], Stats.Exp);
		    }
		    else
		    {
                LvlP.fillAmount = Mathf.InverseLerp(Stats.Level != 0 ? UtilSkill.Instance.lvlCur[Stats.Level - 1] : 0, UtilSkill.Instance.lvlCur[Stats.Level],Stats.Exp);

            }
			
		}
	}
}
