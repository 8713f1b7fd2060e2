/*
 * Refreshes the gold and silver labels from Stats each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyPause : MonoBehaviour {
	public Text Gold,Silver;
	void OnEnable () {
		Gold.text=string.Empty+Stats.Gold;
		Silver.text=string.Empty+Stats.Silver;
	}
}
