/*
 * Turns mouse drags over receiver areas into rounded-scroll movement, polling mouse button 0 each
 * frame. A press stops snapping and zeroes the scroll's velocity. A held button moves the scroll
 * by the pointer's delta through the receiver under it. A release re-enables snapping and hands
 * the last delta over as velocity.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollAreaManager : MonoBehaviour {
	public Canvas canvas;
	// what we scan
	List<ScrollAreaReceiver> scrollAreaReceiverList;
	RoundedScroll roundedScroll;

	ScrollAreaInput scrollAreaInput;
	Vector2 lastPosition;
	Vector2 position;
	/// <summary>
	/// Sentinel meaning no pointer. A frame whose position or previous position equals it makes no
	/// move, so a press does not jump from an old point.
	/// </summary>
	Vector2 fakePosition;

	Vector2 lastPositiveTouchVelocity;
	Vector2 velocity;

	int touchCount;
	int lastTouchCount;

	bool inputStarted;
	bool inputEnded;
	bool inputNow;

	bool touchInput;

	bool scrollEnabled = true;

	void Awake () {
		fakePosition = new Vector2(-100,-200);
		scrollAreaReceiverList = new List<ScrollAreaReceiver>();
		roundedScroll = FindObjectOfType<RoundedScroll>();
		scrollAreaInput = GetComponent<ScrollAreaInput>();

		for (int i = 0; i < transform.childCount; i++) {
			// One entry per direct child, in hierarchy order; the first whose area contains the
			// pointer wins.
			scrollAreaReceiverList.Add(transform.GetChild(i).GetComponent<ScrollAreaReceiver>());
		}
	}

	void Update () {

		if(!scrollEnabled)
			return;

		PCInput();

        if (inputStarted) {
			roundedScroll.SetSnapEnabled(false);
			roundedScroll.SetVelocity(0);
			velocity = Vector2.zero;
		}
		
		if (inputEnded) {
			roundedScroll.SetSnapEnabled(true);
			if(touchInput)
				velocity = lastPositiveTouchVelocity;
			// Only the final frame's transformed delta carries over: (0, 30) becomes a velocity of
			// 0.3 after scaling and summing both axes.
			velocity = velocity*0.01f;
			roundedScroll.SetVelocity(velocity.x + velocity.y);
			velocity = Vector2.zero;
			position = fakePosition;
		}
		if (inputNow) {
			MoveDetection();
		}	
	}

	void PCInput()
	{
		inputStarted = Input.GetMouseButtonDown (0);
		inputEnded = Input.GetMouseButtonUp(0);
		inputNow = Input.GetMouseButton(0);
		
		lastPosition = position;
		position= inputNow ? (Vector2)Input.mousePosition : fakePosition;
		touchInput = false;
	}


	/// <summary>
	/// Touch counterpart of PCInput: reads the first touch and sets touchInput, so MoveDetection
	/// uses its delta times 10 and release uses the last delta.
	/// </summary>
	void TouchInput()
	{
		inputStarted = TouchStarted();
		inputEnded = TouchEnded();
		inputNow = TouchNow();
		
		position= TouchNow () ? Input.touches[0].position : fakePosition;
		touchInput = true;
	}

	/// <summary>
	/// Returns the live mouse position, not the stored one, which is the sentinel once the button
	/// is up.
	/// </summary>
	public Vector2 GetPosition(){
		return Input.mousePosition;
	}

	void MoveDetection()
	{

		ScrollAreaReceiver receiver = GetReceiver(position);
		
		if (receiver == null || position == fakePosition || lastPosition == fakePosition) return;



        // Deltas scale by reference DPI over screen DPI, so they shrink on denser screens; unknown
        // DPI gives a factor of 1.
        float dpiFactor = GameManager.ReferenceDPI / (Screen.dpi != 0 ? Screen.dpi : GameManager.ReferenceDPI);
        if(touchInput)
            velocity = TouchNow () ? Input.touches [0].deltaPosition *10 : Vector2.zero;
		else
		velocity = position - lastPosition;
        velocity *= dpiFactor;
		
		velocity = receiver.GetTransformedVelocity(velocity);
		
		lastPositiveTouchVelocity = velocity;
		roundedScroll.MoveScroll(velocity.x, velocity.y);

	}

	ScrollAreaReceiver GetReceiver(Vector2 position){
		foreach (ScrollAreaReceiver receiver in scrollAreaReceiverList) {
			RectTransform rect = receiver.GetComponent<RectTransform>();
			// Only anchors are used, mapped to screen pixels, so offsets and sizeDelta are
			// ignored. Anchors (0,0) to (1,0.5) on a 1080×1920 screen give centre (540, 480) and
			// size 1080×960.
			Vector3 anchors =  new Vector3(
				(rect.anchorMin.x + rect.anchorMax.x)/2,
				(rect.anchorMin.y + rect.anchorMax.y)/2
				);
			Vector3 size = new Vector3(
				rect.anchorMax.x - rect.anchorMin.x,
				rect.anchorMax.y - rect.anchorMin.y
				);
			anchors.x *= Screen.width;
			size.x *= Screen.width;
			anchors.y *= Screen.height;
			size.y *= Screen.height;
			Bounds bounds = new Bounds(anchors, size);
			if (bounds.Contains(position)) return receiver;
		}
		return null;
	}


	public  bool TouchStarted(){
		return TouchNow () ?  Input.touches[0].phase == TouchPhase.Began : false;
	}

	public  bool TouchEnded(){
		return TouchNow () ?  Input.touches[0].phase == TouchPhase.Ended : false;
	}

	public bool TouchNow(){
		return Input.touchCount>0;	}


    //*///////////
    //  Enabled
    //*///////////   
    public void SetEnabled(bool value)
    {
        scrollEnabled = value;
        if (scrollAreaInput != null) scrollAreaInput.enabled = value;
    }

    //*///////////
    // Get - Set
    //*///////////
    public bool GetInputStarted()
    {
        return inputStarted;
    }

    public bool GetInputEnded()
    {
        return inputEnded;
    }

    public bool GetInputNow()
    {
        return inputNow;
    }
}
