/*
 * Turns player input into a steering value, all readers sharing the touch field. GetSteerInput
 * reads the raw Horizontal axis and reduces it to its sign. mobileInput splits touches into screen
 * halves and latches a direction until isDirectionChangeAbleFun allows a change. PadInput averages
 * both sticks, shapes the result with inputSmoothing and adds two fifth axes. accelerometerInput
 * scales sideways tilt by 6.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour 
{
	public PadController padC;
	/// <summary>
	/// Not initialised here, so it holds 0 unless assigned elsewhere. PlayerControl compares the
	/// Steering preference against it.
	/// </summary>
	public static int ACCELEROMATR_INPUT;

	public enum InputType
	{
		PC = 0,
		Mobile = 1,
		Pad = 2
	}
	public static int TOUCH_INPUT = 1;//because ACCELEROMATR_INPUT is static and i made it so, it must be also that way, can be changed but no need...



	public PadMenu GameMenu;
	
	private bool menuChanged;
	private bool gameActivated = true;
	private float touch, leftStickInput, pad1FifthAxis, pad2FifthAxis, accelerometrInput;
	private int connectedPadCount;
	private bool knownPadAttached;

    private bool isDirectionChangeAble = true;
    private bool leftTouch, rightTouch, lastLeftTouch, lastRightTouch; 
	/// <summary>
	/// Keeps the previous frame's sides so that a lifted finger can be detected.
	/// </summary>
	private void resetFlags()
	{
		lastLeftTouch = leftTouch;
		lastRightTouch = rightTouch;
		leftTouch = false;
		rightTouch = false;
	}
	
	float mobileInput()
	{
		resetFlags();
		
		
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				// Touches in the top quarter of the screen are ignored. The left half counts as -1
				// and the right half as +1.
				if (touch.position.y < 0.75f * Screen.height) {
					int side = touch.position.x < 0.50f * Screen.width ? -1 : +1;
					rightTouch = rightTouch || side == 1;
					leftTouch = leftTouch || side == -1;
				}
			}
		}
		else return touch = 0f;

	    isDirectionChangeAble = isDirectionChangeAble || isDirectionChangeAbleFun();

	    if(isDirectionChangeAble)
        {
			


			float newTouchPosition = touch;
			//right touch
		    if (rightTouch && touch != 1)
		    {
			    isDirectionChangeAble = false;
			    newTouchPosition = 1;
		    }

			//left touch
		    if (leftTouch && touch != -1)
		    {
			    isDirectionChangeAble = false;
			    newTouchPosition = -1;
		    }
		    return touch = newTouchPosition;
		}
        else
		{
			return touch;
		}
	}

    private bool isDirectionChangeAbleFun()
    {
        // A change is allowed when centred, when a side was just lifted, or when steering one way
        // with no touch on the opposite side.
        return (touch == -1 && !rightTouch) || (touch == 1 && !leftTouch) || (touch == 0 || (lastLeftTouch && !leftTouch) || (lastRightTouch && !rightTouch));
    }


	/// <summary>
	/// Only the Horizontal axis (the keys, or a pad's left stick) feeds steering here; the result is -1, 0 or 1.
	/// </summary>
	public float GetSteerInput()
	{
		touch = PCInput(); // input from keyboad or mouse
		touch = Mathf.Clamp(touch, -1, 1);
		return touch;
	}

	private float PCInput()
	{
		//calculate input
		touch = Input.GetAxisRaw("Horizontal");
		if(touch != 0)
		{
			touch = touch != 0 ? Mathf.Sign(touch) : 0;
			return touch;
		}
		else
		{
			return 0;
		}
			
	}

	private float PadInput() 
	{ 
		connectedPadCount = padC.PadCount ();
		if(connectedPadCount > 0)
		{
			// Each stick is doubled and clamped to [-2,2], then the two are averaged and clamped
			// to [-1,1]. For example, right 0.3 and left 0.5 become 0.6 and 1.0, which average to
			// 0.8.
			touch = padC.getAnalog(ControllerAnalogs.RIGHTX) * 2;
			touch = Mathf.Clamp(touch, -2, 2);
			leftStickInput = padC.getAnalog(ControllerAnalogs.LEFTX) * 2;
			leftStickInput = Mathf.Clamp (leftStickInput, -2, 2);
			
			
			touch = (touch + leftStickInput)/2;
			
			if(touch > 1)
			{
				touch = 1;
			}
			if (touch < -1)
			{
				touch = -1;
			}
			
			
			pad1FifthAxis = Input.GetAxis ("1_5th axis");
			pad2FifthAxis = Input.GetAxis ("2_5th axis");

			
			curveIndex = Mathf.Clamp(touch, -1, 1);
			
			
			curveValue = inputSmoothing.Evaluate(curveIndex);
			
			// Dead zone: curve results below 0.01 in magnitude count as no input.
			if(Mathf.Abs(curveValue) < 0.01)
			{
				curveValue = 0f;
			}

			
			// After a menu change, the first reading is zeroed unless touch × 2 reaches the
			// combined stick value plus 0.1. Both flags are then cleared.
			if(menuChanged)
			{
				var menuTouch = padC.getAnalog(ControllerAnalogs.RIGHTX) + padC.getAnalog(ControllerAnalogs.LEFTX) + 0.1f;
				if(touch * 2 < menuTouch)
				{
					curveValue = 0f;
				}
				menuChanged = false;
				gameActivated = false;
			}
			
			// The fifth axes are added after clamping, so the result can go beyond [-1,1].
			return curveValue + pad1FifthAxis + pad2FifthAxis;
		} 
		else return 0;
	} 


	public AnimationCurve inputSmoothing;
	private float curveIndex, curveValue;
	
	float accelerometerInput()
	{
 		if (Input.acceleration.x != 0) 
		{ 
			// Scaling by 6 reaches full steering at 1/6 g of sideways tilt. For example, 0.1 gives
			// 0.6.
			accelerometrInput = Mathf.Clamp(Input.acceleration.x * 6, -1, 1);
			return accelerometrInput;
		}
		else  return 0;
	}
	
	void switchToPad() 
	{ 
		connectedPadCount = padC.PadCount ();
		if(connectedPadCount > 0)
		{
			// The pad reading is added to the current touch value rather than replacing it.
			touch = touch + PadInput ();
		} 
	}  
}
