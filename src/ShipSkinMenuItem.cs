/*
 * Shop entry for a ship skin. In Awake, a skin that is owned by default and not consumable gets a
 * count of 1, and a default-active skin is activated shortly after when IsAnyActivSkin returns
 * true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipSkinMenuItem : ShopMenuItem
{
    private ShipSkin skin;

    protected override void Awake()
    {
        base.Awake();
        
        skin = item as ShipSkin;
        if (item.ownByDefault && !item.isConsumable && skin)
        {
            item.Count = 1;
        }

        if (item.activeByDeafult && skin && skin.IsAnyActivSkin())
        {
            // The 0.01 s Invoke runs ActivateItem after Awake has finished.
            Invoke("ActivateItem", 0.01f);
        }
    }

    private void ActivateItem()
    {
        skin.OnActivated();
    }

    public override void UpdateStatus()
    {
        base.UpdateStatus();

        // Shows the active marker while this skin is the active one.
        if(skin && skin.IsActiveSkin())
        {
            isActive.gameObject.SetActive(true);
        }
    }
}
