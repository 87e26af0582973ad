/*
 * Drives gamepad navigation over a ship store UI. Each frame Update reads d-pad presses and both
 * sticks, moves Selected between numbered button slots, and on release of BUTA clicks the button
 * or acts on the ship centred in the RoundedScroll. Slot ids are fixed: 1 is the centred ship, 2
 * and 3 are two further buttons, and ship n owns ids n*10+11 to n*10+17. Within a ship, x1 is
 * clicked to buy an unbought ship, x2/x4/x6 form one column and x3/x5/x7 another. Each move is
 * wrapped in HighlightOff and HighlightOn so only the selected button shows its highlight, and
 * Update falls back to slot 1 whenever the selection becomes invalid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PadMenuShipStore : MonoBehaviour
{
    /// <summary>
    /// Indexed by slot id. Start resizes it to ships*10+9 so the highest id, (ships-1)*10+17, fits;
    /// empty slots stay null.
    /// </summary>
    public GameObject[] buttons;
    public ShipStoreManager ssm;
    /// <summary>
    /// Currently selected button. GetButton returns it for empty slots, so a move toward a missing
    /// id leaves the selection unchanged.
    /// </summary>
    public PadButtonShipStore Selected; 
    public PadButtonShipStore Scroll;
    bool movingEnabled = true;
    public ScrollRect scrollRect;
    bool newButton = true;
    public MenuScreen hintMenu;
    /// <summary>
    /// Stick direction from the previous frame, kept so ScrollMover reacts only when the direction
    /// changes.
    /// </summary>
    private int lastInput = 0;
    private int input;
    bool inputEnabled = true;
    bool canPause = true;
    List<Upgrade> upgradeList;
    public PadController padController;
    private RoundedScroll roundedScroll;
    /// <summary>
    /// When true, HandleInput ignores all movement and accept input.
    /// </summary>
    private bool noHighlight = false;
    /// <summary>
    /// Cleared after each stick-driven move and set again 0.3 s later by AnalogEnable, which limits
    /// how fast a held stick repeats.
    /// </summary>
    bool analogEnable = true;
    private int connectedPadCount = 0;

    private void Awake()
    {

    }

    private void AnalogEnable()
    {
        analogEnable = true;
    }

    /// <summary>
    /// The centred-ship slot uses its dedicated highlight reference when one is set; other buttons
    /// toggle every direct child tagged Highlight.
    /// </summary>
    private void HighlightOff()
    {
        if (Selected != null)
        {
            if (Selected.id == 1 && Selected.highlight != null)
            {
                Selected.highlight.gameObject.SetActive(false);
            }
            else
            {
                foreach (Transform child in Selected.transform)
                {
                    if (child.tag == "Highlight")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Highlights are shown only when at least one pad is connected and the pad was the last device
    /// used.
    /// </summary>
    private void HighlightOn()
    {
        if (padController.PadCount() > 0)
        {
            if (Selected != null)
            {
                if (padController.wasPadControllerLast)
                {
                    if (Selected.id == 1 && Selected.highlight != null)
                    {
                        Selected.highlight.gameObject.SetActive(true);
                    }
                    else
                    {
                        foreach (Transform child in Selected.transform)
                        {
                            if (child.tag == "Highlight")
                            {
                                child.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reopens accepting and moves the selection back to slot 1, refreshing the highlight around
    /// the change.
    /// </summary>
    private void CanPause()
    {
        canPause = true;
        HighlightOff();
        Selected = GetButton(1);
        HighlightOn();
    }

    /// <summary>
    /// Called by name through Invoke 0.3 s after a resetable button is clicked, which reopens
    /// accepting.
    /// </summary>
    private void HangAccept()
    {
        canPause = true;
    }

    /// <summary>
    /// Maps one axis to -1, 0 or 1 with a dead zone: only values beyond ±0.5 count, so exactly 0.5
    /// gives 0.
    /// </summary>
    int GetSingleInput(float value)
    {
        int input;
        if (value > 0.5f)
        {
            input = 1;
        }
        else if (value < -0.5f)
        {
            input = -1;
        }
        else
        {
            input = 0;
        }
        return input;
    }

    /// <summary>
    /// Sums the vertical axes of both sticks, negated since a stick pushed up reads negative, so
    /// that up counts as the d-pad's up. Opposite deflections cancel to 0, and same-direction
    /// ones give ±2, which ScrollMover then uses as the step.
    /// </summary>
    int GetInput()
    {
        int leftStick = GetSingleInput(padController.getAnalog(ControllerAnalogs.LEFTY));
        int rightStick = GetSingleInput(padController.getAnalog(ControllerAnalogs.RIGHTY));
        return -(leftStick + rightStick);
    }

    void HandleInput()
    {
        // Each direction is tested on its own, so a diagonal can move horizontally and vertically
        // in one frame. Within a direction, a d-pad press takes precedence over the right stick,
        // and the right stick over the left. Once a stick move is taken, analogEnable blocks every
        // further stick move for 0.3 s, including other directions in the same frame.
        if (noHighlight == false)
        {
            if (padController.isPressed(ControllerButtons.RIGHT) && inputEnabled == true)
            {
                HighlightOff();
                HandleRight();
                HighlightOn();
            }
            else if (padController.getAnalog(ControllerAnalogs.RIGHTX) > 0.5f && analogEnable == true)
            {
                HighlightOff();
                HandleRight();
                analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
            else if (padController.getAnalog(ControllerAnalogs.LEFTX) > 0.5f && analogEnable == true)
            {
                HighlightOff();
                HandleRight();
                analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }

            if (padController.isPressed(ControllerButtons.LEFT) && inputEnabled == true)
            {
                HighlightOff();
                HandleLeft();
                HighlightOn();
            }
            else if (padController.getAnalog(ControllerAnalogs.RIGHTX) < -0.5f && analogEnable == true)
            {
                HighlightOff();
                HandleLeft();
                analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
            else if (padController.getAnalog(ControllerAnalogs.LEFTX) < -0.5f && analogEnable == true)
            {
                HighlightOff();
                HandleLeft();
                analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }

            if (padController.isPressed(ControllerButtons.UP) && inputEnabled == true)
            {
                HighlightOff();
                HandleUp();
                HighlightOn();
            }
            else if (padController.getAnalog(ControllerAnalogs.RIGHTY) < -0.5f && analogEnable == true)
            {
                HighlightOff();
                HandleUp();
                analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
            else if (padController.getAnalog(ControllerAnalogs.LEFTY) < -0.5f && analogEnable == true)
            {
                HighlightOff();
                HandleUp();
                analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }

            if (padController.isPressed(ControllerButtons.DOWN) && inputEnabled == true)
            {
                HighlightOff();
                HandleDown();
                HighlightOn();
            }
            else if (padController.getAnalog(ControllerAnalogs.RIGHTY) > 0.5f && analogEnable == true)
            {
                HighlightOff();
                HandleDown();
                analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
            else if (padController.getAnalog(ControllerAnalogs.LEFTY) > 0.5f && analogEnable == true)
            {
                HighlightOff();
                HandleDown();
                analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }

        }
        // Accept fires on release of BUTA rather than on press.
        if (noHighlight == false)
        {
            if (padController.isReleased(ControllerButtons.BUTA))
            {
                HighlightOff();
                HandleAccept();
                HighlightOn();
            }
        }
    }

    private void HandleAccept()
    {
        // On the centred ship, a bought ship confirms leaving the store and opens world selection;
        // otherwise that ship's x1 button is clicked.
        if (Selected.id == 1)
        {
            ShipItemInfo shipInfo = GameManager.ShipsInfo.GetShipItemInfo(roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum);
            ShipStoreInteraction shipInteraction = roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>();

            if (shipInfo.isBought == true && shipInteraction.shipEnum == roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum)
            {
                ssm.OnShopExitConfirmed();
                GameManager.OnShowWorldSelectionPressedStatic();
            }
            else if (!shipInfo.isBought && shipInteraction.shipEnum == roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum)
            {
                // The target id is ship index*10+11, for example 31 for ship 2.
                GetButton((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum * 10 + 11).GetComponent<Button>().onClick.Invoke();
            }
        }
        else
        {
            // canPause gates accepting on all other buttons; it is cleared for 0.3 s after a
            // resetable button is clicked.
            if (canPause == true)
            {
                // A hangInput button is clicked only while the hint menu is inactive; if the menu
                // is open, the resetable test below is tried instead.
                if (Selected.hangInput == true && hintMenu.gameObject.activeInHierarchy == false)
                {
                    Selected.GetComponent<Button>().onClick.Invoke();
                }
                else if (Selected.resetable == true)
                {
                    Debug.Log("test");
                    Selected.GetComponent<Button>().onClick.Invoke();
                    canPause = false;
                    // Invoke by name reaches the private HangAccept through Unity's messaging.
                    Invoke("HangAccept", 0.3f);
                }
            }
        }
    }

    /// <summary>
    /// Right moves x3/x5/x7 to their x2/x4/x6 partner, x2/x4/x6 to the ship's x1, x1 to slot 1,
    /// slot 2 to 1 and slot 1 to 3. Slot 3 is the end stop.
    /// </summary>
    private void HandleRight()
    {
        if (Selected.id == 1)
        {
            Selected = GetButton(3);
        }
        else
        {
            if (Selected.id == 2)
            {
                Selected = GetButton(1);
            }
            else
            {
                if (Selected.id == 3)
                {
                    return;
                }
                else
                {
                    if (Selected.id % 10 == 1)
                    {
                        Selected = GetButton(1);
                    }
                    else
                    {
                        if (Selected.id % 10 == 2 || Selected.id % 10 == 4 || Selected.id % 10 == 6)
                        {
                            // Subtracting 1, 3 or 5 lands on the same ship's x1, for example
                            // 34-3=31. If that button is inactive the selection jumps to slot 1.
                            if (Selected.id % 10 == 2 && GetButton(Selected.id - 1).gameObject.activeInHierarchy == true)
                            {
                                Selected = GetButton(Selected.id - 1);
                            }
                            else if (Selected.id % 10 == 4 && GetButton(Selected.id - 3).gameObject.activeInHierarchy == true)
                            {
                                Selected = GetButton(Selected.id - 3);
                            }
                            else if (Selected.id % 10 == 6 && GetButton(Selected.id - 5).gameObject.activeInHierarchy == true)
                            {
                                Selected = GetButton(Selected.id - 5);
                            }
                            else
                            {
                                Selected = GetButton(1);
                            }
                        }
                        else if (Selected.id % 10 == 3 || Selected.id % 10 == 5 || Selected.id % 10 == 7)
                        {
                            // This condition reads the sprite of the current button, not of its
                            // partner.
                            if (GetButton(Selected.id - 1).gameObject.activeInHierarchy == true && Selected.upgradeImage.sprite.name == "store_shipSkil_buyButton")
                            {
                                Selected = GetButton(Selected.id - 1);
                            }
                            else
                            {
                                Selected = GetButton(1);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Left reverses HandleRight: slot 3 goes to 2, slot 2 stays, x1 goes to x3, x2/x4/x6 go to
    /// their x3/x5/x7 partner, and x3/x5/x7 go to slot 2.
    /// </summary>
    private void HandleLeft()
    {
        if (Selected.id == 1)
        {
            // For the ship at index 0, Left goes straight to slot 2; for later ships it enters
            // that ship's buttons.
            if ((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum > 0)
            {
                // Search order: the first of x2, x4, x6 that shows the buy sprite, then the first
                // of x3, x5, x7 that does not. For ship 1 this tries 22, 24, 26, 23, 25, 27, and
                // if none match the selection stays on 1.
                int shipSelected = (int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum * 10;
                if (GetDefinitiveButton(shipSelected + 12).upgradeImage.sprite.name == "store_shipSkil_buyButton")
                {
                    Selected = GetButton(shipSelected + 12);
                    return;
                }
                else if (GetDefinitiveButton(shipSelected + 14) != null && GetDefinitiveButton(shipSelected + 14).upgradeImage.sprite.name == "store_shipSkil_buyButton")
                {
                    Selected = GetButton(shipSelected + 14);
                    return;
                }
                else if (GetDefinitiveButton(shipSelected + 16) != null && GetDefinitiveButton(shipSelected + 16).upgradeImage.sprite.name == "store_shipSkil_buyButton")
                {
                    Selected = GetButton(shipSelected + 16);
                    return;
                }
                else if (GetDefinitiveButton(shipSelected + 13).upgradeImage.sprite.name != "store_shipSkil_buyButton")
                {
                    Debug.Log(GetButton(shipSelected + 13));
                    Selected = GetButton(shipSelected + 13);
                    return;
                }
                else if (GetDefinitiveButton(shipSelected + 15) != null && GetDefinitiveButton(shipSelected + 15).upgradeImage.sprite.name != "store_shipSkil_buyButton")
                {
                    Selected = GetButton(shipSelected + 15);
                    return;
                }
                else if (GetDefinitiveButton(shipSelected + 17) != null && GetDefinitiveButton(shipSelected + 17).upgradeImage.sprite.name != "store_shipSkil_buyButton")
                {
                    Selected = GetButton(shipSelected + 17);
                    return;
                }
            }
            else
            {
                Selected = GetButton(2);
            }
        }
        else
        {
            if (Selected.id == 2)
            {
                return;
            }
            else
            {
                if (Selected.id == 3)
                {
                    Selected = GetButton(2);
                }
                else
                {
                    if (Selected.id % 10 == 1)
                    {
                        Selected = GetButton(Selected.id + 2);
                    }
                    else if (Selected.id % 10 == 2 || Selected.id % 10 == 4 || Selected.id % 10 == 6)
                    {
                        Selected = GetButton(Selected.id + 1);
                    }
                    else if (Selected.id % 10 == 3 || Selected.id % 10 == 5 || Selected.id % 10 == 7)
                    {
                        Selected = GetButton(2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the RoundedScroll to a neighbouring ship while slot 1 is selected. The stick is
    /// edge-triggered: it acts only when input differs from lastInput, steps by input (±1 or ±2)
    /// and is clamped to the ship range. For example, from ship 3 of 5 a step of +2 clamps to 4. A
    /// d-pad press then also steps by one ship, down to the previous ship and up to the next.
    /// </summary>
    private void ScrollMover()
    {
        if (input != 0)
        {
            if (lastInput != input)
            {
                // The move is skipped when already at the first ship going down or at the last
                // ship going up.
                if ((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum != 0 && input < 0 || (int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum != ssm.GetShipsQuantity() - 1 && input > 0)
                {
                    roundedScroll.GetShipToCenter((ShipEnum)Mathf.Clamp((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum + input, 0, ssm.GetShipsQuantity() - 1));
                }
            }
        }
        if (padController.isPressed(ControllerButtons.DOWN))
        {
            if ((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum != 0)
            {
                roundedScroll.GetShipToCenter((ShipEnum)((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum - 1));
            }
        }
        if (padController.isPressed(ControllerButtons.UP))
        {
            if ((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum != ssm.GetShipsQuantity() - 1)
            {
                roundedScroll.GetShipToCenter((ShipEnum)((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum + 1));
            }
        }
    }

    /// <summary>
    /// Up from slot 2 enters the centred ship's lowest existing odd button (x7, then x5, then x3)
    /// and otherwise goes to slot 1. Slot 3 goes to 1, while x1, x2 and x3 stay put.
    /// </summary>
    private void HandleUp()
    {
        if (Selected.id == 1)
        {
            ScrollMover();
        }
        else
        {
            if (Selected.id == 2)
            {
                if ((int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum > 0)
                {
                    int shipSelected = (int)roundedScroll.GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum * 10;
                    if (GetDefinitiveButton(shipSelected + 17) != null)
                    {
                        Selected = GetButton(shipSelected + 17);
                        return;
                    }
                    else if (GetDefinitiveButton(shipSelected + 15) != null)
                    {
                        Selected = GetButton(shipSelected + 15);
                        return;
                    }
                    else if (GetDefinitiveButton(shipSelected + 13) != null)
                    {
                        Selected = GetButton(shipSelected + 13);
                        return;
                    }
                }
                // Also reached for a later ship when none of x7, x5 or x3 exists.
                Selected = GetButton(1);
            }
            else
            {
                if (Selected.id == 3)
                {
                    Selected = GetButton(1);
                }
                else
                {
                    if (Selected.id % 10 == 1)
                    {
                        return;
                    }
                    else
                    {
                        if (Selected.id % 10 == 2 || Selected.id % 10 == 4 || Selected.id % 10 == 6)
                        {
                            // x4 and x6 step up two only if that button shows the buy sprite, and
                            // x6 then tries four up. So 36 goes to 34 or 32, or stays.
                            if (Selected.id % 10 == 4 || Selected.id % 10 == 6)
                            {
                                if (GetButton(Selected.id - 2).upgradeImage.sprite.name == "store_shipSkil_buyButton")
                                {
                                    Selected = GetButton(Selected.id - 2);
                                    return;
                                }
                            }
                            if (Selected.id % 10 == 6)
                            {
                                if (GetButton(Selected.id - 4).upgradeImage.sprite.name == "store_shipSkil_buyButton")
                                {
                                    Selected = GetButton(Selected.id - 4);
                                }
                            }
                        }
                        else if (Selected.id % 10 == 3 || Selected.id % 10 == 5 || Selected.id % 10 == 7)
                        {
                            // Odd buttons step up unconditionally, x7 to x5 and x5 to x3.
                            if (Selected.id % 10 == 5 || Selected.id % 10 == 7)
                            {
                                Selected = GetButton(Selected.id - 2);
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Down reverses HandleUp in both columns and does nothing on slots 2, 3 and x1.
    /// </summary>
    private void HandleDown()
    {
        if (Selected.id == 1)
        {
            ScrollMover();
        }
        else
        {
            if (Selected.id == 2)
            {
                return;
            }
            else
            {
                if (Selected.id == 3)
                {
                    return;
                }
                else
                {
                    if (Selected.id % 10 == 1)
                    {
                        return;
                    }
                    else
                    {
                        if (Selected.id % 10 == 2 || Selected.id % 10 == 4 || Selected.id % 10 == 6)
                        {
                            // x2 and x4 step down two if that button shows the buy sprite; x2 may
                            // then skip ahead to x6.
                            if (Selected.id % 10 == 2 || Selected.id % 10 == 4)
                            {
                                if (GetButton(Selected.id + 2).upgradeImage.sprite.name != null && GetButton(Selected.id + 2).upgradeImage.sprite.name == "store_shipSkil_buyButton")
                                {
                                    Selected = GetButton(Selected.id + 2);
                                    return;
                                }
                            }
                            if (Selected.id % 10 == 2)
                            {
                                if (GetButton(Selected.id + 4).upgradeImage.sprite.name != null && GetButton(Selected.id + 4).upgradeImage.sprite.name == "store_shipSkil_buyButton")
                                {
                                    Selected = GetButton(Selected.id + 4);
                                }
                            }
                        }
                        else if (Selected.id % 10 == 3 || Selected.id % 10 == 5 || Selected.id % 10 == 7)
                        {
                            if (Selected.id % 10 == 3 || Selected.id % 10 == 5)
                            {
                                // GetButton returns Selected for an empty slot, so equality here
                                // means there is no button below, and the selection drops to slot
                                // 2 as it does from x7.
                                if (GetButton(Selected.id + 2) != Selected)
                                {
                                    Selected = GetButton(Selected.id + 2);
                                }
                                else
                                {
                                    Selected = GetButton(2);
                                }
                            }
                            else if (Selected.id % 10 == 7)
                            {
                                Selected = GetButton(2);
                            }
                        }
                    }
                }
            }
        }
    }

    void Start()
    {
        // Array.Resize keeps the entries already assigned and pads with null, or truncates, to
        // ships*10+9.
        System.Array.Resize(ref buttons, ssm.GetShipsQuantity() * 10 + 9);
        roundedScroll = GameObject.Find("ContentScroll").GetComponent<RoundedScroll>();
        // The pad controller is looked up by object name, replacing any value set in the
        // inspector.
        padController = GameObject.Find("PadController").GetComponent<PadController>();
    }

    /// <summary>
    /// Input is read and applied first and the selection validated afterwards. lastInput is stored
    /// last so the next frame's ScrollMover compares against this frame's direction.
    /// </summary>
    void Update()
    {
        // When the pad was not the last device used the highlight is hidden, but the selection
        // itself is kept.
        if (padController.wasPadControllerLast == false)
        {
            HighlightOff();
        }
        connectedPadCount = padController.PadCount();
        input = GetInput();
        HandleInput();
        // On the first frame, or whenever Selected is null, the selection defaults to slot 1.
        if (Selected == null)
        {
            Selected = GetButton(1);
            HighlightOn();
        }
        // A button with an upgrade image stays selected only while it shows the buy sprite; the
        // button named ButtonInfo is exempt.
        if (Selected.upgradeImage != null)
        {
            if (Selected.upgradeImage.sprite.name != "store_shipSkil_buyButton" && Selected.name != "ButtonInfo")
            {
                HighlightOff();
                Selected = GetButton(1);
                HighlightOn();
            }
        }
        // An inactive x1 button sends the selection back to slot 1; the next check handles any
        // other inactive button the same way.
        if (Selected.id % 10 == 1 && Selected.id != 1 && !Selected.gameObject.activeInHierarchy)
        {
            HighlightOff();
            Selected = GetButton(1);
            HighlightOn();
        }
        if (!Selected.gameObject.activeInHierarchy)
        {
            HighlightOff();
            Selected = GetButton(1);
            HighlightOn();
        }
        lastInput = input;
    }

    /// <summary>
    /// Returns the button in a slot, or the current Selected when the slot is empty. Callers can
    /// assign the result directly, and a move to an empty slot becomes a no-op. The index must lie
    /// within the resized array.
    /// </summary>
    public PadButtonShipStore GetButton(int index)
    {
        if (buttons[index] != null)
        {
            return buttons[index].GetComponent<PadButtonShipStore>();
        }
        return Selected;
    }

    /// <summary>
    /// Same lookup, but it returns null for an empty slot, which lets callers test whether a ship
    /// has that button.
    /// </summary>
    public PadButtonShipStore GetDefinitiveButton(int index)
    {
        if (buttons[index] != null)
        {
            return buttons[index].GetComponent<PadButtonShipStore>();
        }
        return null;
    }
}
