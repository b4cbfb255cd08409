/*
 * Turns mouse or first-touch input into flags that last one frame. tap is set on the press frame,
 * tap_two is kept while the press holds still, and one of four swipe directions is set once the
 * drag passes 50 pixels. Update clears the one-frame flags, reads mouse and then touch, and
 * measures the drag from the press point. After a swipe it resets, so each swipe fires only once.
 * Other scripts read these flags through the static Instance that Awake sets.
 */
using UnityEngine;

public class TouchScript : MonoBehaviour
{
    public bool tap, tap_two;
    public bool swipeLeft, swipeRight, swipeUp, swipeDown;

    private Vector2 startTouch, swipeDelta;
    private bool isDragging;

    public static TouchScript Instance { get; set; }

    public Vector2 SwipeDelta
    {
        get
        {
            return swipeDelta;
        }
    }


    public bool SwipeLeft
    {
        get
        {
            return swipeLeft;
        }
    }

    public bool SwipeRight
    {
        get
        {
            return swipeRight;
        }
    }

    public bool SwipeUp
    {
        get
        {
            return swipeUp;
        }
    }

    public bool SwipeDown
    {
        get
        {
            return swipeDown;
        }
    }

    public bool Tap
    {
        get
        {
            return tap;
        }
    }

    public bool TapTwo
    {
        get
        {
            return tap_two;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Zeroes the start point and delta and ends the drag. Unity also calls a method named Reset in
    /// the editor when the component is added or reset.
    /// </summary>
    private void Reset()
    {
        startTouch = swipeDelta = Vector2.zero;
        isDragging = false;
    }

    private void Update()
    {
        tap = swipeLeft = swipeRight = swipeUp = swipeDown = false;

        // Any frame where the mouse position differs from the press point clears tap_two. After a
        // swipe the start point is zero, so it stays cleared.
        if (startTouch != (Vector2)Input.mousePosition)
        {
            tap_two = false;
        }

        #region PC
        if (Input.GetMouseButtonDown(0))
        {
            tap = true;
            tap_two = true;
            startTouch = Input.mousePosition;
            isDragging = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Reset();
            tap_two = false;
            isDragging = false;
        }
        #endregion

        #region MOBILE
        // Touch is read after the mouse, so a touch that begins in the same frame overwrites the
        // mouse's start point.
        if (Input.touches.Length > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                tap = true;
                tap_two = true;
                startTouch = Input.touches[0].position;
                isDragging = true;
            }
            else if (Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
            {
                Reset();
                tap_two = false;
                isDragging = false;
            }
        }
        #endregion

        // The delta is recomputed from zero each frame and is only non-zero while a drag is
        // active.
        swipeDelta = Vector2.zero;

        if (isDragging)
        {
            if (Input.touches.Length > 0)
            {
                swipeDelta = Input.touches[0].position - startTouch;
            }
            else if (Input.GetMouseButton(0))
            {
                swipeDelta = (Vector2)Input.mousePosition - startTouch;
            }
        }

        // Example: a delta of (-80, 30) has a length above 50 and |x| greater than |y|, so it
        // counts as a left swipe.
        if (swipeDelta.magnitude > 50)
        {
            float x = swipeDelta.x;
            float y = swipeDelta.y;

            // When |x| equals |y|, the swipe is treated as vertical.
            if (Mathf.Abs(x) > Mathf.Abs(y))
            {
                if (x < 0)
                {
                    swipeLeft = true;
                }
                else
                {
                    swipeRight = true;
                }  
            }
            else
            {
                if (y < 0)
                {
                    swipeDown = true;
                }
                else
                {
                    swipeUp = true;
                }
            }
            // Clears isDragging, so one drag yields at most one swipe until the next press.
            Reset();
        }
    }
}
