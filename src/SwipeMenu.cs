/*
 * Turns a press and release on this UI element into a horizontal swipe that steps the train or map
 * selection, depending on the menu state. The press stores the start point, and the release
 * computes the offset and acts on it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeMenu : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    private Vector2 Start, End;

    public void OnPointerDown(PointerEventData eventData)
    {
        Start = eventData.position;
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        End = eventData.position;

        CheckSwipe(Start, End);
    }

    private void CheckSwipe(Vector2 aPoint, Vector2 bPoint) //  Высчитывает вектор свайпа:
    {
        // The offset is start minus end, so a leftward drag gives a positive x. Example: a press
        // at x 500 and a release at x 400 give 100, which exceeds 80 and selects the next item.
        Vector2 temp = aPoint - bPoint;

        float xPercent = temp.x / Screen.width;
        float yPercent = temp.y / Screen.height;

        // The threshold is 80 pixels; vertical movement is ignored, and a horizontal drag between
        // -80 and 80 does nothing.
        if (temp.x > 80)
        {
            if (MenuController.Instance.StatusMenu == MenuController.statusMenu.selectTrains)
            {
                TrainUISpawner.Instance.NextTrain();
            }
            if(MenuController.Instance.StatusMenu == MenuController.statusMenu.selectMap)
            {
                MenuController.Instance.NextMap();
            }
            SoundPlayer.Instance.PlayClick();
        }

        if (temp.x < -80)
        {
            if (MenuController.Instance.StatusMenu == MenuController.statusMenu.selectTrains)
            {
                TrainUISpawner.Instance.PrevTrain();
            }
            if (MenuController.Instance.StatusMenu == MenuController.statusMenu.selectMap)
            {
                MenuController.Instance.PrevMap();
            }
            SoundPlayer.Instance.PlayClick();
        }
    }
}
