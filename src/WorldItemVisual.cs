/*
 * Shows or hides groups of child objects according to three flags: bought, selected and
 * affordable. Each setter ignores an unchanged value; otherwise it rebuilds visibility by hiding
 * every list, then showing notBought plus affordable or notAffordable for a world not yet bought,
 * and notSelected when the world is unselected.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldItemVisual : MonoBehaviour
{
    bool isBought;
    bool isSelected;
    bool isAffordable;

    public List<RectTransform> notSelectedList;
    public List<RectTransform> notBoughtList;

    public List<RectTransform> affordableList;
    public List<RectTransform> notAffordableList;

    bool initialized;

    void Start()
    {
        SetLists();
        initialized = true;
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start on first activation, so this flag defers the first
        // pass to Start; later re-enables reapply the lists.
        if (initialized)
            SetLists();
    }

    public void SetIsSelected(bool value)
    {
        if (isSelected == value)
            return;

        isSelected = value;
        SetLists();
    }
    public void SetIsBought(bool value)
    {
        if (isBought == value)
            return;

        isBought = value;
        SetLists();
    }
    public void SetIsAffordable(bool value)
    {
        if (isAffordable == value)
            return;

        isAffordable = value;
        SetLists();
    }

    void SetLists()
    {
        SetAllInactive();

        if (!isBought)
        {
            SetActiveList(notBoughtList, true);

            if (isAffordable)
                SetActiveList(affordableList, true);
            else
                SetActiveList(notAffordableList, true);
        }
        // With all flags false, as they start, notBought, notAffordable and notSelected show; a
        // world that is both bought and selected shows none of them.
        if (!isSelected)
            SetActiveList(notSelectedList, true);

    }


    void SetActiveList(List<RectTransform> list, bool value)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
                list[i].gameObject.SetActive(value);
        }
    }
    void SetAllInactive()
    {
        SetActiveList(notSelectedList, false);
        SetActiveList(notBoughtList, false);
        SetActiveList(affordableList, false);
        SetActiveList(notAffordableList, false);
    }

    bool isWorldBought()
    {
        return isBought;
    }
}
