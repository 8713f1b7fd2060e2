/*
 * Scrolls the Image material's main texture vertically every frame unless the game menu is paused,
 * wrapping the offset from -0.92 back to 0.92.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovementArrowDirect : MonoBehaviour {
	private const float StartMove = -0.92f;
	private const float EndMove = 0.92f;
	private float StepMove;
	public float CoefStep = 0.5f;

	void Start () {
	
	}
	
	void Update () {
		if(NGameMenu.Instance.State != NGameMenu.NGameMenuState.Pause)
		{
			if(StepMove <= StartMove)
				StepMove = EndMove;
			else
				StepMove -= Time.deltaTime * CoefStep;
			gameObject.GetComponent<Image>().material.SetTextureOffset("_MainTex",new Vector2(0,StepMove));
		}
	}
}
