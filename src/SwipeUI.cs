/*
 * Detects a swipe between pointer down and pointer up on this element and runs the matching
 * delegate list. The press position is stored on down and compared on up. Each axis whose movement
 * exceeds LenghtSwipe fires its list, so a diagonal swipe can fire two.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class SwipeUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool horizontal;
    public bool vertical;

    public float LenghtSwipe;

    private Vector2 Start;
    private Vector2 End;

    public List<EventDelegate> onFinishedRight = new List<EventDelegate>();
    public List<EventDelegate> onFinishedLeft = new List<EventDelegate>();
    public List<EventDelegate> onFinishedUp = new List<EventDelegate>();
    public List<EventDelegate> onFinishedDown = new List<EventDelegate>();

    public void OnPointerDown(PointerEventData eventData)
    {                
        Start = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {        
        End = eventData.position;
        CheckSwipe(Start, End);
    }

    void CheckSwipe(Vector2 aPoint, Vector2 bPoint) {
        // The delta is start minus end, so a release left of the press gives a positive x and runs
        // onFinishedRight. For example, a press at x 500 and a release at 300 with LenghtSwipe 100
        // gives 200.
        Vector2 delta = aPoint - bPoint;

        float xSide = delta.x / Screen.width;
        float ySide = delta.y / Screen.height;

        if (delta.x > LenghtSwipe && onFinishedRight != null)
        {
            EventDelegate.Execute(onFinishedRight);
        }

        if (delta.x < -LenghtSwipe && onFinishedLeft != null)
        {
            EventDelegate.Execute(onFinishedLeft);
        }

        if (delta.y > LenghtSwipe && onFinishedUp != null)
        {
            EventDelegate.Execute(onFinishedUp);
        }

        if (delta.y < -LenghtSwipe && onFinishedDown != null)
        {
            EventDelegate.Execute(onFinishedDown);
        }
    }
}
