/*
 * Touch input for a camera component. Each touch is raycast into layer 13 up to 150 units, and the
 * Touchable hit gets OnTouch when the touch begins and OnHold while it is stationary or moving.
 * Only finger 0 gives OnTouchEnd and swipes, which go out through the static Swipe delegate. A
 * static lock, set by hand or for a time, stops all input processing. The static Enable flag
 * blocks only the raycasts.
 */
using UnityEngine;

[AddComponentMenu("Input/Manager")]
public class TalvemexInputManager : MonoBehaviour {

	public enum ESwipeDirection
	{
		NONE,
		UP,
		DOWN,
		RIGHT,
		LEFT,

		COUNT
	}

	/// <summary>
	/// These thresholds are compared with touch positions in screen pixels.
	/// </summary>
	public float swipeTreshholdX = 1.0f;
	public float swipeTreshholdY = 1.0f;

    /// <summary>
    /// Static, so one lock is shared by every instance.
    /// </summary>
    private static bool itemsLocked = false;

    Vector3 begSwipePosition;

    /// <summary>
    /// When false, touches hit nothing, but swipes are still sent.
    /// </summary>
    public static bool Enable = true;


	public delegate	void	OnSwipe( ESwipeDirection swipeDirection );

	static public OnSwipe		Swipe;


    public static void LockAllItems()
    {
        itemsLocked = true;
    }

    public static void UnlockAllItems()
    {
        itemsLocked = false;
    }

    public static bool ItemsLocked
    {
        get { return itemsLocked; }
    }

    private static float itemLockTime = 0.0f;
    private static bool itemLockTimeEnabled = false;


    /// <summary>
    /// Locks input and starts a countdown; a later call restarts it. When the countdown ends, input
    /// is unlocked even if LockAllItems was called in the meantime.
    /// </summary>
    public static void LockAllItemForTime(float sec=0.75f)
    {
        LockAllItems();

        itemLockTimeEnabled = true;
        itemLockTime = sec;
    }

    /// <summary>
    /// The countdown is static but runs in every instance's Update, so two managers would run it
    /// down twice as fast.
    /// </summary>
    static void UpdateTimeLock()
    {
        if (!itemLockTimeEnabled)
        {
            return;
        }

        itemLockTime -= Time.deltaTime;
        if (itemLockTime <= 0.0f)
        {
            itemLockTime = 0.0f;
            itemLockTimeEnabled = false;
            UnlockAllItems();
        }
    }

    //******************************
    //********** EVENTS ************
    //******************************
    void Start()
    {

    }

    void Update()
    {
        // The countdown runs before the lock check, so a timed lock can expire while input is
        // locked.
        UpdateTimeLock();

        if (ItemsLocked)
            return;

        UpdateInput();

    }
    
    void UpdateInput()
    {
        
        foreach(Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                UpdateTouch(touch.position);

				// Any finger can touch items, but only finger 0 records the start of a swipe.
				if(touch.fingerId == 0)
                UpdateSwipeBegin(touch.position);
                
                
            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                UpdateHold(touch.position);

            }


            else if (touch.phase == TouchPhase.Moved)
            {

              UpdateHold(touch.position);

            }


            else if (touch.phase == TouchPhase.Ended && touch.fingerId == 0)
            {
                UpdateTouchEnd(touch.position);
                UpdateSwipeEnd(touch.position);
            }
            
        }
    }

    void UpdateTouch(Vector3 position)
    {
        position.z = 10;
        Touchable[] touchables = FindTouchable(position);


        // FindTouchable returns at most one Touchable.
        foreach (Touchable touchable in touchables ) {
            if (touchable.Locked == false)
            {
                touchable.OnTouch(position);
                OnItemClicked();
            }
            else
            {
                OnLockedItemClicked();
            }
        }
    }

    void UpdateTouchEnd(Vector3 position)
    {
        Touchable[] touchables = FindTouchable(position);


        foreach (Touchable touchable in touchables)
        {
            if (touchable.Locked == false)
            {
                touchable.OnTouchEnd();
                OnItemClicked();
            }
            else
            {
                OnLockedItemClicked();
            }
        }
    }

    void UpdateHold(Vector3 position)
    {
        Touchable[] touchables = FindTouchable(position);

        foreach (Touchable touchable in touchables)
        {
            if (touchable.Locked == false)
                touchable.OnHold(position);
        }
    }

    void UpdateSwipeBegin(Vector3 position)
    {
        begSwipePosition = position;
    }

    /// <summary>
    /// Each axis is checked on its own, so dx = 50 and dy = -30 with thresholds of 1 send RIGHT and
    /// then DOWN.
    /// </summary>
    void UpdateSwipeEnd(Vector3 endSwipePosition)
    {
        float x2 = endSwipePosition.x;
        float y2 = endSwipePosition.y;

        float x1 = begSwipePosition.x;
        float y1 = begSwipePosition.y;

        float dx = x2 - x1;
        float dy = y2 - y1;


        if (Mathf.Abs(dx) >= swipeTreshholdX)
        {
            if (dx > 0)
            {
				if(Swipe != null)
				{
					Swipe( ESwipeDirection.RIGHT );
				}
            }
            else
            {
				if(Swipe != null)
				{
					Swipe( ESwipeDirection.LEFT );
				}
            }
        }


        if (Mathf.Abs(dy) >= swipeTreshholdY)
        {
            if (dy > 0)
            {
				if(Swipe != null)
				{
					Swipe( ESwipeDirection.UP );
				}
            }
            else
            {
				if(Swipe != null)
				{
					Swipe( ESwipeDirection.DOWN );
				}
            }
        }
    }
    
	private Touchable[] FindTouchable(Vector3 position )
	{
		Touchable touchable = null;
        if (!Enable)
            return new Touchable[0];

		Ray ray = GetComponent<Camera>().ScreenPointToRay( position );

		// Only colliders on layer 13 can be touched.
		const int layerMask = 1 << 13;

		Touchable[] touchables = null;

		RaycastHit hitInfo = new RaycastHit();

		if (Physics.Raycast(ray, out hitInfo, 150, layerMask)) {

			GameObject go = hitInfo.transform.gameObject;

			// A hit object with no Touchable gives an empty array.
			touchable = go.GetComponent<Touchable>();
			touchables = (touchable != null) ? new Touchable[] { touchable } : new Touchable[0];
		
		} else {
		
			touchables = new Touchable[0];
		
		}
        
		return touchables;
	}

    /// <summary>
    /// Empty hooks for subclasses, called once per Touchable that is hit.
    /// </summary>
    public virtual void OnLockedItemClicked()
    {
    }
    
    public virtual void OnItemClicked()
    {
    }
}
