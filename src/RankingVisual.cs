/*
 * Shows the ranking badge for the world of the shop scroll's closest item. Update swaps in that
 * world's info when the closest item's world changes. It shows the holder only when the player is
 * authenticated, owns the world and has a rank of at least 1, and fades the badge by the closest
 * item's distance factor.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RankingVisual : MonoBehaviour
{
    public GameObject holder;
    public Text rankingText;
    public Button rankingButton;

    public WorldItemInfo actualWorldItemInfo;
    ShopScroll shopScroll;
    List<GameObject> childList;
    public WorldSelectManager worldSelectManager;
    WorldItemInteraction actualWorldItemInteraction;

    CanvasGroup canvasGroup;

    GameManager gameManager;

    int choosedWorldID = 1;

    void Awake()
    {

        gameManager = FindObjectOfType<GameManager>();
        canvasGroup = GetComponent<CanvasGroup>();
        shopScroll = FindObjectOfType<ShopScroll>();

        childList = new List<GameObject>();
        worldSelectManager = FindObjectOfType<WorldSelectManager>();
        for (int i = 0; i < transform.childCount; i ++)
        {
            childList.Add(transform.GetChild(i).gameObject);
        }
        
    }



    // Update is called once per frame
    void Update()
    {
        WorldItemInteraction currentWorldInteraction = shopScroll.GetClosestItem().GetComponent<WorldItemInteraction>();
        // The info lookup runs only when the world changes; the null check covers the first frame.
        if (actualWorldItemInfo == null || currentWorldInteraction.worldID != actualWorldItemInfo.worldID)
        {

            actualWorldItemInfo = GameManager.WorldsInfo.GetWorldItemInfo(currentWorldInteraction.worldID);
            WorldItemInteraction item = worldSelectManager.GetWorldItemInteraction(actualWorldItemInfo.worldID);

            choosedWorldID = item.worldID;

        }

        holder.SetActive(Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated && actualWorldItemInfo.isBought);

        int rank = PlayerPrefsAdapter.GetWorldDistanceRank(choosedWorldID);
        // A rank below 1 hides the holder, overriding the SetActive just above.
        if (rank < 1 ) holder.SetActive(false);
        rankingText.text = RankingUpdater.PlaceInRanking(rank);
        Refresh();
    }



    void Refresh()
    {
        if (actualWorldItemInfo.isBought)
        {
            float sizeFactor = shopScroll.GetDistanceFactorOfClosestItem();
            // Lerp clamps to 0..1, so a factor of 0.5 gives alpha 0.75 and any factor up to one
            // third gives 1. Unbought worlds keep the last alpha.
            float rankingTransparencyAmount = Mathf.Lerp(0f, 1f, (1f - sizeFactor) * 1.5f);
            
            SetAlphaToChildren(rankingTransparencyAmount);
        }
    }



    void SetAlphaToChildren(float alpha)
    {
        canvasGroup.alpha = alpha;
    }

    public void OnRankingPressed()
    {
        gameManager.OnShowSpecificRankingPressed(actualWorldItemInfo.worldID);
    }
}
