/*
 * Drives the slot strip. Awake spawns howManySpawn reusable card views. StartPrizeMachine
 * refreshes the prize pool, fills a list of mostly fake draws with the real win at index
 * itemAmmount - 1, grants that win and starts the spin. Each Update advances a timer from 0 to 1
 * over machineTime seconds and maps it through selectedCurveOverTime to a fractional strip
 * position. It clicks on each card passed, then moves and relabels the cards. Once the timer
 * passes 1, it plays the win feedback and hands the centred card to PrizeWonAnimation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PrizeMachine : MonoBehaviour {

    //PRIZE MACHINE S I N G L E T O N

    private static PrizeMachine instance;

    public static PrizeMachine Instance {
        get { return instance; }
    }

    //EDIT IN INSPECTOR
    [SerializeField] private AnimationCurve selectedCurveOverTime;
    [SerializeField] private AnimationCurve snapCurve;
    [SerializeField] private AudioClip prizeMachineClip;

    //EDIT IN PREFAB--------------------------------
    [SerializeField] [Header("Settings")] private float prizeItemSpacing = 10;
    [SerializeField] private int itemAmmount = 100;
    [SerializeField] private float machineTime = 5;
    [Tooltip("It has to be even number")]
    [SerializeField] private int howManySpawn = 6;
    [SerializeField] [Header("References")]
    private GameObject prizeItemPrefab;   
    [SerializeField] private GameObject prizeDB;
    [SerializeField] private GameObject content;
    [SerializeField] private RandomPrizeSupplier randomPrizeSupplier;
    [SerializeField] private AudioSource audioSource;

    //RUNTIME
    private List<PrizeItemInteraction> prizeItemInteractionList;
    private List<Prize> prizeList;
    private Vector2 prizeItemSize;

    private float itemWidthWithSpacing;
    private float selected = 3f;
    private float prevSelected = -100f;
    private float velocity = 0;
    private float timer = 0;
    private float randomSelectedOffset = 0;
    private Bounds itemBounds;
    private bool working;
    private Canvas canvas;
    private int lastWonAmmount;


    //P R I Z E   M A C H I N E   L O G I C

    private void Awake() {
        instance = this;
        canvas = FindObjectOfType<Canvas>();
        SpawnItems();
    }

    private void Update() {
        if(!working) {
            return;
        }

        timer += Time.deltaTime / machineTime;

        prevSelected = selected;
        // If the curve ends at 1 and snapCurve is 0 at 0, the final value itemAmmount centres card
        // howManySpawn/2 - 1. That card shows prizeList[itemAmmount - 1], the real win.
        selected = selectedCurveOverTime.Evaluate(timer) * itemAmmount + randomSelectedOffset;

        // True once each time the position crosses a half-card boundary going forward, so there is
        // one click per card passed.
        if(prevSelected % 1 < 0.5f && selected % 1 >= 0.5f) {
            PlaySound(prizeMachineClip);
            VibrationManager.PlayPrizeMachineClick();
        }

        Select(selected);

        // The reward was already granted in StartPrizeMachine; this block only gives feedback.
        if(timer > 1) {
            working = false;

            var prize = prizeList[itemAmmount - 1];
            PlaySound(prize.GetAudioClip());
            VibrationManager.PlayAwardReceived();
            var pwa = GetComponent<PrizeWonAnimation>();
            if(pwa != null) {
                pwa.StartAnimation(GetCenterItem(), prize);
            }
            else {
            }
        }
    }

    private void OnDisable() {
        working = false;
    }

    public void StartPrizeMachine() {
        timer = 0;
        randomSelectedOffset = 0;

        randomPrizeSupplier.Refresh();

        FillPrizeList();
        // Granted before the spin, so the reward stands even if the object is disabled mid-spin.
        // OnDisable only stops the motion.
        ApplyPrize();

        working = true;
    }

    private void FillPrizeList() {
        if(prizeList != null) {
            prizeList.Clear();
        }
        else {
            prizeList = new List<Prize>();
        }

        // The extra howManySpawn/2 entries feed the cards right of centre at the end. Example:
        // itemAmmount 100 and 6 cards give 103 entries, and at final position 100 the rightmost
        // card reads index 102.
        for(int i = 0; i < itemAmmount + howManySpawn / 2; i++) {
            if(i == itemAmmount - 1) {
                // Only this slot uses the plain weights; the others use the flattened fake
                // weights.
                var prize = randomPrizeSupplier.GetRandomPrize();
                prizeList.Add(prize);
                Debug.Log("PRIZE NAME: " + prize.GetName() + " AMMOUNT" + prize.GetAmmountAsString());
                lastWonAmmount = prize.GetAmmount();
            }
            else {
                prizeList.Add(randomPrizeSupplier.GetFakeRandomPrize());
            }
        }
    }

    private void SpawnItems() {
        prizeItemInteractionList = new List<PrizeItemInteraction>();

        for(int i = 0; i < howManySpawn; i++) {
            GameObject newPrizeItem = Instantiate(prizeItemPrefab) as GameObject;
            newPrizeItem.transform.SetParent(content.transform);
            newPrizeItem.transform.localScale = new Vector3(1, 1, 1);

            PrizeItemInteraction pii = newPrizeItem.GetComponent<PrizeItemInteraction>();
            prizeItemInteractionList.Add(pii);
        }

        // Every card is spaced by the first card's measured width plus prizeItemSpacing.
        itemBounds =
            RectTransformUtility.CalculateRelativeRectTransformBounds(prizeItemInteractionList[0].bounds);

        itemWidthWithSpacing = itemBounds.size.x + prizeItemSpacing;
    }

    private void Select(float value) {
        // The fractional part plus howManySpawn/2 - 1 sets the offset. Example: value 42.3 with 6
        // cards gives offset 2.3 plus the snap, so card 2 sits at x = (-0.3 - snap) × width,
        // just left of centre.
        float offset = value - (int)value + howManySpawn / 2 - 1;
        float snapValue = snapCurve.Evaluate(value - (int)value);

        offset += snapValue;

        for(int i = 0; i < prizeItemInteractionList.Count; i++) {
            PrizeItemInteraction pii = prizeItemInteractionList[i];
            float x = (i - offset) * itemWidthWithSpacing;

            Vector3 newPos = Vector3.zero;
            newPos.x = x;
            pii.transform.localPosition = newPos;

            // Card i shows prizeList[(int)value - howManySpawn/2 + i]. With value 42.3 and 6
            // cards, cards 0 to 5 show entries 39 to 44; near the start the leftmost cards wrap to
            // the fake entries at the end of the list.
            int itemIndex = (int)value - (howManySpawn / 2) + 1 + i;
            if (itemIndex < 1) itemIndex += prizeList.Count;
            pii.nameText.text = prizeList[itemIndex - 1].GetName();
            pii.ammountText.text = prizeList[itemIndex - 1].GetAmmountAsString();
            pii.iconImage.sprite = prizeList[itemIndex - 1].GetIconSprite();
        }
    }

    private void ApplyPrize() {
        prizeList[itemAmmount - 1].ApplyPrize();
    }

    /// <summary>
    /// Picks the card whose x is nearest zero, the strip centre. On a tie the earlier card wins
    /// because the comparison is strict.
    /// </summary>
    private RectTransform GetCenterItem() {
        float minDistance = Mathf.Infinity;
        RectTransform centerItem = null;
        foreach(PrizeItemInteraction pii in prizeItemInteractionList) {
            if(Mathf.Abs(pii.transform.localPosition.x) < minDistance) {
                minDistance = Mathf.Abs(pii.transform.localPosition.x);
                centerItem = pii.GetComponent<RectTransform>();
            }
        }

        return centerItem;
    }

    private void PlaySound(AudioClip clip) {
        audioSource.clip = clip;
        audioSource.volume = PlayerPrefs.GetFloat("SoundVolume", 1f);
        // Stopping first makes the clip restart from its beginning even if it is still playing.
        audioSource.Stop();
        audioSource.Play();
    }

    /// <summary>
    /// Amount of the real win drawn in the last FillPrizeList, set before the spin runs.
    /// </summary>
    public int GetLastWonAmmount() {
        return lastWonAmmount;
    }
}
