using UnityEngine;

/// <summary>
/// Blinking trackside light whose colour follows WarningSpeed: above 60 green, above 20 orange,
/// otherwise red.
/// </summary>
public class SemItem : MonoBehaviour {

    [Header("Частота мигания светофора:")]
    public float timeB;
    public GameObject Green;
    public GameObject Orange;
    public GameObject Red;
    [Header("Состояние семафора:")]
    public State stateSem;
    [Header("Ограничение на участке после данного семафора(в КМ):")]
    public float WarningSpeed;
	[HideInInspector]
	public Transform Target;
	public float koefSpeed = 3.6f;
	public enum State {//---Состояние семафора---
		Green,
		Orange,
		Red
	}

	void OnEnable() // вместо Start, тк повторное включение семафора исползует повтороное кэширование контроллером
	{
		// Colour is recomputed on every enable, so state set in the inspector is overwritten by
		// WarningSpeed.
		SetRecommend (WarningSpeed);
		Target = gameObject.transform;//---Присвоение объекта семафора его гейм обьекту---
		CancelInvoke ("check");
		// timeB is the blink period in seconds; the lamp toggles on each call, so one full on-off
		// cycle takes 2 * timeB.
		InvokeRepeating ("check", 0, timeB);//---Повтор для мигания семафора---
	}

	private void Restart()
	{
		CancelInvoke ("check"); // безопасно перезапускает Invoke
		InvokeRepeating ("check", 0, timeB);
	}

	void OnDisable()
	{
		CancelInvoke ("check");
	}
		
	private void check() // вместо Корутина
	{
		switch (stateSem) {//---Мигание по состоянию---
		case State.Green://---Если состояние стейт == Green---
			Orange.SetActive (false);//---Отключить Orange---
			Red.SetActive (false);//---Отключить Red---
			if (Green.activeSelf) {//---Если Green активен---
				Green.SetActive (false);//---Отключить Green---
			} else {
				Green.SetActive (true);//---Если Green невыключен---
			}
			break;

		case State.Orange://---Если состояние Orange---
			if (Orange.activeSelf) {//---Если Orange активен---
				Orange.SetActive (false);//---Отключить Orange---
			} else {
				Orange.SetActive (true);//---Если Orange невыключен---
			}
			Red.SetActive (false);//---Отключить Red---
			Green.SetActive (false);//---Отключить Green---
			break;

		case State.Red://---Если состояние Red---
			Orange.SetActive (false);//---Отключить Orange---
			if (Red.activeSelf) {//---Если Red активен---
				Red.SetActive (false);//---Отключить Red---
			} else {
				Red.SetActive (true);//---Если Red невыключен---
			}
			Green.SetActive (false);//---Отключить Green---
			break;
		}
	}
    /// <summary>
    /// E.g. 60 gives orange and 61 gives green, since both bounds are exclusive; zero or negative
    /// gives red.
    /// </summary>
    public void SetRecommend(float LimitSpeed) {
		if (LimitSpeed > 0)
		{
			stateSem = State.Red;
			if (LimitSpeed > 20)
			{
				stateSem = State.Orange;
			}
			if (LimitSpeed > 60)
			{
				stateSem = State.Green;
			}
		}
		else
		{
			// The clamped value is not stored anywhere; only the red state results.
			LimitSpeed = 0;
			stateSem = State.Red;
        }
		Restart (); // перезапускаем мигание
	}
}
