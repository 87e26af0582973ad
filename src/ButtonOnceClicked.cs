/*
 * Lets a button fire its click once per enable while giving feedback on every press. OnPointerDown
 * plays the pressed sound and a vibration. OnPointerClick passes only the first click to the base
 * Button and plays the release sound. OnEnable rearms it, and soundsEnabled switches all feedback
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonOnceClicked : Button // must be placed on a button
{
   
    private bool clicked = false;
    private SoundManager soundManager;

    [SerializeField]
    public bool soundsEnabled = true;

    void Awake()
    {
        // Looked up once, so the press feedback needs a SoundManager to exist when the button
        // wakes.
        soundManager = FindObjectOfType<SoundManager>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        clicked = false;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (soundsEnabled)
        {
            soundManager.PlayOnPressed(SoundManager.SoundEffects.BUTTON_PRESSED);
            VibrationManager.PlayButtonClick();
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Later clicks are dropped, so onClick listeners run at most once until the object is
        // enabled again.
        if (!clicked)
        {
            clicked = true;
            base.OnPointerClick(eventData);
            if (soundsEnabled)
            {
                soundManager.PlayOnPressed(SoundManager.SoundEffects.BUTTON_RELEASED);
            }
        }
    }
}
