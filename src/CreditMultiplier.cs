/*
 * Shop item whose Apply switches on the credit multiplier through PowerupManager.
 */
using UnityEngine;

public class CreditMultiplier : ShopItem {

    [Tooltip("The factor to increase the value of collected credits by")]
    public float creditMultiplier = 2.0f;

    public override void Apply() {
        PowerupManager.SetCreditMultiplier();
    }

}
