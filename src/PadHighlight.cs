/*
 * Drives gamepad navigation across five menus held in pw.Menus: index 0 is main, 1 restart, 2
 * pause, 3 store and 4 world, and each is paired with its array of button objects. Each frame with
 * a pad connected, Update first moves the visible highlight to the button at IntSelect in every
 * active menu, then handles an accept release, then directional input. A single IntSelect is
 * shared by all menus; the Handle methods change it and the highlight follows on the next pass.
 * Right and up step toward index 0, left and down step away from it. Store moves also scroll the
 * list, and Invoke timers slow repeated input.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PadHighlight : MonoBehaviour
{
    /// <summary>
    /// The activeSelf of each pw.Menus entry picks which branch runs everywhere below. pc reports
    /// pad count, button states and stick axes.
    /// </summary>
    public PadWrapper pw;
    public PadController pc;

    [SerializeField] public GameObject[] StartButton;
    [SerializeField] public GameObject[] MainMenu;
    [SerializeField] public GameObject[] RestartMenu;
    [SerializeField] public GameObject[] PauseMenu;
    [SerializeField] public GameObject[] StoreMenu;
    [SerializeField] public GameObject[] WorldMenu;

    [SerializeField] public GameObject PauseButton;

    /// <summary>
    /// The button whose "Highlight"-tagged children are shown. The highlight loops dereference it,
    /// so it must be set before the first highlight pass.
    /// </summary>
    [NonSerialized] public GameObject Selected;
    /// <summary>
    /// Index into whichever menu array is active. Because it is shared, a value from one menu
    /// carries over when another menu opens.
    /// </summary>
    [NonSerialized] public int IntSelect;

    private GameObject ScrollList;

    /// <summary>
    /// The previous index. HandleUp uses it to tell when a move came from the last store entry.
    /// </summary>
    private int EarlierSelect;

    public ControllerButtons button;

    /// <summary>
    /// True when none of the five menus is active. Each highlight pass sets it, and it gates the
    /// D-pad and the accept-to-pause path.
    /// </summary>
    private bool inGame = false;

    /// <summary>
    /// Makes the first highlight pass start on StartButton[0]. It is cleared after one pass or by
    /// any move.
    /// </summary>
    private bool StartSelected = true;

    public BuyButtonsVisual ButtonHelper;

    /// <summary>
    /// Cleared for 0.6 s after a D-pad step; ResetInput sets it back.
    /// </summary>
    private bool InputEnabled = true;
    /// <summary>
    /// Set to false when an accept opens pause, so that the same accept does not also press a pause
    /// entry. The next accept outside the game restores it.
    /// </summary>
    private bool goBack = true;

    /// <summary>
    /// Cleared for 0.3 s after a stick step, so that one tilt gives one step rather than one per
    /// frame.
    /// </summary>
    private bool analogEnable = true;

    void Awake()
    {
        // FindGameObjectWithTag finds only active objects, so this is null if the store panel is
        // hidden at load. The panel is looked up again while the store menu is open.
        ScrollList = GameObject.FindGameObjectWithTag("ScrollPanel");
        ButtonHelper = FindObjectOfType<BuyButtonsVisual>();
    }

    private void EnableAnalog()
    {
        this.analogEnable = true;
    }

    /// <summary>
    /// For every active menu, hides the highlight on the previous button and shows it on the button
    /// at IntSelect, then recomputes inGame. The main menu goes through SelectMM, which bounds the
    /// index. The restart, pause and world menus bound it the same way, so an index left from a
    /// longer menu returns to 0.
    /// </summary>
    private void PrequesitesAndHighlight()
    {
        if (StartSelected)
            SetStartButton();

        if (pw.Menus[0].activeSelf)
        {
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(false);
            }

            SelectMM();

            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(true);
            }
        }

        if (pw.Menus[2].activeSelf)
        {
            // Highlight Disables 
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(false);
            }

            // Selects new button
            if (IntSelect >= PauseMenu.Length)
                IntSelect = 0;
            Selected = PauseMenu[IntSelect];

            // Highlight 
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(true);
            }
        }

        if (pw.Menus[1].activeSelf)
        {
            // Highlight Disables 
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(false);
            }

            // Selects new button
            if (IntSelect >= RestartMenu.Length)
                IntSelect = 0;
            Selected = RestartMenu[IntSelect];

            // Highlight 
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(true);
            }
        }

        if (pw.Menus[3].activeSelf)
        {
            // Highlight Disables 
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(false);
            }

            // Looked up again here because the panel can be found only once the store menu is
            // active.
            ScrollList = GameObject.FindGameObjectWithTag("ScrollPanel");
            
            // Selects new button
            Selected = StoreMenu[IntSelect];

            // Highlight 
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(true);
            }
        }

        if (pw.Menus[4].activeSelf)
        {
            // Highlight Disables 
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(false);
            }

            // Selects new button
            if (IntSelect >= WorldMenu.Length)
                IntSelect = 0;
            Selected = WorldMenu[IntSelect];

            // Highlight 
            foreach (Transform highlight in Selected.transform)
            {
                if (highlight.tag == "Highlight")
                    highlight.gameObject.SetActive(true);
            }
        }


        // Any open menu means menu navigation. With no menu open, accept opens pause instead.
        if (pw.Menus[0].activeSelf || pw.Menus[2].activeSelf || pw.Menus[1].activeSelf || pw.Menus[3].activeSelf || pw.Menus[4].activeSelf)
            inGame = false;
        else
            inGame = true;
    }

    /// <summary>
    /// In game, accept opens pause. Otherwise it presses the selected button of the first active
    /// menu through its onClick, so a menu that the click opens takes no press, then schedules the
    /// index reset. For music and sound toggles it also flips the stored volume and swaps the
    /// toggle's on and off objects.
    /// </summary>
    private void HandleAccept()
    {
        // The else branch clears inGame and re-arms goBack, so a later accept in the game can open
        // pause again.
        if (inGame && goBack)
        {
            PauseButton.GetComponent<Button>().onClick.Invoke();
            goBack = false;
        }
        else
        {
            ResetInGameStatus();
            CanGoBack();
        }

        if (pw.Menus[0].activeSelf)
        {
            MainMenu[IntSelect].GetComponent<Button>().onClick.Invoke();
        }

        else if (pw.Menus[1].activeSelf)
        {
            RestartMenu[IntSelect].GetComponent<Button>().onClick.Invoke();
        }

        // goBack is false right after this call pressed the pause button, so the press that opened
        // pause skips the pause entries.
        else if (pw.Menus[2].activeSelf && goBack)
        {
            PauseMenu[IntSelect].GetComponent<Button>().onClick.Invoke();
        }

        else if (pw.Menus[3].activeSelf)
        {
            // Invokes OnClick method 
            StoreMenu[IntSelect].GetComponent<Button>().onClick.Invoke();
        }

        else if (pw.Menus[4].activeSelf)
        {
            // Invokes OnClick method 
            WorldMenu[IntSelect].GetComponent<Button>().onClick.Invoke();
        }

        // Half a second later the index returns to 0, or to the last entry in the store. This is
        // skipped when the pressed button is a toggle or a store item, or when the world menu is
        // open. In the world menu, only WorldMenu[3] schedules the reset.
        if (Selected.tag != "MusicToggle" && Selected.tag != "SoundToggle" && Selected.tag != "StoreItem" && !(pw.Menus[4].activeSelf))
            this.Invoke("ResetStatus", 0.5f);

        else if (Selected == WorldMenu[3] )
            this.Invoke("ResetStatus", 0.5f);

        

        // This runs after the button's onClick above. A MusicVolume of 1 becomes 0 and shows the
        // off objects. Any other value, including a missing key read as 0, becomes 1, shows the on
        // objects and logs an analytics event with the new value. MainMenu[2] and PauseMenu[2] are
        // the music toggles.
        if (Selected.tag == "MusicToggle")
        {
            if ( PlayerPrefs.GetInt("MusicVolume") == 1)
            {
                if (pw.Menus[0].activeSelf)
                {
                    MainMenu[2].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(MainMenu[2].GetComponent<GUIButtonPressedOptions>().turnOffState, true);
                    MainMenu[2].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(MainMenu[2].GetComponent<GUIButtonPressedOptions>().normalState, false);
                }

                else if (pw.Menus[2].activeSelf)
                {
                    PauseMenu[2].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(PauseMenu[2].GetComponent<GUIButtonPressedOptions>().turnOffState, true);
                    PauseMenu[2].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(PauseMenu[2].GetComponent<GUIButtonPressedOptions>().normalState, false);
                }
                PlayerPrefs.SetInt("MusicVolume", 0);
            }
            else
            {
                if (pw.Menus[0].activeSelf)
                {
                    MainMenu[2].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(MainMenu[2].GetComponent<GUIButtonPressedOptions>().normalState, true);
                    MainMenu[2].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(MainMenu[2].GetComponent<GUIButtonPressedOptions>().turnOffState, false);
                }

                else if (pw.Menus[2].activeSelf)
                {
                    PauseMenu[2].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(PauseMenu[2].GetComponent<GUIButtonPressedOptions>().normalState, true);
                    PauseMenu[2].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(PauseMenu[2].GetComponent<GUIButtonPressedOptions>().turnOffState, false);
                }
                PlayerPrefs.SetInt("MusicVolume", 1);
                Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("MusicVolume", "MusicVolume", string.Empty, PlayerPrefs.GetInt("MusicVolume"));
            }
        }
        // Works like music, but uses SoundVolume and the toggles at index 3.
        if (Selected.tag == "SoundToggle")
        {
            if (PlayerPrefs.GetInt("SoundVolume") == 1)
            {
                if (pw.Menus[0].activeSelf)
                {
                    MainMenu[3].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(MainMenu[3].GetComponent<GUIButtonPressedOptions>().turnOffState, true);
                    MainMenu[3].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(MainMenu[3].GetComponent<GUIButtonPressedOptions>().normalState, false);
                }

                else if (pw.Menus[2].activeSelf)
                {
                    PauseMenu[3].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(PauseMenu[3].GetComponent<GUIButtonPressedOptions>().turnOffState, true);
                    PauseMenu[3].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(PauseMenu[3].GetComponent<GUIButtonPressedOptions>().normalState, false);
                }
                PlayerPrefs.SetInt("SoundVolume", 0);
            }
            else
            {
                if (pw.Menus[0].activeSelf)
                {
                    MainMenu[3].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(MainMenu[3].GetComponent<GUIButtonPressedOptions>().normalState, true);
                    MainMenu[3].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(MainMenu[3].GetComponent<GUIButtonPressedOptions>().turnOffState, false);
                }

                else if (pw.Menus[2].activeSelf)
                {
                    PauseMenu[3].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(PauseMenu[3].GetComponent<GUIButtonPressedOptions>().normalState, true);
                    PauseMenu[3].GetComponent<GUIButtonPressedOptions>().SetActiveObjectList(PauseMenu[3].GetComponent<GUIButtonPressedOptions>().turnOffState, false);
                }
                PlayerPrefs.SetInt("SoundVolume", 1);
                Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("SoundVolume", "SoundVolume", string.Empty, PlayerPrefs.GetInt("SoundVolume"));
            }
        }
    }

    /// <summary>
    /// Steps toward index 0 without wrapping, and at 0 nothing changes. The world menu instead
    /// jumps between fixed slots. For example, with WorldMenu[2] shown and WorldMenu[1] selected,
    /// IntSelect becomes 2. From WorldMenu[2] it moves to 0 only once the current world item is
    /// bought.
    /// </summary>
    private void HandleRight()
    {
        StartSelected = false;

        if (IntSelect == 0)
            return;

        EarlierSelect = IntSelect;

        if (pw.Menus[4].activeSelf)
        {
            if (Selected != WorldMenu[0])
            {
                if (Selected.tag != "StoreItem")
                {
                    if (WorldMenu[2].activeSelf)
                        IntSelect = 2;

                    else if (Selected == WorldMenu[3] || Selected == WorldMenu[2])
                    {
                        if (ButtonHelper.actualWorldItemInfo.isBought)
                        {
                            IntSelect = 0;
                        }
                        else return;
                    }

                    else
                        IntSelect = 1;

                    if (Selected == WorldMenu[2] && ButtonHelper.actualWorldItemInfo.isBought)
                    {
                        IntSelect = 0;
                    }
                    else return;
                }
            }
        }

        else
        {
            this.IntSelect--;

            // Locks D-pad steps until ResetInput runs 0.6 s later.
            this.InputEnabled = false;
            this.Invoke("ResetInput", 0.6f);

            // Scrolls to match the new store index. An index above 2 that is not the last entry
            // goes to the bottom (0), an index below 2 goes to the top (1), and exactly 2 leaves
            // the scroll alone. Calling ForceUpdateCanvases on both sides keeps the layout current
            // for the ScrollRect.
            if (pw.Menus[3].activeSelf)
            {
                if (IntSelect > 2 && IntSelect != this.StoreMenu.Length - 1)
                {
                    Canvas.ForceUpdateCanvases();
                    this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
                    Canvas.ForceUpdateCanvases();
                }

                else if (IntSelect < 2)
                {
                    Canvas.ForceUpdateCanvases();
                    this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
                    Canvas.ForceUpdateCanvases();
                }
            }
        }
    }

    /// <summary>
    /// Steps away from index 0, and wraps from StoreMenu.Length - 1 back to 0; that bound is the
    /// store's length in every menu. In the world menu the index is first forced to 2 when
    /// WorldMenu[2] is shown, or to 4 otherwise.
    /// </summary>
    private void HandleDown()
    {
        if (pw.Menus[4].activeSelf)
        {
            if (WorldMenu[2].activeSelf)
                IntSelect = 2;
            else
                IntSelect = 4;
        }

        StartSelected = false;

        if (IntSelect == this.StoreMenu.Length - 1)
        {
            EarlierSelect = IntSelect;
            IntSelect = 0;
        }
        else
        {
            if (EarlierSelect != 0)
                EarlierSelect = IntSelect;

            if (pw.Menus[4].activeSelf)
            {
                // In the world menu, a selected store item moves to slot 2 instead of stepping.
                if (Selected.tag == "StoreItem")
                    IntSelect = 2;
            }

            else
            {
                IntSelect++;

                this.InputEnabled = false;
                this.Invoke("ResetInput", 0.6f);

                // Store scroll example with 8 entries: a new index below 5 centres the list (0.5),
                // 7, the last entry, goes to the top (1), and 5 or 6 go to the bottom (0).
                if (pw.Menus[3].activeSelf)
                {
                    if (IntSelect < this.StoreMenu.Length - 3 && IntSelect != this.StoreMenu.Length - 1)
                    {
                        Canvas.ForceUpdateCanvases();
                        this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.5f;
                        Canvas.ForceUpdateCanvases();
                    }
                    if (IntSelect == this.StoreMenu.Length - 1)
                    {
                        Canvas.ForceUpdateCanvases();
                        this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
                        Canvas.ForceUpdateCanvases();
                        Debug.Log("test");
                    }
                    else if (IntSelect >= this.StoreMenu.Length - 3)
                    {
                        Canvas.ForceUpdateCanvases();
                        this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0f;
                        Canvas.ForceUpdateCanvases();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Steps toward index 0. At 0 outside the world menu it wraps to StoreMenu.Length - 1, and in
    /// the world menu it always selects index 1.
    /// </summary>
    private void HandleUp()
    {
        StartSelected = false;

        if (!(pw.Menus[4].activeSelf) && IntSelect == 0)
        {
            IntSelect = this.StoreMenu.Length - 1;
        }

        else if (pw.Menus[4].activeSelf)
        {
            IntSelect = 1;
        }

        else
        {
            EarlierSelect = IntSelect;
            IntSelect--;

            this.InputEnabled = false;
            this.Invoke("ResetInput", 0.6f);

            // Store scroll: a new index above 2 centres the list (0.5), or goes to the bottom (0)
            // when the move came from the last entry. Index 0 or 1 goes to the top, and 2 leaves
            // the scroll alone.
            if (pw.Menus[3].activeSelf)
            {
                if (IntSelect > 2)
                {
                    Canvas.ForceUpdateCanvases();
                    this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.5f;
                    if (EarlierSelect == this.StoreMenu.Length - 1)
                    {
                        this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0f;
                    }
                    Canvas.ForceUpdateCanvases();
                }

                else if (IntSelect <= 1)
                {
                    Canvas.ForceUpdateCanvases();
                    this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                    Canvas.ForceUpdateCanvases();
                }
            }
        }
    }

    /// <summary>
    /// Steps away from index 0 in each active menu and stops at that menu's last entry without
    /// wrapping. Each menu is checked with its own if, so every active menu applies its own step.
    /// </summary>
    private void HandleLeft()
    {
        StartSelected = false;

        if (pw.Menus[0].activeSelf)
        {
            if (IntSelect != MainMenu.Length - 1)
            {
                EarlierSelect = IntSelect;
                IntSelect += 1;

                this.InputEnabled = false;
                this.Invoke("ResetInput", 0.6f);
            }
        }

        if (pw.Menus[2].activeSelf)
        {
            if (IntSelect != PauseMenu.Length - 1)
            {
                EarlierSelect = IntSelect;
                IntSelect += 1;

                this.InputEnabled = false;
                this.Invoke("ResetInput", 0.6f);
            }
        }

        if (pw.Menus[1].activeSelf)
        {
            if (IntSelect != RestartMenu.Length - 1)
            {
                EarlierSelect = IntSelect;
                IntSelect += 1;

                this.InputEnabled = false;
                this.Invoke("ResetInput", 0.6f);
            }
        }

        if (pw.Menus[3].activeSelf)
        {
            // In the store the scroll is set from the index before the step: above 2 goes to the
            // bottom (0), below 2 goes to the top (1), and 2 leaves it alone.
            if (IntSelect != this.StoreMenu.Length - 1)
            {
                if (IntSelect > 2 && IntSelect != this.StoreMenu.Length - 1)
                {
                    Canvas.ForceUpdateCanvases();
                    this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
                    Canvas.ForceUpdateCanvases();
                }
                else if (IntSelect < 2)
                {
                    Canvas.ForceUpdateCanvases();
                    this.ScrollList.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
                    Canvas.ForceUpdateCanvases();
                }

                EarlierSelect = IntSelect;
                IntSelect += 1;

                this.InputEnabled = false;
                this.Invoke("ResetInput", 0.6f);
            }
        }


        // World menu: from WorldMenu[0] with WorldMenu[2] hidden, the index becomes 3. With
        // WorldMenu[2] shown it becomes 2, and from WorldMenu[2] itself it becomes 3. Store items
        // and WorldMenu[3] leave the index unchanged.
        if (pw.Menus[4].activeSelf)
        {
            if (Selected.tag != "StoreItem")
            {
                if (Selected != WorldMenu[3])
                {
                    if (WorldMenu[2].activeSelf)
                        IntSelect = 2;

                    else if (Selected == WorldMenu[0])
                        IntSelect = 3;

                    if (Selected == WorldMenu[2])
                        IntSelect = 3;

                    else return;
                }
                else return;
            }
        }
    }

    /// <summary>
    /// Horizontal input is read in every menu and in game, while vertical input is read only while
    /// the store or world menu is open. The D-pad needs InputEnabled and no game in progress, but a
    /// stick past 0.5 needs only analogEnable, so sticks also step while in game. A positive stick
    /// Y counts as down.
    /// </summary>
    private void HandleInput()
    {
        //enable analog is needed to have analog taps enabled.
        //this variable changes value when analog changes to somewhere outside middle quarter or when timer stops

        if ((pc.isPressed(ControllerButtons.RIGHT) && this.InputEnabled && !inGame))
        {
            this.HandleRight();
        }

        else if ((pc.getAnalog(ControllerAnalogs.RIGHTX) > 0.5f) && this.analogEnable)
        {
            // After a stick step, EnableAnalog re-arms the sticks 0.3 s later.
            this.HandleRight();
            this.analogEnable = false;
            this.Invoke("EnableAnalog", 0.3f);
        }
        else if (pc.getAnalog(ControllerAnalogs.LEFTX) > 0.5f && this.analogEnable)
        {
            this.HandleRight();
            this.analogEnable = false;
            this.Invoke("EnableAnalog", 0.3f);
        }

        else
            this.ResetInput();

        if ((pc.isPressed(ControllerButtons.LEFT) && this.InputEnabled && !inGame))
        {
            this.HandleLeft();
        }

        else if (pc.getAnalog(ControllerAnalogs.RIGHTX) < -0.5f && this.analogEnable)
        {
            this.HandleLeft();
            this.analogEnable = false;
            this.Invoke("EnableAnalog", 0.3f);
        }
        else if (pc.getAnalog(ControllerAnalogs.LEFTX) < -0.5f && this.analogEnable)
        {
            this.HandleLeft();
            this.analogEnable = false;
            this.Invoke("EnableAnalog", 0.3f);
        }


        if (pw.Menus[3].activeSelf)
        {
            if ((pc.isPressed(ControllerButtons.DOWN) && this.InputEnabled && !inGame))
            {
                this.HandleDown();
            }

            else if (pc.getAnalog(ControllerAnalogs.LEFTY) > 0.5f && this.analogEnable)
            {
                this.HandleDown();
                this.analogEnable = false;
                this.Invoke("EnableAnalog", 0.3f);
            }
            else if (pc.getAnalog(ControllerAnalogs.RIGHTY) > 0.5f && this.analogEnable)
            {
                this.HandleDown();
                this.analogEnable = false;
                this.Invoke("EnableAnalog", 0.3f);
            }

            if ((pc.isPressed(ControllerButtons.UP) && this.InputEnabled && !inGame))
            {
                this.HandleUp();
            }

            else if (pc.getAnalog(ControllerAnalogs.LEFTY) < -0.5f && this.analogEnable)
            {
                this.HandleUp();
                this.analogEnable = false;
                this.Invoke("EnableAnalog", 0.3f);
            }
            else if (pc.getAnalog(ControllerAnalogs.RIGHTY) < -0.5f && this.analogEnable)
            {
                this.HandleUp();
                this.analogEnable = false;
                this.Invoke("EnableAnalog", 0.3f);
            }
        }

        if (pw.Menus[4].activeSelf)
        {
            if ((pc.isPressed(ControllerButtons.DOWN) && this.InputEnabled && !inGame))
            {
                this.HandleDown();
            }

            else if (pc.getAnalog(ControllerAnalogs.LEFTY) > 0.5f && this.analogEnable)
            {
                this.HandleDown();
                this.analogEnable = false;
                this.Invoke("EnableAnalog", 0.3f);
            }
            else if (pc.getAnalog(ControllerAnalogs.RIGHTY) > 0.5f && this.analogEnable)
            {
                this.HandleDown();
                this.analogEnable = false;
                this.Invoke("EnableAnalog", 0.3f);
            }

            if ((pc.isPressed(ControllerButtons.UP) && this.InputEnabled && !inGame))
            {
                this.HandleUp();
            }

            else if (pc.getAnalog(ControllerAnalogs.LEFTY) < -0.5f && this.analogEnable)
            {
                this.HandleUp();
                this.analogEnable = false;
                this.Invoke("EnableAnalog", 0.3f);
            }
            else if (pc.getAnalog(ControllerAnalogs.RIGHTY) < -0.5f && this.analogEnable)
            {
                this.HandleUp();
                this.analogEnable = false;
                this.Invoke("EnableAnalog", 0.3f);
            }
        }
    }

    /// <summary>
    /// Runs 0.5 s after an accept: the store returns to its last entry and every other menu returns
    /// to index 0.
    /// </summary>
    private void ResetStatus()
    {
        if (pw.Menus[3].activeSelf)
            IntSelect = StoreMenu.Length - 1;
        else IntSelect = 0;
    }

    /// <summary>
    /// Bounds the shared index for the main menu only. For example, index 7 left over from an
    /// 8-entry store becomes 0 when the main menu has fewer than 8 buttons.
    /// </summary>
    private void SelectMM()
    {
        if (IntSelect >= MainMenu.Length)
            IntSelect = 0;

        Selected = MainMenu[IntSelect];
    }
    
    private void CanGoBack()
    {
        goBack = true;
    }
    private void ResetInput()
    {
        InputEnabled = true;
    }

    private void ResetInGameStatus()
    {
        inGame = false;
    }

    /// <summary>
    /// Runs once: StartSelected is cleared even when the main menu is not open, and in that case
    /// Selected keeps its previous value.
    /// </summary>
    private void SetStartButton()
    {
        if (pw.Menus[0].activeSelf)
            Selected = StartButton[0];
        StartSelected = false;
    }

    /// <summary>
    /// Nothing runs without a connected pad. The highlight pass runs first so that inGame is
    /// current when accept and movement read it, and moves made here show on the next frame's pass.
    /// Accept comes from the configured button's release or from JoystickButton0 key-up, and the
    /// else means one frame gives at most one accept.
    /// </summary>
    void Update()
    {

        int count = pc.PadCount();

        bool knownPad = false;
        for (int i = 0; i < count; i++)
        {
            knownPad |= pc.KnownPad(i);
        }
        if (count > 0)
        {
            this.PrequesitesAndHighlight();

            if (pc.isReleased(button))
            {
                this.HandleAccept();
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton0))
            {
                this.HandleAccept();
            }

            this.HandleInput();
        }
    }

    void OnGUI()
    {
    }
}
