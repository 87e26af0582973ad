/*
 * Controls an icon button that deactivates itself in Awake when IsApllicationInstal reports the
 * given app as installed. Otherwise, each frame it hides its graphics and disables clicks while
 * any gamepad is connected, and shows them again when none is.
 */
using UnityEngine;
using UnityEngine.UI;


public class FTLIconButton : MonoBehaviour
{
    public PadController padController;
    MaskableGraphic[] maskableGraphics;
    Button button;
    bool FTLInstalled;

    /// <summary>
    /// Start runs after Awake and only if the object stayed active, so these caches exist whenever
    /// Update runs.
    /// </summary>
    private void Start()
    {
        maskableGraphics = GetComponentsInChildren<MaskableGraphic>();
        button = GetComponent<Button>();
    }

    private void Awake()
    {
        FTLInstalled = IsApllicationInstal("com.telrenex.followtheline2");
        if (FTLInstalled)
            gameObject.SetActive(false);
    }

    public void OnFTLButtonPressed()
    {
    }

    bool IsApllicationInstal(string appName)
    {
        return false;
    }

    private void Update()
    {
        if (!FTLInstalled)
        {
            if (padController.PadCount() > 0)
            {
                fade(0);
                button.enabled = false;
            }
            else
            {
                fade(255);
                button.enabled = true;
            }
        }
    }

    /// <summary>
    /// Writes the given value as the alpha of every child graphic cached in Start.
    /// </summary>
    void fade(int alphaValue)
    {
        foreach (MaskableGraphic item in maskableGraphics)
        {
            Color color = item.color;
            color.a = alphaValue;
            item.color = color;
        }
    }
}
