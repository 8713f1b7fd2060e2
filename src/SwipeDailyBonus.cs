/*
 * Turns a press and release on this UI area into one of three swipe strengths and reacts to it.
 * OnPointerDown stores the start position and OnPointerUp the end. CheckSwipe then compares the
 * horizontal distance with the thresholds, runs the matching NGUI delegate list and replays
 * TweenSwipe with that strength's duration. Separately, Update raycasts upward from Cursor every
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class SwipeDailyBonus : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public List<EventDelegate> onFinishedStandart = new List<EventDelegate>();
	public List<EventDelegate> onFinishedFast = new List<EventDelegate>();
	public List<EventDelegate> onFinishedFastest = new List<EventDelegate>();


    public TweenTransform TweenSwipe;

    public Transform Cursor;

    /// <summary>
    /// Screen positions in pixels taken from the pointer events. OnPointerDown must write Start
    /// before OnPointerUp reads it.
    /// </summary>
    Vector2 Start, End;

	public float StandartDuration;
	public float StandartSwipe;

    public float FastDuration;
    public float FastSwipe;

    public float FastestDuration;
    public float FastestSwipe;


    public void OnPointerDown(PointerEventData eventData)
    {
        // Всё начинается при касании области на экране
        Start = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        End = eventData.position;
        CheckSwipe(Start, End);
        // Проверять свайп нужно именно тут, в момент окончания касания
    }




    void CheckSwipe(Vector2 aPoint, Vector2 bPoint)
    {
        // Only the absolute x distance decides the strength, so left and right swipes count the
        // same and vertical movement is ignored.
        Vector2 Offset = aPoint - bPoint;

        float xOffsetRelative = Offset.x / Screen.width;
        float yOffsetRelative = Offset.y / Screen.height;

        bool end = true;

        // Thresholds are tested fastest, then fast, then standard, and end blocks the later tests
        // once one fires. Example: with FastestSwipe 600, FastSwipe 300 and StandartSwipe 100, a
        // 400-pixel drag runs the fast delegates with FastDuration; a drag of 100 or less does
        // nothing.
        if (Mathf.Abs(Offset.x) > FastestSwipe && end)
        {
            end = false; 
            if(onFinishedFastest != null)
            {             
                EventDelegate.Execute(onFinishedFastest);

                // Resetting before PlayForward restarts the tween from its beginning, even if a
                // previous swipe's tween is still running.
                TweenSwipe.duration = FastestDuration;
                TweenSwipe.ResetToBeginning();
                TweenSwipe.PlayForward();
            }
        }

        if (Mathf.Abs(Offset.x) > FastSwipe && end)
        {
            end = false;
            if (onFinishedFast != null)
            {
                EventDelegate.Execute(onFinishedFast);

                TweenSwipe.duration = FastDuration;
                TweenSwipe.ResetToBeginning();
                TweenSwipe.PlayForward();
            }
        }

        if (Mathf.Abs(Offset.x) > StandartSwipe && end)
        {
            end = false;
            if (onFinishedStandart != null)
            {
                EventDelegate.Execute(onFinishedStandart);

                TweenSwipe.duration = StandartDuration;
                TweenSwipe.ResetToBeginning();
                TweenSwipe.PlayForward();
            }
        }
        
    }

    /// <summary>
    /// Casts 100 units straight up from Cursor's position every frame and logs whenever anything is
    /// hit.
    /// </summary>
    void Update()
    {
        //выглядит как будто бы безумно затратным, но в красивом виде можно отлавливать необходимый номер Cursor`a                                     
        RaycastHit2D hit = Physics2D.Raycast(Cursor.transform.position, Vector2.up, 100);

        for (int i = 1; i <= 60; i++)
        {
            int o = 10 * i;
            int f = 150 * i;

        }

        if (hit.collider != null)
        {
            if (hit.collider.gameObject.tag == "DailyCard")
            {
            }
            Debug.Log("Here");
        }
    }
}
