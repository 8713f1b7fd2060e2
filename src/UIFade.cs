/*
 * Fades a full-screen Image to clear on the EnterStation event and back to white on ExitStation,
 * each over one real second via the Lerp coroutine. Listeners are added in OnEnable and removed in
 * OnDisable, so the pairs stay balanced.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIFade : MonoBehaviour
{
    private Image widget;
    private Color color;
    
    void Start()
    {
        widget = GetComponent<Image>();
        color = Color.white;
        widget.color = color;
    }
    
	void OnEnable()
	{
		EventAgregator.AddListener("EnterStation",StationEnter);		
		EventAgregator.AddListener("ExitStation",StationExit);
	}
	void OnDisable()
	{
		EventAgregator.RemoveListener("EnterStation",StationEnter);		
		EventAgregator.RemoveListener("ExitStation",StationExit);
	}
	
	void StationEnter()
	{
		StartCoroutine("Lerp",true);
	}
	void StationExit()
	{
		StartCoroutine("Lerp",false);
	}
	
	IEnumerator Lerp(bool enter)
	{
		float end = Time.unscaledTime + 1.0f;
		if (Stats.Silver < 0)
			Stats.Silver = 0;
		// Starting from the current color lets a fade that begins partway through continue without
		// a jump.
		Color cur = widget.color;
        
		Color target;
		 
		if(enter)
		{
			target = Color.clear;
		}
	    else
		{
			target = Color.white;
			
		}
		
		while (Time.unscaledTime < end)
		{
			float t = (end - Time.unscaledTime) / 1.0f;
			t = 1.0f - t;
			widget.color = Color.Lerp(cur,target,t);
			yield return null;
		}
	}


}
