/*
 * At Start, calls CheckBuyed on each listed DlcItem in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlcView : MonoBehaviour
{
    public List<DlcItem> dlcItems = new List<DlcItem>();

    void Start ()
    {
		foreach(DlcItem dlcItem in dlcItems)
        {
            dlcItem.CheckBuyed();
        }
	}
}
