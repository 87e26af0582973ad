/*
 * Coin prize: applying it adds the configured amount to the game's total credits.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsPrize : Prize {
	public override void ApplyPrize() {
		GameManager.TotalCredits += ammount;
	}

	public override PrizeTypeEnum GetPrizeTypeEnum() {
		return PrizeTypeEnum.coin;
	}
}
