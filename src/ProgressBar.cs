/*
 * Builds a row of slices on Awake, each a foreground image over a slightly larger locked-colour
 * background, and colours them by three 1-based ranges. SetMinMax sets the range and resets bought
 * to its minimum. SetBought moves the bought mark within that range and recolours.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  Progress bar made of slices colored as bought, available or locked.
/// </summary>
public class ProgressBar : MonoBehaviour {
    public Color boughtColor;
    public Color availableColor;
    public Color lockedColor;
    public GameObject slicePrefab;
    public int maxSliceQuantity;
    public float spacing;
    List<Image> sliceList;

    int minSlice;
    int maxSlice;
    int boughtSlice;

    void Awake()
    {
        sliceList = new List<Image>();

        // Slices start at the left edge of this RectTransform and step right by spacing.
        float startPos = -GetComponent<RectTransform>().sizeDelta.x/2;
        for (int i = 0; i < maxSliceQuantity; i++)
        {
            var backgroundImage = SpawnSlice(startPos - 2, 2);
            backgroundImage.GetComponent<Image>().color = lockedColor;
            float s = 1.1f;
            backgroundImage.transform.localScale = new Vector3(s, s, s); // small offset for repair "moire"

            var item = SpawnSlice(startPos, 0);

            sliceList.Add(item.GetComponent<Image>());

            startPos += spacing;
        }


        SetBought(5);
    }

    void Start()
    {
       Refresh();
    }

    GameObject SpawnSlice(float posOffsetX,float posOffsetY)
    {
        var item = Instantiate(slicePrefab) as GameObject;
        item.transform.SetParent(transform);
        item.transform.localScale = new Vector3(1f, 1f, 1f);
        item.transform.localPosition = Vector3.zero;
        var tmpSliceLocalPos = item.transform.localPosition;
        tmpSliceLocalPos.x += posOffsetX;
        tmpSliceLocalPos.y += posOffsetY;
        item.transform.localPosition = tmpSliceLocalPos;

        return item;

    }

    void Refresh()
    {
        SetColorToItems(lockedColor, maxSlice + 1, maxSliceQuantity);
        SetColorToItems(boughtColor, minSlice, boughtSlice);
        SetColorToItems(availableColor, boughtSlice + 1, maxSlice);
    }

    /// <summary>
    /// from and to are 1-based and inclusive, and from 0 acts as 1 because index -1 is skipped.
    /// Example: min 0, bought 3 and max 7 of 10 slices give bought indices 0–2, available 3–6 and
    /// locked 7–9.
    /// </summary>
    void SetColorToItems(Color color, int from, int to)
    {
        for (int i = from - 1; i < to; i++)
        {

            if (i == -1) continue;
            sliceList[i].color = color;
        }
    }

    public void SetMinMax(int min, int max)
    {
        minSlice = min;
        maxSlice = max;

        boughtSlice = min;
    }

    public void SetBought(int bought)
    {
        // Values outside min..max are ignored and nothing is recoloured.
        if (bought > maxSlice || bought < minSlice) return;
        boughtSlice = bought;
        Refresh();
    }

}
