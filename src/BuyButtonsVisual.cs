/*
 * Shows the buy panel for whichever world sits nearest the carousel centre. Each frame it reads
 * the closest item from ShopScroll. When that world changes, it reloads the saved WorldItemInfo
 * and the scene's WorldItemInteraction, then refills the price, distance and requirement texts.
 * Refresh then shows the panel only for worlds that are neither bought nor locked, fades it by
 * distance from the centre, and enables the coin button according to the credit balance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyButtonsVisual : MonoBehaviour
{
    public Text coinPriceText;
    public Text dollarPriceText;
    public Text distanceText;
    public Text worldText;

    public Image buyCoinsImage;
    public Button buyCoinsButton;
    public Sprite normalBuyCoins;
    public Sprite disabledBuyCoins;

    public WorldItemInfo actualWorldItemInfo;

    ShopScroll shopScroll;
    List<GameObject> childList;
    Image[] childImageList;
    Text[] childTextList;
    
    public WorldSelectManager worldSelectManager;
    public WorldItemInteraction actualWorldItemInteraction;
    void Awake()
    {
        shopScroll = FindObjectOfType<ShopScroll>();
        childList = new List<GameObject>();

        worldSelectManager = FindObjectOfType<WorldSelectManager>();

        // GetComponentsInChildren includes this object and skips components that are inactive at
        // this moment, so only the ones found here are ever faded.
        childImageList = GetComponentsInChildren<Image>();
        childTextList = GetComponentsInChildren<Text>();

        for (int i = 0; i < transform.childCount; i++)
            childList.Add(transform.GetChild(i).gameObject);
    }

    void Update()
    {
        WorldItemInteraction item = shopScroll.GetClosestItem().GetComponent<WorldItemInteraction>();

        if (actualWorldItemInfo == null || item.worldID != actualWorldItemInfo.worldID)
        {
            actualWorldItemInfo = GameManager.WorldsInfo.GetWorldItemInfo(item.worldID);
            WorldItemInteraction interaction = worldSelectManager.GetWorldItemInteraction(actualWorldItemInfo.worldID);

            coinPriceText.text = interaction.priceCoins.ToString();
            distanceText.text = interaction.distanceToWin.ToString() + " M";
            // For world 2 onward, the label names the previous world, read from that
            // WorldItemInteraction's name field.
            if (interaction.worldID > 1)
                worldText.text = "IN " + worldSelectManager.GetWorldItemInteraction(actualWorldItemInfo.worldID - 1).name;
        }

        Refresh();
    }

    void Refresh()
    {
        actualWorldItemInteraction = worldSelectManager.GetWorldItemInteraction(actualWorldItemInfo.worldID);
        SetActiveChildren(!actualWorldItemInfo.isBought && !actualWorldItemInteraction.locked);
        if (!actualWorldItemInfo.isBought && !actualWorldItemInteraction.locked)
        {
            // Lerp clamps t to 0 to 1, so alpha is min(1, (1 - d) * 1.5). It is full while d is at
            // most one third, 0.75 at d = 0.5, and zero at d = 1 or beyond.
            float alpha = Mathf.Lerp(0, 1, (1 - shopScroll.GetDistanceFactorOfClosestItem()) * 1.5f);
            SetAlphaToChildren(alpha);

            // When PadCount is zero, the coin button is enabled whatever the credits; otherwise it
            // needs priceCoins to be no more than TotalCredits.
            if (GameManager.PadC.PadCount() == 0)
            {
                buyCoinsButton.enabled = true;
                buyCoinsImage.sprite = normalBuyCoins;
            }
            else
            {
                bool enable = actualWorldItemInteraction.priceCoins <= GameManager.TotalCredits;
                buyCoinsButton.enabled = enable;
                if (enable)
                    buyCoinsImage.sprite = normalBuyCoins;
                else
                    buyCoinsImage.sprite = disabledBuyCoins;
            }
        }
    }

    void SetActiveChildren(bool value)
    {
        for (int i = 0; i < childList.Count; i++)
            childList[i].SetActive(value);
    }
    void SetAlphaToChildren(float alpha)
    {
        for (int i = 0; i < childImageList.Length; i++)
        {
            Color c = childImageList[i].color;
            c.a = alpha;
            childImageList[i].color = c;
        }

        for (int i = 0; i < childTextList.Length; i++)
        {
            Color c = childTextList[i].color;
            c.a = alpha;
            childTextList[i].color = c;
        }
    }
}
