using UnityEngine;

/// <summary>
/// Shows MGButton only while NMenu is in the Normal state.
/// </summary>
public class MGC : MonoBehaviour
{
	public GameObject MGButton;

	private NMenu.NMenuState prev;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reacts only on state changes instead of setting the button active every frame.
		if (NMenu.Instance.State != prev)
		{
			OnStateChanged();
			prev = NMenu.Instance.State;
		}
	}
	
	void OnStateChanged()
	{
		MGButton.SetActive(NMenu.Instance.State == NMenu.NMenuState.Normal);
	}
}
