/*
 * Drives the garage color picker as a singleton. It paints the swatch buttons from a train's color
 * list, marks the chosen swatch and passes each pick to EventColor listeners. It also plays a
 * particle burst tinted to the chosen color, with a sound. While the component is enabled, the
 * EventAgregator messages "ColoredActive" and "NoneColored" show and hide the picker container.
 * Awake must run before SetEffect, because Awake caches the particle system.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Управление состоянием кнопок в ГАРАЖЕ
/// </summary>
public class ColorManager : MonoBehaviour {

	public ColorSelect EventColor;

    [System.Serializable]
    public class ColorSelect : UnityEngine.Events.UnityEvent<int>
    {
    }

    //Кнопки выбора цвета
    public static ColorManager Instance;
    public Image[] ColorButtons;
    public Image[] CurrentColor;

    public GameObject ColorContainer;
    public GameObject ColorParticle;
	ParticleSystem ColorDust;

    void Awake()
    {
        // Each Awake overwrites Instance, so the most recently awakened picker is the one others
        // reach.
        Instance = this;        
		ColorDust = ColorParticle.GetComponent<ParticleSystem>();
    }

	void OnEnable()
	{
		EventAgregator.AddListener("ColoredActive", new EventHandler(On));
		EventAgregator.AddListener("NoneColored", new EventHandler(Off));
	}

	/// <summary>
	/// Registered in OnEnable and removed here, so the object hears them while it is enabled.
	/// </summary>
	void OnDisable()
    {
		EventAgregator.RemoveListener("ColoredActive", new EventHandler(On));
		EventAgregator.RemoveListener("NoneColored", new EventHandler(Off));
	}
	
	public void SelectColor(int i)
    {
		// Listeners get the index before the selection marker moves.
		EventColor.Invoke(i);
		SetCurrent(i);
	}

	public void On()
	{
		ColorContainer.SetActive(true);
	}

	public void Off()
	{
		ColorContainer.SetActive(false);
	}

	public void SetColorsInterface(Color32[] ColorsTrain, int LastColorTrain)
    {
        // The loop is bounded by ColorButtons.Length, so ColorsTrain needs at least that many
        // entries; any extra colors are ignored.
        for (int i = 0; i < ColorButtons.Length; i++)
        {
            ColorButtons[i].color = ColorsTrain[i];
        }
        SetCurrent(LastColorTrain);        
    }

    /// <summary>
    /// Hides every marker and then shows only the one at i, so exactly one swatch looks selected; i
    /// must be within CurrentColor.
    /// </summary>
    public void LoadColor(int i)
    {
        foreach (Image img in CurrentColor)
        {
            img.enabled = false;
        }
        CurrentColor[i].enabled = true;
    }

    public void SetCurrent(int LastColorTrain)
    {
        foreach (Image img in CurrentColor)
        {
            img.enabled = false;
        }
        CurrentColor[LastColorTrain].enabled = true;
    }

	public void SetEffect(Color32 CurColor)
    {
		ColorParticle.SetActive(true);
		ParticleSystem.MainModule psMain = ColorDust.main;
		// A MinMaxGradient built from one color gives every new particle that same start color.
		psMain.startColor = new ParticleSystem.MinMaxGradient(CurColor);
		ColorDust.Play();
		SoundPlayer.Instance.Play("colorSelect", 1.5f);
    }
}
