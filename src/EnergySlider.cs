/*
 * Mirrors the player's energy on a UI Slider each frame. While energy is below the empty
 * threshold, a countdown timer blinks the slider's Fill image and a low-energy warning object. The
 * last step of Update hides the warning whenever the player is crashed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class EnergySlider : MonoBehaviour
{
    public PlayerEnergy playerEnergy;
    Slider slider;
    /// <summary>
    /// Blink timer in seconds that counts down from blinkSpeedChange. The Fill is shown while it is
    /// zero or above and hidden while it is below zero.
    /// </summary>
    private float change;
    public float blinkSpeedChange;
    public float empty;
    public GameObject lowEnergy;
    public PlayerControl playerControler;

    void Start()
    {
        slider = GetComponent<Slider>();
        change = blinkSpeedChange;
        lowEnergy.SetActive(false);
    }

    void FixedUpdate()
    {
    }

    void Update()
    {
        float amount = playerEnergy.GetEnergyAmount();
        slider.value = amount;
        // With blinkSpeedChange 0.5 the timer runs from 0.5 down to about -0.5 and is then reset,
        // so the Fill is visible for about half a second and hidden for the next half.
        if (amount < empty)
        {
            if (change < 0)
            {
                BelowValue_ChangeColorAlphaSlider(true);
                // In the hidden phase the warning is cleared only when energyFactor is at least 1;
                // otherwise it keeps the state set in the visible phase.
                if(playerControler.energyFactor >= 1 && playerControler.IfIsCrashed() == false)
                {
                    lowEnergy.SetActive(false);
                }
            }
            else
            {
                BelowValue_ChangeColorAlphaSlider(false);
                if (playerControler.IfIsCrashed() == false)
                {
                    lowEnergy.SetActive(true);
                }
            }

            // The reset is tested before the decrement, so the timer can dip one frame's delta
            // below -blinkSpeedChange before it restarts.
            if (change < -blinkSpeedChange)
            {
                change = blinkSpeedChange;
            }

            change -= Time.deltaTime;
        }
        else
        {
            BelowValue_ChangeColorAlphaSlider(false);
            lowEnergy.SetActive(false);
            // Rearming the timer makes the next drop below the threshold begin with a visible
            // phase.
            change = blinkSpeedChange;
        }

        if(playerControler.IfIsCrashed() == true)
        {
            lowEnergy.SetActive(false);
        }

    }

    void BelowValue_ChangeColorAlphaSlider(bool isBelow)
    {
        // The Fill image is looked up by name on every call; if none is found the call does
        // nothing.
        Image image = slider.GetComponentsInChildren<Image>().FirstOrDefault(t => t.name == "Fill");
        if (image != null)
        {
            if (isBelow)
            {
                Color color = image.color;
                color.a = 0;
                image.color = color;
            }
            else
            {
                Color color = image.color;
                color.a = 1;
                image.color = color;
            }
        }
    }

    /// <summary>
    /// Unity calls Reset in the editor; it restores full Fill opacity by searching this object's
    /// own children, since slider is only assigned in Start.
    /// </summary>
    void Reset()
    {
        Image image = GetComponentsInChildren<Image>().FirstOrDefault(t => t.name == "Fill");
        Color color = image.color;
        color.a = 1;
        image.color = color;
    }
}
