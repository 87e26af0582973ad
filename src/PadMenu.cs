/*
 * Moves a highlight between menu buttons with a gamepad's D-pad or sticks, and presses the
 * highlighted button when a configured pad button is released. Each frame, Update checks that a
 * pad is connected and snaps back to resetPosition when a reset is pending. It also corrects the
 * selection on the world screen and on Bridge buttons, then runs HandleInput unless this is the
 * store menu. HandleInput turns the highlight off, calls HandleUp, HandleDown, HandleLeft or
 * HandleRight to walk the Buttons neighbour table, and turns the highlight on again. HandleAccept
 * fires the selected button's onClick, and delayed calls reopen the canPause and analogEnable
 * gates and bring the selection back to resetPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class PadMenu : MonoBehaviour
{
    /// <summary>
    /// Selects which rules apply: Game allows only the accept press, rate-limited by canPause;
    /// StoreMenu makes Update skip HandleInput entirely; WorldMenu adds the world-item rules in
    /// HandleRight, HandleDown and Update.
    /// </summary>
    public enum MenuType
    {
        MainMenu,
        RestartMenu,
        PauseMenu,
        StoreMenu,
        WorldMenu,
        ContinueAdMenu,
		OptionsMenu,
		UpgradeInfoMenu,
        Game,
    }

    /// <summary>
    /// Found in Awake; supplies the pad count, whether a pad was the last device used, button
    /// presses and stick axes.
    /// </summary>
    public PadController padController;

    public PadMenu.MenuType menu;

    /// <summary>
    /// Button selected at Start and whenever reset is set; Update moves the selection back here.
    /// </summary>
    public PadButton resetPosition;

    /// <summary>
    /// Navigation table indexed by a PadButton's buttonId; each PBArray holds that button's
    /// neighbours as [0] up, [1] right, [2] down, [3] left, and null means no neighbour in that
    /// direction. Every buttonId in use must be a valid index into this array.
    /// </summary>
    public PadButtonArray[] Buttons;

    int buttonId;

    /// <summary>
    /// Currently highlighted button; every move turns off the Highlight children of the old value
    /// before replacing it.
    /// </summary>
    public PadButton Selected;

    /// <summary>
    /// Pad button whose release in HandleInput presses Selected.
    /// </summary>
    public ControllerButtons button;

    /// <summary>
    /// Looked up in Awake; its actualWorldItemInfo.isBought flag decides where the selection may go
    /// on the world screen.
    /// </summary>
    [System.NonSerialized]
    public BuyButtonsVisual ButtonHelper;

    int connectedPadCount;

    bool wasClicked;

    bool clickDelayActive;

    /// <summary>
    /// Gates the D-pad branches in HandleInput; ResetInput sets it back to true.
    /// </summary>
    bool inputEnabled = true;

    /// <summary>
    /// Cleared after an accept and set again by CanPause 0.5 s later, so presses in the Game menu
    /// are at least that far apart.
    /// </summary>
    bool canPause = true;

    /// <summary>
    /// Cleared after any stick step and restored by AnalogEnable 0.3 s later, so a held stick
    /// repeats at that rate instead of every frame.
    /// </summary>
    bool analogEnable = true;

    /// <summary>
    /// True while no pad is connected or Selected is null; HandleInput then ignores all input.
    /// </summary>
    bool noHighlight = true;

    /// <summary>
    /// Starts true, so the first frame with a pad connected selects resetPosition; ResetPosition
    /// sets it again after a press.
    /// </summary>
    bool reset = true;

    /// <summary>
    /// Adjusted by left and right while the MusicToggle or SoundToggle button is selected.
    /// </summary>
    public Slider musicSlider;

    public Slider soundSlider;

    void ResetInput()
    {
        inputEnabled = true;
    }

    /// <summary>
    /// Gives Update a non-null Selected; while Selected is null, Update stays in the no-pad branch.
    /// </summary>
    void Start()
    {
        Selected = resetPosition;
    }

    void ResetPosition()
    {
        reset = true;
    }

    /// <summary>
    /// Uses the first active instance of each type in the scene; Update and the Handle methods
    /// depend on both being found.
    /// </summary>
    void Awake()
    {
        ButtonHelper = FindObjectOfType<BuyButtonsVisual>();

        padController = FindObjectOfType<PadController>();
    }

    void CanPause()
    {
        canPause = true;
    }

    void AnalogEnable()
    {
        analogEnable = true;
    }

    /// <summary>
    /// Acts only while the music toggle is selected, so HandleLeft can call it for every button.
    /// </summary>
    void HandleMusicLeft()
    {
        if (this.Selected.button == PadButton.ButtonType.MusicToggle)
        {
            // Steps down by 0.2002 while the matching right step is 0.2; the Slider clamps the
            // result to its own minimum and maximum.
            this.musicSlider.value -= 0.2002f;
        }
    }

    void HandleSoundLeft()
    {
        if (this.Selected.button == PadButton.ButtonType.SoundToggle)
        {
            this.soundSlider.value -= 0.2002f;
        }
    }

    void HandleMusicRight()
    {
        if (this.Selected.button == PadButton.ButtonType.MusicToggle)
        {
            this.musicSlider.value += 0.2f;
        }
    }

    void HandleSoundRight()
    {
        if (this.Selected.button == PadButton.ButtonType.SoundToggle)
        {
            this.soundSlider.value += 0.2f;
        }
    }

    /// <summary>
    /// The volume handlers run first, so on a toggle with a right neighbour, one press both changes
    /// the volume and moves the selection.
    /// </summary>
    void HandleRight()
    {
        HandleSoundRight();
        HandleMusicRight();

        if (menu != PadMenu.MenuType.Game)
        {
            // WorldScroll is never left sideways; only HandleDown moves away from it.
            if (this.Selected.button != PadButton.ButtonType.WorldScroll)
            {
                if (this.Buttons[this.Selected.buttonId].PBArray[1] != null)
                {
                    if (this.Buttons[this.Selected.buttonId].PBArray[1].gameObject.activeSelf)
                    {
                        // On the world screen, stepping right is allowed only from buttonId 2 when
                        // the item is owned, or from buttonId 3 when it is not; other world
                        // buttons keep their selection.
                        if (menu == PadMenu.MenuType.WorldMenu)
                        {
                            if (this.ButtonHelper.actualWorldItemInfo.isBought && this.Selected.buttonId == 2)
                            {
                                this.Selected = this.Buttons[this.Selected.buttonId].PBArray[1];
                            }
                            else if (!this.ButtonHelper.actualWorldItemInfo.isBought && this.Selected.buttonId == 3)
                            {
                                this.Selected = this.Buttons[this.Selected.buttonId].PBArray[1];
                            }
                        }
                        else
                        {
                            this.Selected = this.Buttons[this.Selected.buttonId].PBArray[1];

                            // With no save conflict, Cloud is passed over: the selection steps
                            // once more, to Cloud's own right neighbour.
                            if (this.Selected.button == PadButton.ButtonType.Cloud && !Singleton<SaveLoadManager>.Instance.IsConflict())
                            {
                                this.Selected = this.Buttons[this.Selected.buttonId].PBArray[1];
                            }
                        }
                    }
                    else if (menu == PadMenu.MenuType.WorldMenu)
                    {
                        // Here the right neighbour is hidden; for an owned item, the selection
                        // goes to the down neighbour instead.
                        if (this.Buttons[this.Selected.buttonId].PBArray[2] != null)
                        {
                            if (!this.ButtonHelper.actualWorldItemInfo.isBought)
                            {
                                if (this.Buttons[this.Selected.buttonId].PBArray[1].gameObject.activeSelf)
                                {
                                    this.Selected = this.Buttons[this.Selected.buttonId].PBArray[1];
                                }
                            }
                            else
                            {
                                this.Selected = this.Buttons[this.Selected.buttonId].PBArray[2];
                            }
                        }
                        else
                        {
                            // With no down neighbour the selection takes the hidden right
                            // neighbour, which Update passes over for a world button.
                            this.Selected = this.Buttons[this.Selected.buttonId].PBArray[1];
                        }
                    }
                }
            }
        }
    }

    void HandleLeft()
    {
        HandleSoundLeft();
        HandleMusicLeft();

        // Moving left needs a left neighbour ([3]); a hidden one leaves the selection in place
        // except in the WorldButton case below.
        if (menu != PadMenu.MenuType.Game && this.Buttons[this.Selected.buttonId].PBArray[3] != null)
        {
            if (this.Buttons[this.Selected.buttonId].PBArray[3].gameObject.activeSelf)
            {
                this.Selected = this.Buttons[this.Selected.buttonId].PBArray[3];

                // As in HandleRight, Cloud is passed over while there is no save conflict.
                if (this.Selected.button == PadButton.ButtonType.Cloud && !Singleton<SaveLoadManager>.Instance.IsConflict())
                {
                    this.Selected = this.Buttons[this.Selected.buttonId].PBArray[3];
                }
            }
            else if (this.Buttons[this.Selected.buttonId].PBArray[2] != null &&
                this.Buttons[this.Selected.buttonId].PBArray[2].gameObject.activeSelf &&
                this.Selected.button == PadButton.ButtonType.WorldButton &&
                this.ButtonHelper.actualWorldItemInfo.isBought)
            {
                // A WorldButton whose left neighbour is hidden drops to its down neighbour when
                // the item is owned, provided that neighbour is active.
                this.Selected = this.Buttons[this.Selected.buttonId].PBArray[2];
            }
        }
    }

    void HandleUp()
    {
        if (menu != PadMenu.MenuType.Game)
        {
            if (this.Selected.button != PadButton.ButtonType.WorldScroll)
            {
                if (this.Buttons[this.Selected.buttonId].PBArray[0] != null)
                {
                    if (this.Buttons[this.Selected.buttonId].PBArray[0].gameObject.activeSelf)
                    {
                        this.Selected = this.Buttons[this.Selected.buttonId].PBArray[0];
                    }
                }
            }

            // This runs after the move, so with no save conflict an upward step that lands on
            // Cloud continues to Cloud's down neighbour.
            if (this.Selected.button == PadButton.ButtonType.Cloud)
            {
                if (!Singleton<SaveLoadManager>.Instance.IsConflict())
                {
                    this.Selected = this.Buttons[this.Selected.buttonId].PBArray[2];
                }
            }
        }
    }

    void HandleDown()
    {
        if (menu != PadMenu.MenuType.Game)
        {
            // WorldScroll always moves to its down neighbour, without the null or active checks
            // used elsewhere, so that neighbour must be set.
            if (this.Selected.button == PadButton.ButtonType.WorldScroll)
            {
                this.Selected = this.Buttons[this.Selected.buttonId].PBArray[2];
            }
            else if (!(menu == PadMenu.MenuType.WorldMenu && this.Selected.button == PadButton.ButtonType.OnceClicked))
            {
                if (!(this.Selected.button == PadButton.ButtonType.WorldButton))
                {
                    if (menu != PadMenu.MenuType.Game)
                    {
                        if (this.Buttons[this.Selected.buttonId].PBArray[2] != null)
                        {
                            if (this.Buttons[this.Selected.buttonId].PBArray[2].gameObject.activeSelf)
                            {
                                this.Selected = this.Buttons[this.Selected.buttonId].PBArray[2];
                            }
                        }
                    }
                }
            }
        }
    }

    void HandleAccept()
    {
        // In the Game menu, a press while canPause is false does nothing; this is the rate limit
        // set below.
        if (menu == PadMenu.MenuType.Game && !canPause)
        {

        }
        else if (menu == PadMenu.MenuType.Game && canPause)
        {
            // OnceClicked buttons fire through their ButtonOnceClicked component, and only while
            // that component is enabled; other buttons fire their Button.onClick.
            if (this.Selected.button == PadButton.ButtonType.OnceClicked)
            {
                if (this.Selected.GetComponent<ButtonOnceClicked>().enabled)
                {
                    this.Selected.GetComponent<ButtonOnceClicked>().onClick.Invoke();
                }
            }
            else if (this.Selected.isActiveAndEnabled)
            {
                Invoke("CanPause", 0.5f);
                this.Selected.GetComponent<Button>().onClick.Invoke();
            }
            else
            {
                canPause = false;
            }

            // Every press handled in the Game menu closes the gate for 0.5 s, whichever branch
            // ran.
            canPause = false;
            Invoke("CanPause", 0.5f);
        }
        else
        {
            // WorldScroll fires no Button of its own; the press goes to the world item currently
            // shown.
            if (this.Selected.button == PadButton.ButtonType.WorldScroll)
            {
                ButtonHelper.actualWorldItemInteraction.Clicked();
                canPause = false;
                Invoke("CanPause", 0.5f);
            }
            else
            {
                // Outside the Game menu canPause is not checked, so presses are not rate-limited
                // here; an inactive or disabled button ignores the press.
                if (this.Selected.isActiveAndEnabled)
                {
                    if (this.Selected.button == PadButton.ButtonType.OnceClicked)
                    {

                        Invoke("CanPause", 0.5f);
                        if (this.Selected.GetComponent<ButtonOnceClicked>().enabled)
                        {
                            this.Selected.GetComponent<ButtonOnceClicked>().onClick.Invoke();
                        }
                    }
                    else
                    {
                        Invoke("CanPause", 0.5f);
                        this.Selected.GetComponent<Button>().onClick.Invoke();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lights only the direct children tagged Highlight, and only when a pad was the last device
    /// used and at least one pad is connected.
    /// </summary>
    public void HighlightOn()
    {
        if (this.padController.wasPadControllerLast && this.padController.PadCount() > 0)
        {
            foreach (Transform t in this.Selected.transform)
            {
                if (t.tag == "Highlight")
                {
                    t.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Unlike HighlightOn, this runs whatever device was used last, so it also clears a highlight
    /// left from earlier pad use.
    /// </summary>
    public void HighlightOff()
    {
        if (this.Selected == null) { return; }

        foreach (Transform t in this.Selected.transform)
        {
            if (t.tag == "Highlight")
            {
                t.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        // When the last input did not come from a pad, the highlight is hidden, but navigation
        // below still runs while a pad is connected.
        if (!padController.wasPadControllerLast)
        {
            HighlightOff();
        }

        connectedPadCount = padController.PadCount();
        if (connectedPadCount > 0 && this.Selected != null)
        {
            // A pending reset moves the highlight back to resetPosition once and clears the flag.
            if (reset)
            {
                HighlightOff();
                this.Selected = resetPosition;
                HighlightOn();
                reset = false;
            }

            // WorldButton 0 is not kept selected when the item is not owned or its sprite is named
            // "BTN_03_bw"; the selection moves to its down neighbour if that is active, otherwise
            // to its right neighbour, and stays when it has neither.
            if (this.Selected.button == PadButton.ButtonType.WorldButton && this.Selected.buttonId == 0)
            {
                if (!ButtonHelper.actualWorldItemInfo.isBought ||
                    this.Selected.GetComponent<Image>().sprite.name == "BTN_03_bw")
                {
                    HighlightOff();
                    if (this.Buttons[this.Selected.buttonId].PBArray[2] != null && this.Buttons[this.Selected.buttonId].PBArray[2].gameObject.activeSelf)
                    {
                        this.Selected = this.Buttons[this.Selected.buttonId].PBArray[2];
                    }
                    else if (this.Buttons[this.Selected.buttonId].PBArray[1] != null)
                    {
                        this.Selected = this.Buttons[this.Selected.buttonId].PBArray[1];
                    }
                    HighlightOn();
                }
            }
            // WorldButton 2 is left when it is hidden or its Image alpha is below 0.99: the
            // selection goes to its left neighbour for an unowned item and to its right neighbour
            // for an owned one.
            if (this.Selected.button == PadButton.ButtonType.WorldButton && this.Selected.buttonId == 2)
            {
                if (!this.Selected.gameObject.activeSelf || this.Selected.gameObject.GetComponent<Image>().color.a < 0.99)
                {
                    HighlightOff();
                    if (!ButtonHelper.actualWorldItemInfo.isBought)
                    {
                        this.Selected = this.Buttons[this.Selected.buttonId].PBArray[3];
                    }
                    else
                    {
                        this.Selected = this.Buttons[this.Selected.buttonId].PBArray[1];
                    }
                    HighlightOn();
                }
            }

            // A Bridge button hands the selection to a PadButton found by GetComponentsInChildren,
            // which also returns the Bridge itself, whose active flag is set and whose buttonId
            // matches; when several match, the last one wins.
            if (this.Selected.button == PadButton.ButtonType.Bridge)
            {
                foreach (PadButton t in this.Selected.GetComponentsInChildren<PadButton>())
                {
                    if (t.active)
                    {
                        if (t.buttonId == this.Selected.buttonId)
                        {
                            this.Selected = t;
                            HighlightOn();
                        }
                    }
                }
            }

            noHighlight = false;

            // The store menu gets no navigation or accept input from this component.
            if (menu != MenuType.StoreMenu)
            {
                HandleInput();
            }
        }
        else
        {
            noHighlight = true;
            HighlightOff();
        }
    }

    void HandleInput()
    {
        // Directional input is ignored in the Game menu; only the accept press below works there.
        if (!noHighlight && menu != PadMenu.MenuType.Game)
        {
            // Each direction tries the D-pad first, then the right stick, then the left stick,
            // with a 0.5 dead zone; the else-if chain allows at most one step per direction per
            // frame.
            if (this.padController.isPressed(ControllerButtons.RIGHT) && inputEnabled)
            {
                HighlightOff();
                HandleRight();
                HighlightOn();
            }
            else if (this.padController.getAnalog(ControllerAnalogs.RIGHTX) > 0.5f && this.analogEnable)
            {
                // A stick step clears analogEnable, which blocks stick steps in all four
                // directions until AnalogEnable runs 0.3 s later; D-pad presses are not gated by
                // it.
                HighlightOff();
                HandleRight();
                this.analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
            else if (this.padController.getAnalog(ControllerAnalogs.LEFTX) > 0.5f && this.analogEnable)
            {
                HighlightOff();
                HandleRight();
                this.analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }

            if (this.padController.isPressed(ControllerButtons.LEFT) && inputEnabled)
            {
                HighlightOff();
                HandleLeft();
                HighlightOn();
            }
            else if (this.padController.getAnalog(ControllerAnalogs.RIGHTX) < -0.5f && this.analogEnable)
            {
                HighlightOff();
                HandleLeft();
                this.analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
            else if (this.padController.getAnalog(ControllerAnalogs.LEFTX) < -0.5f && this.analogEnable)
            {
                HighlightOff();
                HandleLeft();
                this.analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }

            if (this.padController.isPressed(ControllerButtons.UP) && inputEnabled)
            {
                HighlightOff();
                HandleUp();
                HighlightOn();
            }
            else if (this.padController.getAnalog(ControllerAnalogs.RIGHTY) < -0.5f && this.analogEnable)
            {
                HighlightOff();
                HandleUp();
                this.analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
            else if (this.padController.getAnalog(ControllerAnalogs.LEFTY) < -0.5f && this.analogEnable)
            {
                HighlightOff();
                HandleUp();
                this.analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }

            if (this.padController.isPressed(ControllerButtons.DOWN) && inputEnabled)
            {
                HighlightOff();
                HandleDown();
                HighlightOn();
            }
            else if (this.padController.getAnalog(ControllerAnalogs.RIGHTY) > 0.5f && this.analogEnable)
            {
                HighlightOff();
                HandleDown();
                this.analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
            else if (this.padController.getAnalog(ControllerAnalogs.LEFTY) > 0.5f && this.analogEnable)
            {
                HighlightOff();
                HandleDown();
                this.analogEnable = false;
                Invoker.InvokeDelayed(AnalogEnable, 0.3f);
                HighlightOn();
            }
        }

        if (!noHighlight)
        {
            // The press fires on release; the configured button and a JoystickButton0 key-up are
            // alternatives, so one frame triggers at most one accept.
            if (this.padController.isReleased(button))
            {
                HighlightOff();
                HandleAccept();
                // After any button except the volume toggles, the selection returns to
                // resetPosition 0.8 s later; a toggle stays selected so it can be stepped
                // repeatedly.
                if (this.Selected.button != PadButton.ButtonType.MusicToggle && this.Selected.button != PadButton.ButtonType.SoundToggle)
                {
                    Invoke("ResetPosition", 0.8f);
                }
                HighlightOn();
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton0))
            {
                HighlightOff();
                HandleAccept();
                if (this.Selected.button != PadButton.ButtonType.MusicToggle && this.Selected.button != PadButton.ButtonType.SoundToggle)
                {
                    Invoke("ResetPosition", 0.8f);
                }
                HighlightOn();
            }
        }
    }

    void OnGUI()
    {

    }
}
