/*
 * Click handler that either sends a back step (to StateMenu, or to StateGameMenu when StateMenu is
 * absent) or raises the idWindow event. A window id is recorded in history only when StateMenu
 * exists.
 */
using UnityEngine;

public class SignalWindow : MonoBehaviour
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
            // The window still switches through the event when there is no StateMenu, but with no
            // history entry and no click sound.
            EventAgregator.Invoke(idWindow);

            if (StateMenu.Instance != null)
            {
                StateMenu.Instance.ChangeState(idWindow);
                SoundPlayer.Instance.Play("click");
            }
        }
    }
}
