/*
 * Lays the store's ship items along a curved path on screen and scrolls them all by one shared
 * value, phaseOffset, which drag input, inertia, snapping and edge limits move. FixedUpdate
 * advances that value (velocity, then snap, then limits), while Update turns it into each item's
 * position, scale, alpha and animation state. Tuning comes from two value sets, one per aspect
 * ratio, blended by the factor from RatioScaler. The item list is read from the content object's
 * children in Start, so items must exist by then, and OnEnable waits until that has happened.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundedScroll : MonoBehaviour
{
    public PadController pc;
    public bool DEBUGMODE;
    /// <summary>
    /// Inspector tuning for 16:9 screens; CalculateValues blends it with values4_3 into values.
    /// </summary>
    public RoundedScrollValues values16_9;
    public RoundedScrollValues values4_3;

    /// <summary>
    /// Blended tuning used at runtime; rebuilt in Awake and, with DEBUGMODE on, every FixedUpdate
    /// so inspector edits take effect live.
    /// </summary>
    private RoundedScrollValues values;

    public GameObject content;

    /// <summary>
    /// Phase of the screen centre: an item whose GetItemPhase equals 0.5 counts as centred, and
    /// item phases from 0 to 1 span the visible curve.
    /// </summary>
    private float startPhaseOffset = 0.5f;

    private float slowMoveTime = 0.5f;

    private RatioScaler scrollScaler;

    private List<RectTransform> itemList;
    /// <summary>
    /// Far outside the screen; items whose phase is outside 0..1 are parked here.
    /// </summary>
    private Vector3 offScreenPosition;
    /// <summary>
    /// Phase units per second, set by SetVelocity and decayed by ApplyVelocity; Snap and Restrict
    /// set it to zero.
    /// </summary>
    private float inertiaVelocity;
    private float slowMoveTimer;
    private bool snapEnabled = true;
    /// <summary>
    /// Item Snap steers to instead of the nearest one; cleared once it becomes the item closest to
    /// the centre.
    /// </summary>
    private RectTransform snapTarget;

    /// <summary>
    /// Scroll position in phase units: 0 centres item 0, and index * phaseSpacing centres that
    /// item.
    /// </summary>
    private float phaseOffset;
    private float lastPhaseOffset;

    /// <summary>
    /// Blend weight from RatioScaler: 0 takes the 16:9 values, 1 the 4:3 values.
    /// </summary>
    private float ratioFactor;

    private bool initialized;

    /// <summary>
    /// Persisted in PlayerPrefs under "timesStoreVisited", defaulting to 0, so the count survives
    /// restarts.
    /// </summary>
    public int timesStoreVisited
    {
        get
        {
            return PlayerPrefs.GetInt("timesStoreVisited", 0);
        }
        set
        {
            PlayerPrefs.SetInt("timesStoreVisited", value);
        }
    }

    void Awake()
    {
        // Awake runs before OnEnable and Start, so values are ready when OnEnable positions the
        // scroll; a RatioScaler must exist in the scene.
        scrollScaler = FindObjectOfType<RatioScaler>();
        CalculateValues();
    }

    void Start()
    {
        offScreenPosition = new Vector3(-1000, -1000, -1000);
        itemList = new List<RectTransform>();

        // Child order defines item indices, so item 0 is the first child; the list is taken once
        // here, and the sibling reordering in Zoom does not change it.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            RectTransform rTransform = content.transform.GetChild(i).GetComponent<RectTransform>();
            itemList.Add(rTransform);
        }

        initialized = true;
    }

    private void SetOffsetOnEntering()
    {
        //First Visit set Offset to second ship to get small anim
        if (timesStoreVisited < 2)
        {
            SetScrollOnItem(1);
        }
        else
        {
            int shipIndex = GetItemIndexFromShipEnum(GameManager.ShipsInfo.activeShip);
            SetScrollOnItem(shipIndex);
        }
    }

    void OnEnable()
    {
        // The first OnEnable fires before Start has built itemList; the method retries itself by
        // name every 0.01 s until Start has run.
        if (!initialized)
        {
            Invoke("OnEnable", 0.01f);
            return;
        }

        SetOffsetOnEntering();
        timesStoreVisited++;

        //Calculate factor for anim at the edge of the scroll so that the anim switches every time off/on
        SetUpgradeVisualFactor();

        //Start with Values as if they where already at the edge of the scroll (anim is instant and wont be seen when entering the scroll)
        StickToAnimationFactor();
    }

    void Update()
    {
        // These steps only read phaseOffset, which FixedUpdate changes, so none of them feeds
        // another's input.
        Zoom();
        FadeOutAndIn();
        SetUpgradeVisualFactor();
        SetItemsPosition();
    }

    void FixedUpdate()
    {
        if (DEBUGMODE)
        {
            CalculateValues();
        }

        // Velocity moves the phase first, Snap may then pull it, and Restrict runs last so the
        // result never stays past the overshoot limit.
        ApplyVelocity();
        Snap();
        Restrict();
        lastPhaseOffset = phaseOffset;
    }

    private void CalculateValues()
    {
        // Mathf.Lerp clamps the weight to 0..1, so each blended value stays between its 16:9 and
        // 4:3 settings.
        ratioFactor = scrollScaler.GetScaleFactor();

        values = new RoundedScrollValues();
        values.animationEdgeSpacing = Mathf.Lerp(values16_9.animationEdgeSpacing, values4_3.animationEdgeSpacing, ratioFactor);
        values.fadeEdgeSpacing = Mathf.Lerp(values16_9.fadeEdgeSpacing, values4_3.fadeEdgeSpacing, ratioFactor);
        values.fadeMaxPhase = Mathf.Lerp(values16_9.fadeMaxPhase, values4_3.fadeMaxPhase, ratioFactor);
        values.maxZoomOffset = Mathf.Lerp(values16_9.maxZoomOffset, values4_3.maxZoomOffset, ratioFactor);
        values.normalScale = Mathf.Lerp(values16_9.normalScale, values4_3.normalScale, ratioFactor);
        values.phaseSpacing = Mathf.Lerp(values16_9.phaseSpacing, values4_3.phaseSpacing, ratioFactor);
        values.phaseVelocityAnimationEdge = Mathf.Lerp(values16_9.phaseVelocityAnimationEdge, values4_3.phaseVelocityAnimationEdge, ratioFactor);
        values.restrictOffset = Mathf.Lerp(values16_9.restrictOffset, values4_3.restrictOffset, ratioFactor);
        values.sensitivity = Mathf.Lerp(values16_9.sensitivity, values4_3.sensitivity, ratioFactor);
        values.snapSpeed = Mathf.Lerp(values16_9.snapSpeed, values4_3.snapSpeed, ratioFactor);
        values.velocityDrag = Mathf.Lerp(values16_9.velocityDrag, values4_3.velocityDrag, ratioFactor);
        values.velocitySnapEnableEdge = Mathf.Lerp(values16_9.velocitySnapEnableEdge, values4_3.velocitySnapEnableEdge, ratioFactor);
        values.zoomScale = Mathf.Lerp(values16_9.zoomScale, values4_3.zoomScale, ratioFactor);
    }

    private float EvaluateXCurve(float value)
    {
        return EvaluateAvgCurve(values16_9.xCurve, values4_3.xCurve, value);
    }

    private float EvaluateYCurve(float value)
    {
        return EvaluateAvgCurve(values16_9.yCurve, values4_3.yCurve, value);
    }

    private float EvaluateAvgCurve(AnimationCurve firstCurve, AnimationCurve secondCurve, float value)
    {
        float firstResult = firstCurve.Evaluate(value);
        float secondResult = secondCurve.Evaluate(value);

        // Same weighting as CalculateValues, applied to the two curve outputs; with ratioFactor
        // 0.25, outputs 0.2 and 0.6 give 0.2 * 0.75 + 0.6 * 0.25 = 0.3.
        float weightedResult = firstResult * (1 - ratioFactor) + secondResult * ratioFactor;

        return weightedResult;
    }

    private void SetUpgradeVisualFactor()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            // Uses phaseOffset without startPhaseOffset, so this is 0 exactly when item i is
            // centred; with animationEdgeSpacing 0.03 only an item within 0.03 phase of centre
            // gets factor 1.
            float factor = Mathf.Abs(GetPhaseOffsetFromCenter(i)) < values.animationEdgeSpacing ? 1.0f : 0.0f;
            itemList[i].GetComponent<ShipStoreVisual>().SetAnimationFactor(factor);
        }
    }

    private void StickToAnimationFactor()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].GetComponent<ShipStoreVisual>().StickToAnimationFactor();
        }
    }

    private float GetPhaseOffsetFromCenter(int index)
    {
        // With phaseSpacing 0.15 and phaseOffset 0.15, item 1 gives 0 and item 0 gives 0.15.
        float itemPhase = phaseOffset - index * values.phaseSpacing;
        return itemPhase;
    }

    private void ApplyVelocity()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
        phaseOffset += inertiaVelocity * Time.deltaTime;
        // Removes a fraction velocityDrag * deltaTime of the velocity per step; with drag 1 and a
        // 0.02 s step it keeps 98% each step.
        inertiaVelocity = Mathf.Lerp(inertiaVelocity, 0.0f, values.velocityDrag * Time.deltaTime);
    }

    private void Restrict()
    {
        float lowerRestrictPhase = 0.0f;
        // phaseOffset may overshoot [0, (count - 1) * phaseSpacing] by at most restrictOffset,
        // past which it is clamped and inertia stopped; with 5 items and spacing 0.15 the range is
        // 0..0.6 and the hard stops are -0.1 and 0.7.
        float upperRestrictPhase = (itemList.Count - 1) * values.phaseSpacing;
        float usedRestrictOffset;
        if (phaseOffset < lowerRestrictPhase)
        {
            usedRestrictOffset = Mathf.Abs(phaseOffset - lowerRestrictPhase);
            if (phaseOffset < lowerRestrictPhase - values.restrictOffset)
            {
                phaseOffset = lowerRestrictPhase - values.restrictOffset;
                inertiaVelocity = 0.0f;
            }
        }
        else if (phaseOffset > upperRestrictPhase)
        {
            usedRestrictOffset = Mathf.Abs(phaseOffset - upperRestrictPhase);
            if (phaseOffset > upperRestrictPhase + values.restrictOffset)
            {
                phaseOffset = upperRestrictPhase + values.restrictOffset;
                inertiaVelocity = 0.0f;
            }
        }
        else
        {
            usedRestrictOffset = 0.0f;
        }
    }

    /// <summary>
    /// If over the percentage, reduce the move in the direction the player shouldnt scroll (while deccelerating)
    /// </summary>
    private float GetRestrictFactor(float move)
    {
        float lowerRestrictPhase = 0.0f;
        float upperRestrictPhase = (itemList.Count - 1) * values.phaseSpacing;
        float usedRestrictOffset;

        bool backToNormal = false;
        // backToNormal is set when the phase is already past a bound and the move pushes further
        // past it: negative moves below the lower bound, positive moves above the upper one.
        if (phaseOffset < lowerRestrictPhase)
        {
            usedRestrictOffset = Mathf.Abs(phaseOffset - lowerRestrictPhase);

            if (move < 0)
            {
                backToNormal = true;
            }
        }
        else if (phaseOffset > upperRestrictPhase)
        {
            usedRestrictOffset = Mathf.Abs(phaseOffset - upperRestrictPhase);

            if (move > 0)
            {
                backToNormal = true;
            }
        }
        else
        {
            usedRestrictOffset = 0.0f;
        }

        // The factor falls linearly from 1 to 0 as overshoot nears restrictOffset; an overshoot of
        // 0.05 with restrictOffset 0.1 halves the move, and at the limit the move is 0. Moves back
        // toward the range keep factor 1.
        return backToNormal ? Mathf.Lerp(1.0f, 0.0f, usedRestrictOffset / values.restrictOffset) : 1.0f;
    }

    private void Snap()
    {
        // Returns when snapping is disabled, or when the scroll is still faster than
        // velocitySnapEnableEdge and no target is set; a set target snaps at any speed.
        if (!snapEnabled || Mathf.Abs(inertiaVelocity) > values.velocitySnapEnableEdge && snapTarget == null)
            return;

        // Once snapping runs, inertia is dropped so the lerp below alone moves the phase.
        inertiaVelocity = 0.0f;
        float targetPhase = startPhaseOffset;
        if (snapTarget == null)
        {
            float closestCenterPhaseDistance = Mathf.Infinity;
            for (int i = 0; i < itemList.Count; i++)
            {
                // Distance of item i from the centre phase 0.5; the nearest item's i *
                // phaseSpacing is the phaseOffset that centres it.
                float itemPhase = Mathf.Abs(GetItemPhase(i) - startPhaseOffset);
                if (itemPhase < closestCenterPhaseDistance)
                {
                    targetPhase = i * values.phaseSpacing;
                    closestCenterPhaseDistance = itemPhase;
                }
            }
        }
        else
        {
            //Get snapTargetRectTransform
            targetPhase = GetItemIndex(snapTarget) * values.phaseSpacing;

            //once snapTarget is the item closest to the center set it back to null
            if (snapTarget == GetClosestCenterItem())
            {
                snapTarget = null;
            }
        }

        // Covers a fraction snapSpeed * deltaTime of the remaining gap each step; snapSpeed 10
        // with a 0.02 s step closes 20%, so the approach slows as it nears the target.
        phaseOffset = Mathf.Lerp(phaseOffset, targetPhase, values.snapSpeed * Time.deltaTime);
    }

    public void SetSnapTarget(Vector2 inputPosition)
    {
        // Picks the item nearest the mouse, then keeps it only if inputPosition falls inside that
        // item's button, so a press elsewhere clears any target.
        snapTarget = GetClosestMouseItem();

        if (!snapTarget.GetComponent<ShipStoreInteraction>().IsIntersecting(inputPosition))
        {
            snapTarget = null;
        }
    }

    private void Zoom()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            float itemPhase = Mathf.Abs(GetItemPhase(i) - startPhaseOffset);
            // Scale falls from zoomScale at the centre to normalScale at maxZoomOffset away and
            // stays there beyond; with 0.75, 0.3 and 0.15, an item 0.075 from centre gets 0.525.
            float newScale = Mathf.Lerp(values.zoomScale, values.normalScale, itemPhase / values.maxZoomOffset);

            itemList[i].localScale = new Vector3(newScale, newScale, newScale);
        }

        RectTransform centerItem = GetClosestCenterItem();
        // Moving the centre item to the last sibling draws it on top of its neighbours.
        centerItem.SetSiblingIndex(centerItem.transform.parent.childCount - 1);
    }

    private void FadeOutAndIn()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            float itemPhase = GetItemPhase(i);
            float correctedPhase;
            // Items within fadeEdgeSpacing of either end of the 0..1 range are fully transparent;
            // inside, alpha rises with distance from the nearer edge. With fadeEdgeSpacing 0.125
            // and fadeMaxPhase 0.2, phase 0.2 is 0.075 from the edge and gets alpha 0.375, while
            // phase 0.5 clamps to 1.
            if (itemPhase > values.fadeEdgeSpacing && itemPhase < (1 - values.fadeEdgeSpacing))
            {
                correctedPhase = Mathf.Min(Mathf.Abs(itemPhase - values.fadeEdgeSpacing), Mathf.Abs(itemPhase - (1 - values.fadeEdgeSpacing)));
            }
            else
            {
                correctedPhase = 0.0f;
            }
            float newAlphaValue = Mathf.Lerp(0.0f, 1.0f, correctedPhase / values.fadeMaxPhase);

            SetAlphaToChildren(itemList[i], newAlphaValue);
        }
    }

    private void SetItemsPosition()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            SetItemPosition(itemList[i], i);
        }
    }

    public void SetSnapEnabled(bool value)
    {
        snapEnabled = value;
    }

    private void SetItemPosition(RectTransform item, int index)
    {
        float itemPhase = GetItemPhase(index);

        Vector3 pos;
        // Phase 0..1 goes through the blended curves to fractions of the screen size; curve
        // outputs 0.5 and 0.25 on a 1920x1080 screen give (960, 270).
        if (itemPhase >= 0.0f && itemPhase <= 1.0f)
        {
            pos = new Vector3(EvaluateXCurve(itemPhase), EvaluateYCurve(itemPhase), 0.0f);
            pos.x *= Screen.width;
            pos.y *= Screen.height;
        }
        else
        {
            pos = offScreenPosition;
        }
        item.position = pos;
    }

    public RectTransform GetClosestCenterItem()
    {
        // Only a strictly smaller distance replaces the best, so ties keep the lower index.
        int index = 0;
        float closestCenterPhaseDistance = Mathf.Infinity;
        for (int i = 0; i < itemList.Count; i++)
        {
            float itemPhase = Mathf.Abs(GetItemPhase(i) - startPhaseOffset);
            if (itemPhase < closestCenterPhaseDistance)
            {
                closestCenterPhaseDistance = itemPhase;
                index = i;
            }
        }

        return itemList[index];
    }

    private void SetScrollOnItem(int index)
    {
        // Sets the phase directly, with no snapping or inertia, so the item is centred at once.
        phaseOffset = index * values.phaseSpacing;
    }

    private RectTransform GetClosestMouseItem()
    {
        int index = 0;
        float closestMouseDistance = Mathf.Infinity;
        for (int i = 0; i < itemList.Count; i++)
        {
            float distance = Vector2.Distance(itemList[i].transform.position, Input.mousePosition);

            if (distance < closestMouseDistance)
            {
                closestMouseDistance = distance;
                index = i;
            }
        }

        return itemList[index];
    }

    private int GetItemIndex(RectTransform rectTransform)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] == rectTransform)
            {
                return i;
            }
        }

        // Returns -1 when the transform is not one of the items.
        return -1;
    }

    public void GetShipToCenter(ShipEnum value)
    {
        // Only sets the target; Snap moves the scroll there over the following fixed steps.
        snapTarget = itemList[GetItemIndexFromShipEnum(value)];
    }

    private int GetItemIndexFromShipEnum(ShipEnum shipEnum)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].GetComponent<ShipStoreVisual>().shipEnum == shipEnum)
            {
                return i;
            }
        }

        return -1;
    }

    private float GetItemPhase(int index)
    {
        // 0.5 means centred, and each higher index sits phaseSpacing lower; with phaseOffset 0 and
        // spacing 0.15, items 0, 1 and 2 sit at 0.5, 0.35 and 0.2.
        float itemPhase = (startPhaseOffset + phaseOffset) - index * values.phaseSpacing;
        return itemPhase;
    }

    public void MoveScroll(float xMove, float yMove)
    {
        // Both axes add into one scroll direction; the sum is scaled by sensitivity / 5000, so a
        // move of 100 at sensitivity 5 shifts the phase by 0.1 before GetRestrictFactor damps it.
        phaseOffset += (xMove + yMove) * values.sensitivity / 5000.0f * GetRestrictFactor(xMove + yMove);
    }

    public void SetVelocity(float value)
    {
        inertiaVelocity = value;
    }

    private void SetAlphaToChildren(RectTransform parent, float alpha)
    {
        foreach (UnityEngine.UI.Image image in parent.GetComponentsInChildren<UnityEngine.UI.Image>())
        {
            // Elements tagged IgnoreFade keep their own alpha; on the rest only the alpha channel
            // is replaced.
            if (image.tag == "IgnoreFade")
                continue;

            Color tempColor = image.color;
            tempColor.a = alpha;
            image.color = tempColor;
        }

        foreach (UnityEngine.UI.Text text in parent.GetComponentsInChildren<UnityEngine.UI.Text>())
        {
            if (text.tag == "IgnoreFade")
                continue;

            Color tempColor = text.color;
            tempColor.a = alpha;
            text.color = tempColor;
        }
    }

    /// <summary>
    /// Serializable so each aspect-ratio set can be edited in the inspector; spacing and offset
    /// fields are in phase units, where 0..1 spans the visible curve.
    /// </summary>
    [System.Serializable]
    public class RoundedScrollValues
    {
        public AnimationCurve xCurve;
        public AnimationCurve yCurve;

        public float sensitivity = 5.0f;
        public float phaseSpacing = 0.15f;

        public float zoomScale = 0.75f;
        public float normalScale = 0.3f;
        public float maxZoomOffset = 0.15f;

        public float fadeMaxPhase = 0.2f;
        public float fadeEdgeSpacing = 0.125f;                                      //percentage

        public float snapSpeed = 10.0f;

        public float restrictOffset = 0.1f;                                                 //percentage
        public float velocityDrag = 1.0f;

        public float velocitySnapEnableEdge = 0.3f;

        public float animationEdgeSpacing = 0.03f;
        public float phaseVelocityAnimationEdge = 0.003f;
    }
}
