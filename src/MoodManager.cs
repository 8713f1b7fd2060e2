/*
 * Shows passenger mood as a 0–100 percentage on a fill bar and a label, animating each change over
 * DurationLerp unscaled seconds. SetMood turns the mood panel on or off when the MoodMode
 * preference is set; turning it on restarts mood from 0 toward 100. Each finished change is
 * recorded in NumbersMood, which SetFinalNumber averages. While an animation runs, busy is set and
 * the entry points ignore calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoodManager : MonoBehaviour
{
	public static MoodManager Instance;

	public enum State
	{
		Activated,
		Deactivated
	}

	public Image AdvancedPanel;
	public Image BasePanel;
	public GameObject MoodPanel;

	public Image FillMood;
	public Text uiMood;

	public Color32 GoodMood;
	public Color32 MiddleMood;
	public Color32 BadMood;
	Color32 CurColor;

	public float MoodPercent;
	public float DurationLerp;
	public float LastPercent;
	public float TargetPercent;

	public List<float> NumbersMood = new List<float>();

	public float Koef;
	public bool busy;

	public State MoodState;

	void Start()
	{
		Instance = this;

		MoodPercent = 0;
		AdvancedPanel.enabled = false;
		BasePanel.enabled = true;
		Koef = 10;
		MoodState = State.Deactivated;

		if (!PlayerPrefsHelper.HasKey("MoodMode"))
		{
			PlayerPrefsHelper.SetBool("MoodMode", true);
		}
	}

	IEnumerator LerpMood(float target)
	{
		if (!busy)
		{
			busy = true;

			// The change is relative and clamped. For example, 50 + (-20) gives 30, which is below
			// 40 and so picks BadMood. Results of 60 and up use GoodMood, and 40–59 use
			// MiddleMood.
			float result = MoodPercent + target;

			if (result > 100)
			{
				result = 100;
			}

			if (result < 0)
			{
				result = 0;
			}

			float targetFill = result / 100f;
			float temp = MoodPercent;

			float end = Time.unscaledTime + DurationLerp;

			CurColor = GoodMood;

			if (result < 60)
			{
				CurColor = MiddleMood;
			}

			if (result < 40)
			{
				CurColor = BadMood;
			}

			while (Time.unscaledTime < end)
			{
				// t rises from near 0 to near 1 as the unscaled deadline nears, so a timeScale of
				// 0 does not stall the bar.
				float t = (end - Time.unscaledTime) / DurationLerp;
				t = 1 - t;

				temp = Mathf.Lerp(MoodPercent, result, t);

				FillMood.fillAmount = Mathf.Lerp(FillMood.fillAmount, targetFill, t);
				FillMood.color = Color32.Lerp(FillMood.color, CurColor, t);

				uiMood.text = "" + (int)temp + "%";

				yield return null;
			}

			MoodPercent = result;

			NumbersMood.Add(MoodPercent);

			uiMood.text = "" + (int)MoodPercent + "%";

			busy = false;
		}
	}

	public void SetMood(bool sel)
	{
		if (!busy)
		{
			if (PlayerPrefsHelper.GetBool("MoodMode"))
			{
				if (sel)
				{
					MoodState = State.Activated;

					AdvancedPanel.enabled = true;
					BasePanel.enabled = false;

					AdvancedPanel.GetComponent<TweenAlphaCanvas>().ResetToBeginning();
					AdvancedPanel.GetComponent<TweenAlphaCanvas>().PlayForward();

					MoodPanel.SetActive(true);

					MoodPercent = 0;

					ChangeMood(100);

					DoorsWait.Instance.StartCheckFirst();
				}
				else
				{
					MoodState = State.Deactivated;

					AdvancedPanel.enabled = false;
					BasePanel.enabled = true;

					MoodPanel.SetActive(false);

					MoodPercent = 0;
				}
			}
		}
	}

	/// <summary>
	/// Averages the recorded values (for example, 100 and 80 give 90), stores the result in
	/// Stats.MainPassMood and clears the list. With no records it returns 0 and leaves Stats
	/// unchanged.
	/// </summary>
	public float SetFinalNumber()
	{
		float fin = 0;

		if (NumbersMood.Count > 0)
		{
			for (int i = 0; i < NumbersMood.Count; i++)
			{
				fin += NumbersMood[i];
			}

			fin = fin / NumbersMood.Count;

			Stats.MainPassMood = fin;

			NumbersMood.Clear();
			return fin;
		}
		else
		{
			return 0;
		}
	}

	public void ChangeMood(float target)
	{
		if (!busy)
		{
			StopCoroutine("LerpMood");
			StartCoroutine("LerpMood", target);
		}
	}
}
