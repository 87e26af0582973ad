/*
 * Plays the countdown that ends a pause. Unpause starts it, and Update then, on unscaled time,
 * hides the listed objects, makes the background transparent and shows each number in turn,
 * shrinking it from its default scale to zero. After the third number, a flag stops the animation,
 * and Reset, scheduled 0.2 s later, restores the objects, the HUD menu, the pause button and a
 * background alpha of 0.82. Pause only disables the HUD menu and the pause button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnpauseCounting : MonoBehaviour
{
    #region Public Vairables

    // this script is the script that acutally handles the counter to start again after
    // player has pressed resume

    // assign these in the inspector
    public GameObject[] numbers; // the order of these should be 3, 2, then 1.
    public GameObject[] objectsToDesactivate;
    public PadMenu hudPadMenu;
    public GameObject pauseButton;
    public GameObject background;

    public bool unpause = true;

    #endregion

    #region Private Variables

    private float scaleCounter;
    private float defaultScaleX;
    private float defaultScaleY;
    /// <summary>
    /// Index of the number being shown; numbers needs at least three entries because this index
    /// reaches 2.
    /// </summary>
    private int i;
    private bool counterStarted;
    #endregion

    #region Unity-Gameloop

    void Start()
    {
        // initialize -> let's deactivate those lil number pics
        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i].SetActive(false);
            // Every pass overwrites these, so all numbers use the scale of the last one.
            this.defaultScaleX = numbers[i].transform.localScale.x;
            this.defaultScaleY = numbers[i].transform.localScale.y;
        }
    }

    void Update()
    {
        if (this.counterStarted)
        {
            foreach( var obj in this.objectsToDesactivate )
            {
                obj.SetActive(false);
            }

            // A ping plays as each number starts, and which sound plays depends on Time.timeScale
            // at that moment.
            if (this.scaleCounter == 0 && Time.timeScale <= 0)
            {
                SoundManager.ResetPickupAudioPitch();
                SoundManager.PlaySfx(SoundManager.SoundEffects.COUNT_PING);
            }

            if (this.scaleCounter == 0 && Time.timeScale == 1)
            {
                SoundManager.ResetPickupAudioPitch();
                SoundManager.PlaySfx(SoundManager.SoundEffects.COUNT_PING_LAST);
            }

            // Unscaled time keeps the animation running while timeScale is zero; at 1.8 per
            // second, each number takes about 0.55 s.
            this.scaleCounter += Time.unscaledDeltaTime * 1.8f;

            if (unpause)
            {
                this.background.GetComponent<Image>().color = new Color(this.background.GetComponent<Image>().color.r,
                    this.background.GetComponent<Image>().color.g, this.background.GetComponent<Image>().color.b, 0);
                numbers[i].SetActive(true);

                numbers[i].transform.localScale = new Vector2(Mathf.Lerp(this.defaultScaleX, 0, this.scaleCounter),
                    Mathf.Lerp(this.defaultScaleY, 0, this.scaleCounter));

                if (scaleCounter >= .99f)
                {
                    scaleCounter = 0;

                    // Clearing unpause halts the number updates during the 0.2 s before Reset,
                    // while the objects are still hidden each frame.
                    if (i == 2)
                    {
                        unpause = false;
                        Invoker.InvokeDelayed(this.Reset, .2f);
                        i = 0;

                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
    }
    #endregion

    #region Methods
    public void Unpause()
    {
        this.counterStarted = true;
    }

    public void Pause()
    {
        this.hudPadMenu.enabled = false;
        this.pauseButton.SetActive(false);
    }

    /// <summary>
    /// Called through Invoker; it also zeroes i and scaleCounter, so the next Unpause starts from
    /// the first number.
    /// </summary>
    private void Reset()
    {
        this.unpause = true;
        this.counterStarted = false;
        this.scaleCounter = 0;
        this.i = 0;

        foreach (var obj in this.objectsToDesactivate)
        {
            obj.SetActive(true);
        }

        this.hudPadMenu.enabled = true;
        this.pauseButton.SetActive(true);
        this.background.GetComponent<Image>().color = new Color(this.background.GetComponent<Image>().color.r,
                    this.background.GetComponent<Image>().color.g, this.background.GetComponent<Image>().color.b, 0.82f);
    }
    #endregion
}
