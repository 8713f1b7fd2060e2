/*
 * EndBlock on a Last point activates distance tracking on its block.
 */
using UnityEngine;

public class itemWay : MonoBehaviour {
    public bool Last;
    public TileBlock tb;

    public itemWay () {}

	public void EndBlock () {
        if (Last)
        {
            tb.ActiveBlock = true;
        }
	}
}
