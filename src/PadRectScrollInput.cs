/*
 * Scrolls a ScrollRect horizontally from pad input while the PadMenu selection is a WorldScroll
 * button, and moves the selection to one of that button's PBArray entries on a down input.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PadRectScrollInput : MonoBehaviour
{
    public ScrollRect scrollRect;
    public float moveVelocity;

    public PadMenu pm;
    public PadController pc;
    private bool movingEnabled = true;

    private int lastInput;
    private int input;

    /// <summary>
    /// Turns an axis into -1, 0 or 1 using a 0.5 threshold: 0.6 gives 1 and -0.3 gives 0.
    /// </summary>
    int GetSingleInput(float value)
    {
        if (value > 0.5f)
        {
            return 1;
        }
        else if (value < -0.5f)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    int GetInput()
    {
        int leftInput = GetSingleInput(pc.getAnalog(ControllerAnalogs.LEFTX));
        int rightInput = GetSingleInput(pc.getAnalog(ControllerAnalogs.RIGHTX));

        // Sum of both sticks, from -2 to 2; both sticks pushed right gives 2.
        return leftInput + rightInput;
    }

    void Update()
    {
        if (pm.Selected != null)
        {
            if (pm.Selected.button == PadButton.ButtonType.WorldScroll)
            {

                input = GetInput();

                // Velocity is set only when the stick step changes, so holding a stick sets it
                // once; input 1 gives an x velocity of -moveVelocity, and input 2 gives twice
                // that.
                if (input != 0 && lastInput != input)
                {
                    scrollRect.velocity = new Vector2(-input * moveVelocity * 1.0f, 0);
                }

                if (pc.isPressed(ControllerButtons.LEFT))
                {
                    // Convert.ToSingle(true) is 1, so a d-pad left press sets the x velocity to
                    // +moveVelocity and right sets it to -moveVelocity, overriding the stick value
                    // for that frame.
                    scrollRect.velocity = new Vector2(Convert.ToSingle(pc.isPressed(ControllerButtons.LEFT)) * moveVelocity * 1.0f, 0);
                }

                if (pc.isPressed(ControllerButtons.RIGHT))
                {
                    scrollRect.velocity = new Vector2(Convert.ToSingle(pc.isPressed(ControllerButtons.RIGHT)) * moveVelocity * -1.0f, 0);
                }


                if ( (pc.isPressed(ControllerButtons.DOWN)) || (pc.getAnalog(ControllerAnalogs.LEFTY) > 0.5f) || (pc.getAnalog(ControllerAnalogs.RIGHTY) > 0.5f) )
                {
                    pm.HighlightOff();
                    // Moves to entry 2 when it is active or its image is not fully opaque and the
                    // item is not bought; otherwise to entry 0 for a bought item or entry 1 for
                    // one not bought.
                    if ((pm.Buttons[pm.Selected.buttonId].PBArray[2].gameObject.activeSelf ||
                        pm.Buttons[pm.Selected.buttonId].PBArray[2].gameObject.GetComponent<Image>().color.a < 1) &&
                        !pm.ButtonHelper.actualWorldItemInfo.isBought)
                    {
						pm.Selected = pm.Buttons [pm.Selected.buttonId].PBArray [2];
                    }
                    else
                    {
						if(pm.ButtonHelper.actualWorldItemInfo.isBought){
							pm.Selected = pm.Buttons[pm.Selected.buttonId].PBArray[0];
						} else {
							pm.Selected = pm.Buttons[pm.Selected.buttonId].PBArray[1];
						}
                    }
                }
            }

            // Updated whenever something is selected, even outside WorldScroll, where input keeps
            // its last computed value.
            lastInput = input;
        }
    }
}
