/*
 * Runs a horizontal world carousel on a ScrollRect. Start gathers the content's descendants tagged
 * ScrollItem, in hierarchy order, and jumps to the saved world. Each frame, FindClosestItem must
 * run first, because snapping, zooming, selection and fading all act on the item nearest snapPoint
 * on x. Other scripts read that item and its distance, and can force a snap target through
 * SetSnapTarget.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ShopScroll : MonoBehaviour
{
    public float snapSpeed = 7.5f;

    public bool snap = true;
    public bool zoom = true;
    public bool changeSelected = true;
    public bool showSelectedStuff = true;

    public float zoomScale = 1.5f;
    public float zoomDistance = 50f;

    public float enableSnapVelocity = 200;

    public int debugInt;

    public RectTransform snapPoint;

    public Sprite normalSprite;
    public Sprite selectedSprite;

    ScrollRect scrollRect;
    List<RectTransform> itemList;
    RectTransform holder;
    RectTransform closestItem;
    float closestItemDistance;

    bool snapOverride;
    RectTransform snapOverrideTarget;

    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();

        itemList = new List<RectTransform>();
        holder = scrollRect.content;

        foreach (RectTransform rt in holder.GetComponentsInChildren<RectTransform>())
        {
            if (rt.tag == "ScrollItem")
                itemList.Add(rt);
        }
        // SelectedWorldID 1 centres the first tagged item; an index out of range leaves the
        // content where it is.
        Center(GameManager.SelectedWorldID - 1);
    }

    void Update()
    {
        FindClosestItem();

        Snap();

        Zoom();

        ChangeSelected();

        ShowSelectedStuff();
    }

    void ShowSelectedStuff()
    {
        if (!showSelectedStuff)
            return;

        foreach (RectTransform item in itemList)
        {
            RectTransform crystals = GetSelectedStuff(item);

            float crystalsDistance = Mathf.Abs(crystals.position.y - snapPoint.position.y);

            // GetSelectedStuff returns the item itself, so this replaces the scale Zoom set this
            // frame. It uses vertical distance to snapPoint instead: scale 1 at the same height,
            // 0.5 at zoomDistance or beyond.
            float scale = Mathf.Lerp(.5f, 1, (1 - (crystalsDistance / zoomDistance)));
            crystals.localScale = new Vector3(scale, scale, scale);

            float alpha = Mathf.Lerp(0, 1, (1 - ((crystalsDistance / zoomDistance) * 1)));
            SetAllImagesAlpha(crystals, alpha);
        }
    }


    void ChangeSelected()
    {
        if (!changeSelected)
            return;

        // Worlds not yet bought never become the selection, so scrolling past them keeps the last
        // bought world selected.
        if (GameManager.WorldsInfo.GetWorldItemInfo(closestItem.GetComponent<WorldItemInteraction>().worldID).isBought)
            GameManager.SelectedWorldID = closestItem.GetComponent<WorldItemInteraction>().worldID;
    }

    void Snap()
    {
        if (!snap)
            return;

        // A fast fling is left to run freely, but a pending override target snaps regardless of
        // speed.
        if (Mathf.Abs(scrollRect.velocity.x) > enableSnapVelocity && !snapOverride)
            return;

        scrollRect.velocity = Vector2.zero;

        RectTransform target = closestItem;
        if (snapOverride)
        {
            target = snapOverrideTarget;
            // The override ends once its target has become the closest item; after that, normal
            // snapping keeps holding it.
            if (target == closestItem)
                snapOverride = false;
        }

        // Each frame the content closes a fixed share of the remaining gap. With the screen width
        // equal to the reference width, snapSpeed 7.5 and a 60 fps frame, t is 0.125, so 12.5% of
        // the gap closes per frame.
        Vector3 clampedVector = Vector3.Lerp(target.position, snapPoint.position, ((Screen.currentResolution.width / GameManager.ReferenceResoultion.x) * snapSpeed) * Time.deltaTime);

        Vector3 diff = clampedVector - target.position;
        diff.y = 0;
        holder.position += diff;
    }

    void Zoom()
    {
        if (!zoom)
            return;

        for (int i = 0; i < itemList.Count; i++)
        {
            float distance = Mathf.Abs(itemList[i].position.x - snapPoint.position.x);

            // With zoomScale 1.5 and zoomDistance 50, an item at the centre scales to 1.5, one 25
            // away scales to 1.25, and one 50 or more away stays at 1.
            float scale = Mathf.Lerp(1, zoomScale, 1 - (distance / zoomDistance));

            itemList[i].localScale = new Vector3(scale, scale, scale);

            // Sets local y to half the extra height: 20 for an item of height 80 at scale 1.5.
            float difference = itemList[i].sizeDelta.y * (scale - 1) / 2;

            itemList[i].localPosition = new Vector3(itemList[i].localPosition.x, difference, itemList[i].localPosition.z);
        }
        // The last sibling draws on top, so the enlarged centre item covers its neighbours.
        closestItem.transform.SetSiblingIndex(holder.childCount - 1);
    }

    public void SetSnap(bool value)
    {
        snap = value;
    }

    public void FindClosestItem()
    {
        float closestDistance = float.PositiveInfinity;
        int foundIndex = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            float distance = Mathf.Abs(itemList[i].position.x - snapPoint.position.x);
            // The strict less-than keeps the earlier item on ties; an empty list fails at the
            // index below.
            if (distance < closestDistance)
            {
                closestDistance = distance;
                foundIndex = i;
            }
        }

        closestItem = itemList[foundIndex];
        closestItemDistance = closestDistance;
    }

    public void SetSnapTarget(RectTransform item)
    {
        snapOverride = true;
        snapOverrideTarget = item;
    }
    public void Center(int index)
    {
        if (index < 0 || index > itemList.Count - 1)
            return;

        RectTransform item = itemList[index];
        Vector3 diff = snapPoint.position - item.position;
        diff.y = 0;
        holder.position += diff;
    }

    public RectTransform GetClosestItem()
    {
        return closestItem;
    }
    public float GetDistanceFactorOfClosestItem()
    {
        return (closestItemDistance / zoomDistance);
    }
    public List<RectTransform> GetItemList()
    {
        return itemList;
    }
    RectTransform GetIdleStuff(RectTransform parent)
    {
        foreach (RectTransform rt in parent.GetComponentsInChildren<RectTransform>())
        {
            if (rt.tag == "ScrollIdleStuff")
                return rt;
        }
        return null;
    }
    RectTransform GetSelectedStuff(RectTransform item)
    {
        return item;
    }

    void SetAllImagesAlpha(Transform parent, float newAlpha)
    {
        foreach (Image img in parent.GetComponentsInChildren<Image>())
        {
            Color c = img.color;
            c.a = newAlpha;
            img.color = c;
        }
    }
}
