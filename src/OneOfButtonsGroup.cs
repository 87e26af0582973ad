/*
 * Keeps one option button of a group in step with a single PlayerPrefs integer keyed by the button
 * type name, so that several groups sharing that key behave like radio buttons. Each group shows
 * its normalState objects when the stored value equals its valueWhenActive, and its turnOffState
 * objects otherwise. OnClick writes this group's value to the shared key. Every other group with
 * the same type then sees a mismatch in its Update and switches to its off look. OnEnable picks
 * the look when the group appears, and on the first app run it may seed the key from defaultState.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class OneOfButtonsGroup : MonoBehaviour
{
    [SerializeField]
    private buttonType type;
    [SerializeField]
    private int valueWhenActive = 0;
    [SerializeField]
    private buttonState defaultState = buttonState.on;

    public List<GameObject> normalState;
    public List<GameObject> turnOffState;

    private int NOT_IN_PREFS = 0;
    /// <summary>
    /// Counts OnEnable calls on this instance, so the first-run defaults below apply only to its
    /// first enable.
    /// </summary>
    private int buttonEnablesTime = 0;

    /// <summary>
    /// Reads and writes PlayerPrefs on every access, so all instances with the same type share one
    /// stored value under the key "steering".
    /// </summary>
    private int state
    {
        get
        {
            return PlayerPrefs.GetInt(this.type.ToString(), NOT_IN_PREFS);
        }
        set
        {
            PlayerPrefs.SetInt(this.type.ToString(), value);
        }
    }

    public void OnEnable()
    {
        this.buttonEnablesTime++;
        // First-run setup runs only when TotalRunAppTimes is exactly 1 and this is the instance's
        // first enable. A default of on also claims the shared key.
        if (PlayerPrefs.GetInt("TotalRunAppTimes") == 1 && this.buttonEnablesTime == 1 )
        {
            if (this.defaultState == buttonState.on)
            {
                this.SetActiveObjectList(normalState, true);
                this.SetActiveObjectList(turnOffState, false);
                this.state = this.valueWhenActive;
            }
            else
            {
                this.SetActiveObjectList(normalState, false);
                this.SetActiveObjectList(turnOffState, true);
            }
        }

        if (this.state == this.valueWhenActive)
        {
            this.SetActiveObjectList(normalState, true);
            this.SetActiveObjectList(turnOffState, false);
        }
        else
        {
            if (this.state == NOT_IN_PREFS && this.defaultState == buttonState.on)
            {
                this.SetActiveObjectList(normalState, true);
                this.SetActiveObjectList(turnOffState, false);
                this.state = this.valueWhenActive;
                return;
            }
            
            this.SetActiveObjectList(normalState, false);
            this.SetActiveObjectList(turnOffState, true);
        }
    }

    void Update()
    {
        // This only switches to the off look. Turning back on happens in OnClick or OnEnable.
        if (this.state != this.valueWhenActive)
        {
            this.SetActiveObjectList(normalState, false);
            this.SetActiveObjectList(turnOffState, true);
        }
    }
 
    public void OnClick()
    {
        // Clicking a group that is already active does nothing, so repeated clicks never rewrite
        // the key.
        if (this.state == this.valueWhenActive)
        {
            return;
        }

        this.SetActiveObjectList(normalState, true);
        this.SetActiveObjectList(turnOffState, false);
        this.state = this.valueWhenActive;
    }

    public void SetActiveObjectList(List<GameObject> list, bool value)
    {
        foreach (var gameObj in list)
        {
            gameObj.SetActive(value);
        }      
    }

    private enum buttonState
    {
        on,
        off
    }

    private enum buttonType
    {
        steering
    }
}
