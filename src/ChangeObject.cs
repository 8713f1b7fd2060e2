/*
 * Plays the tumbler sound and flips Obj between active and inactive.
 */
using UnityEngine;

public class ChangeObject : MonoBehaviour {

    public GameObject Obj;

	public ChangeObject () {}

	public void Change () {
        SoundPlayer.Instance.Play("tumbler", 1f);
        Obj.SetActive(!Obj.activeSelf);
    }
}
