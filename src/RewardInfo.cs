/*
 * Shows a reward banner that slides across the screen while an optional background fades, then
 * hides itself. StartRewardInfo activates the object and one of three reward visuals. Activation
 * triggers OnEnable, which restarts the slide coroutine and a staggered particle coroutine. The
 * slide ends by deactivating the object, which stops both coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardInfo : MonoBehaviour {

    [SerializeField]
    private CanvasGroup background;
    [SerializeField]
    private GameObject[] particles;
    [SerializeField]
    private GameObject bgImage;
    [SerializeField]
    private GameObject coinReward;
    [SerializeField]
    private GameObject shipReward;
    [SerializeField]
    private GameObject worldReward;
    [SerializeField]
    private AnimationCurve xPositionOverTime;
    [SerializeField]
    private AnimationCurve backgroundFade;
    [SerializeField]
    private float duration;
    private float phase = 0;
    private float time = 0.0f;
    private Vector3 startPos;
    private RectTransform rectTransform;

    private static Dictionary<string, int> pv;

    void Awake ()
    {
        rectTransform = gameObject.GetComponent<RectTransform>();
        // Captured once, before any slide, so every run starts from the same rest position.
        startPos = rectTransform.localPosition;
    }

	/// <summary>
	/// Also runs on the first activation in the scene, before Start; Start then deactivates the
	/// object, which stops the coroutines started here.
	/// </summary>
	void OnEnable ()
    {
        phase = 0;
        time = 0.0f;

        if (background)
        {
            background.alpha = 0;
            background.gameObject.SetActive(true);
            bgImage.SetActive(true);
        }

        StartCoroutine(animation());
        if (particles.Length > 0)
        {
            StartCoroutine(startParticles());
        }
    }

    void Start ()
    {
        this.gameObject.SetActive(false);
        if (background)
        {
            background.gameObject.SetActive(false);
        }
    }

    public void StartRewardInfo(string type)
    {
        gameObject.SetActive(true);
        coinReward.SetActive(false);
        shipReward.SetActive(false);
        worldReward.SetActive(false);
        // Any other type string leaves all three visuals hidden.
        switch (type)
        {
            case "Coins":
                coinReward.SetActive(true);
                break;
            case "Ship":
                shipReward.SetActive(true);
                break;
            case "World":
                worldReward.SetActive(true);
                break;
        }
    }

    IEnumerator startParticles()
    {
        // Activates one particle every 0.05 s, so four particles finish at 0.2 s.
        for (int i=0; i < particles.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);
            particles[i].SetActive(true);
        }
    }
    
    IEnumerator animation()
    {
        for (; ; )
        {
            time += Time.deltaTime;
            if (time >= duration)
            {
                break;
            }
            // Progress normalized to 0..1; since the loop breaks once time reaches duration,
            // Repeat never wraps here.
            phase = Mathf.Repeat(time, duration);
            phase = phase / duration;

            float blend = xPositionOverTime.Evaluate(phase);
            // Curve value 0 puts the banner half a screen left of startPos, 1 puts it half a
            // screen right, and 0.5 puts it at startPos; on a 1080-wide screen, 0.25 gives -270.
            float newXPos = blend * Screen.width - Screen.width / 2;
            Vector3 newPosition = new Vector3(startPos.x + newXPos, startPos.y, startPos.z);
            rectTransform.localPosition = newPosition;

            blend = backgroundFade.Evaluate(phase);
            if (background)
            {
                background.alpha = blend;
            }
            yield return null;
        }
        gameObject.SetActive(false);
        if (background)
        {
            background.gameObject.SetActive(false);
        }
    }
}
