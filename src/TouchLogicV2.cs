/*
 * Base class for touch-driven objects. Each frame, Update reads every active touch and calls
 * virtual hooks that subclasses override. Phase hooks such as OnTouchBegan fire only when the
 * touch hits this object's GUITexture, while the Anywhere hooks fire for every touch. currTouch
 * and totalTouches are static, so all instances share them.
 */
using UnityEngine;

public class TouchLogicV2 : MonoBehaviour {
	
	/// <summary>
	/// Finger id of the last touch that began on this object; it stays 64 until one does.
	/// </summary>
	[HideInInspector] public int touch2Watch = 64;
    public static int currTouch = 0;
    public static int totalTouches = 0;

	public virtual void Update () {
        // OnNoTouches fires once, on the first frame after the last finger lifts. totalTouches
        // then stays 0, so later empty frames skip it.
        if (Input.touches.Length== 0 && totalTouches != 0)
        {
            totalTouches = 0;
            OnNoTouches();
        }
		else
        {
            totalTouches = Input.touches.Length;
			foreach (Touch pollTouch in Input.touches)
            {			
				// Checks if this current touch is currently interacting with this Gui Texture   
                currTouch = pollTouch.fingerId;

				// Without a GUITexture only the Anywhere hooks run, and touches in the Canceled
				// phase reach no hook at all.
				if (GetComponent<GUITexture>() != null && GetComponent<GUITexture>().HitTest(pollTouch.position)) {
					if (pollTouch.phase == TouchPhase.Began) {
						OnTouchBegan (pollTouch.position);
						touch2Watch = currTouch;
					}
					if (pollTouch.phase == TouchPhase.Ended) {
						OnTouchEnded (pollTouch.position);
					}
					if (pollTouch.phase == TouchPhase.Moved) {
						OnTouchMoved (pollTouch.position);
					}
					if (pollTouch.phase == TouchPhase.Stationary) {
						OnTouchStayed (pollTouch.position);
					}
				}
                if (pollTouch.phase == TouchPhase.Began)
                {
                    OnTouchBeganAnywhere(pollTouch.position);
                }
                if (pollTouch.phase == TouchPhase.Ended)
                {
                    OnTouchEndedAnywhere(pollTouch.position);
                }
                if (pollTouch.phase == TouchPhase.Moved)
                {
                    OnTouchMovedAnywhere(pollTouch.position);
                }
                if (pollTouch.phase == TouchPhase.Stationary)
                {
                    OnTouchStayedAnywhere(pollTouch.position);
                }
			}
		}
	}
    public virtual void OnNoTouches()
    {
    }
    public virtual void OnTouchBegan(Vector2 pos)
    {
        print(name + " is not using OnTouchBegan");
    }
	public virtual void OnTouchEnded(Vector2 pos)
    {
    }
    public virtual void OnTouchMoved(Vector2 pos)
    {
    }
    public virtual void OnTouchStayed(Vector2 pos)
    {
    }

    public virtual void OnTouchBeganAnywhere(Vector2 pos)
    {
    }
    public virtual void OnTouchEndedAnywhere(Vector2 pos)
    {
    }
    public virtual void OnTouchMovedAnywhere(Vector2 pos)
    {
    }
    public virtual void OnTouchStayedAnywhere(Vector2 pos)
    {
    }
}
