/*
 * Enables the name confirmation button and swaps its sprite once the entered name is longer than
 * six characters.
 */
using UnityEngine;
using UnityEngine.UI;

public class WelcomeManager : MonoBehaviour
{
    public GameObject WindowWelcome;
    public GameObject SelectMachinist;
    public InputField InputName;
    public Text TextHolderName;
    public Image ButtonOkName;


    public Sprite[] SpritesBtnOk;

    public void OnChangeTextReason()
    {
        // Seven or more characters enable the button with SpritesBtnOk[1]; six or fewer disable it
        // with SpritesBtnOk[0].
        if (InputName.text.Length > 6)
        {
            ButtonOkName.GetComponent<Button>().interactable = true;
            ButtonOkName.sprite = SpritesBtnOk[1];
        }
        else
        {
            ButtonOkName.GetComponent<Button>().interactable = false;
            ButtonOkName.sprite = SpritesBtnOk[0];
        }

    }

    public void OnFinishWriteReason()
    {
    }

}
