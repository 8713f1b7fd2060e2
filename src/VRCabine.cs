/*
 * Base for gaze-selected cab controls: the raycaster calls StartAction on first hit, Success after
 * the fill, and shows GetIcon.
 */
using UnityEngine;

public abstract class VRCabine : MonoBehaviour {

	public Sprite icon;

	public virtual void StartAction()
	{
	}
	public virtual void Proccess()
	{
	}
	public virtual void Success()
	{
	}
	public virtual void Reset()
	{
	}
	public virtual Sprite GetIcon()
	{
		return icon;
	}
}
