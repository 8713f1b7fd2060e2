/*
 * Holds a train's color data, set in the inspector: its name, slot number, interface swatch
 * colors, mesh renderer and flags.
 */
using UnityEngine;

public class ColorParams : MonoBehaviour
{
	public bool ColoredTrain;

    /// <summary>
    /// NameTrain is copied by inAppLocker each time that component is enabled.
    /// </summary>
    [HeaderAttribute("Textures for Trains")]
	public string NameTrain;

	public int NumSlot;
	public Color32[] ColorsInterface;
	public Renderer MeshTrain;
	public bool Special;

	private void OnEnable()
    {
        OnClickResult(0);
    }
    private void OnDisable()
    {

    }

	//УСТАРЕЛО
	public void OnClickResult(int i)
    {

    }

	//УСТАРЕЛО
    public void SelectColor(int numColor)
    {

        

    }

	//УСТАРЕЛО
    public void LoadColor()
    {
	}

	//УСТАРЕЛО
	private void LoadSpecial()
    {

    }
}
