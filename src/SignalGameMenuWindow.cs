/*
 * Click handler for menu buttons. With escapeSignal set, it sends a back step to StateMenu, or to
 * StateGameMenu when StateMenu is absent, and plays the cursor sound. Otherwise it raises the
 * idWindow event and pushes that id onto whichever menu history exists.
 */
using UnityEngine;

public class SignalGameMenuWindow : MonoBehaviour
{
    public string idWindow;
    public bool escapeSignal;

    public void ClickSignal()
    {
        if (escapeSignal)
        {
            if (StateMenu.Instance)
            {
                StateMenu.Instance.EscBtn(1);
            }
            else
            {
                StateGameMenu.Instance.EscBtn(1);
            }
            SoundPlayer.Instance.Play("cursorSound");
        }
        else
        {
            // Raised even when neither menu state exists; in that case no history entry is added
            // and no sound plays.
            EventAgregator.Invoke(idWindow);

            if (StateMenu.Instance != null)
            {
                StateMenu.Instance.ChangeState(idWindow);
                SoundPlayer.Instance.Play("click");
            }
            else if(StateGameMenu.Instance != null)
            {
                StateGameMenu.Instance.ChangeState(idWindow);
                SoundPlayer.Instance.Play("click");
            }
        }
    }
}
