/*
 * Swaps coin sprites and switches between gold and silver price texts across a row of shop items.
 * Start resets the state to Gold and schedules ChangePrice every five seconds, starting after five
 * seconds. ChangeNumbers flips priceShow and updates every Coin image and both text arrays to
 * match the new state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatePrices : MonoBehaviour {

    public Image[] Coin;
    public Text[] PricesGold;
    public Text[] PricesSilver;
    public Sprite GoldSprite;
    public Sprite SilverSprite;

    /// <summary>
    /// Tells ChangeNumbers which branch to take, and ChangeNumbers flips it on every call.
    /// </summary>
    public enum StatePrice {Gold, Silver}
    public StatePrice priceShow;

	// Use this for initialization
	void Start () {
        priceShow = StatePrice.Gold;
        // InvokeRepeating finds the method by its string name, so renaming ChangePrice stops the
        // calls without any compile error.
        InvokeRepeating("ChangePrice", 5f, 5f);
	}

    void ChangePrice()
    {
    }

    void ChangeNumbers()
    {
        // While the state is Gold, the call moves it to Silver and in the same branch applies
        // GoldSprite with only the gold texts enabled; the else branch does the reverse.
        if (priceShow == StatePrice.Gold)
        {
            priceShow = StatePrice.Silver;

            foreach(Image img in Coin)
            {
                img.sprite = GoldSprite;
            }
            foreach(Text txt in PricesSilver)
            {
                txt.enabled = false;
            }
            foreach(Text txti in PricesGold)
            {
                txti.enabled = true;
            }                    
        }
        else
        {
            priceShow = StatePrice.Gold;

            foreach (Image img in Coin)
            {
                img.sprite = SilverSprite;
            }
            foreach (Text txt in PricesSilver)
            {
                txt.enabled = true;
            }
            foreach (Text txti in PricesGold)
            {
                txti.enabled = false;
            }                  
        }
    }
}
