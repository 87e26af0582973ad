/*
 * Tells a tap from a swipe on the world carousel. A release within tolerateDistance pixels of the
 * press counts as a tap: on the centred item it calls that item's Clicked, and on another item it
 * makes ShopScroll snap to that one.
 */
using UnityEngine;

public class ButtonScrollableAxisX : MonoBehaviour
{
    public float tolerateDistance;

    Vector2 startPos;
    Vector2 endPos;

    ShopScroll shopScroll;

    void Start()
    {
        shopScroll = GetComponent<ShopScroll>();
        // Scales the tolerance with screen width, so a tolerance of 20 becomes 40 on a screen
        // twice the reference width.
        tolerateDistance *= (Screen.width / GameManager.ReferenceResoultion.x);
    }

    public void StartDrag()
    {
        startPos = Input.mousePosition;
    }
    public void EndDrag()
    {
        endPos = Input.mousePosition;
        float distance = Mathf.Abs(startPos.x - endPos.x);

        if (distance < tolerateDistance)
        {
            WorldItemInteraction item = shopScroll.GetClosestItem().GetComponent<WorldItemInteraction>();
            if (GetRectBounds(item.GetComponent<RectTransform>()).Contains(endPos))
            {
                item.Clicked();
            }
            else
            {
                foreach (RectTransform rt in shopScroll.GetItemList())
                {
                    if (GetRectBounds(rt).Contains(endPos))
                    {
                        shopScroll.SetSnapTarget(rt);
                        return;
                    }
                }
            }
        }
    }

    Bounds GetRectBounds(RectTransform rectTransform)
    {
        return new Bounds(rectTransform.position, rectTransform.sizeDelta);
    }
}
