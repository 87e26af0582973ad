/*
 * Shows at most one of three bonus buttons each time this object is enabled again, and hides all
 * three when it is disabled. The first enable is skipped, so the buttons keep their scene state
 * then. Later enables hide all three first and then pick one.
 */
using UnityEngine;

public class SpecialButtonActivator : MonoBehaviour
{
    private bool isInitialized;

    [SerializeField]
    private IsReadyAble facebookButton;
    [SerializeField]
    private IsReadyAble freeGiftButton;
    [SerializeField]
    private IsReadyAble giftForWachingAdButton;

    private PadController padController;

    private void Awake()
    {
        this.padController = FindObjectOfType<PadController>();
    }


    private void OnEnable()
    {
        if (this.isInitialized)
        {
            this.setButtonsState(false);
            this.chooseButton();
        }
        this.isInitialized = true;
    }

    private void OnDisable()
    {
        this.setButtonsState(false);
    }

    private void setButtonsState(bool state)
    {
        this.facebookButton.gameObject.SetActive(state);
        this.freeGiftButton.gameObject.SetActive(state);
        this.giftForWachingAdButton.gameObject.SetActive(state);
    }

    /// <summary>
    /// Priority order: facebookButton only while PadCount is below one, then the free gift button
    /// when ready, then the ad gift button when ready, and last the free gift button when
    /// CouldBeShow allows it; otherwise none is shown.
    /// </summary>
    private void chooseButton()
    {
        if (this.facebookButton.IsReady() && this.padController.PadCount() < 1)
        {
            this.facebookButton.gameObject.SetActive(true);
            return;
        }

        if (this.freeGiftButton.IsReady())
        {
            this.freeGiftButton.gameObject.SetActive(true);
            return;
        }

        if (this.giftForWachingAdButton.IsReady())
        {
            this.giftForWachingAdButton.gameObject.SetActive(true);
            return;
        }

        if (this.freeGiftButton.CouldBeShow())
        {
            this.freeGiftButton.gameObject.SetActive(true);
        }
    }
}
