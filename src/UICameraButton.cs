using UnityEngine;

/// <summary>
/// Сводный класс для кнопки отвечающей за функции камеры
/// </summary>
public class UICameraButton : MonoBehaviour
{
	private UIWidget widget;

	/// <summary>
	/// Shows the camera button only while the player train is at a station.
	/// </summary>
	void Start ()
	{
		widget = GetComponent<UIWidget>();
	}

	void Update ()
	{
		if (Train.player.currentStation)
			widget.alpha = 1;
		else
			widget.alpha = 0;
	}
}
