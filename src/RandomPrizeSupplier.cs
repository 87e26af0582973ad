/*
 * Weighted random picker over the Prize components on this object's direct children. Refresh
 * rebuilds the list and lets each prize recompute its availability. Each draw raises every weight
 * to a power and sums the results. It then takes a random point in that total and walks the
 * cumulative sums to find the prize.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomPrizeSupplier : MonoBehaviour {
	private List<Prize> prizeList;
	private float totalSum;
	private float lastPower;
	[SerializeField] private float fakePower = 0.5f;

	private void OnEnable() {
	}

	public void Refresh() {
		prizeList = new List<Prize>();
		totalSum = 0;

		for(int i = 0; i < transform.childCount; i++) {
			var prize = transform.GetChild(i).GetComponent<Prize>();

			if(prize == null) {
				continue;
			}

			prize.Refresh();

			prizeList.Add(prize);
		}
	}

	private void CalculateTotalSum(float power) {
		if(lastPower == power) {
		}

		totalSum = 0;
		foreach(Prize prize in prizeList) {
			totalSum += GetFinalProbability(prize, power);
		}
		lastPower = power;
	}

	public Prize GetRandomPrize() {
		CalculateTotalSum(1);
		return GetPrize(1);
	}

	public Prize GetFakeRandomPrize() {
		CalculateTotalSum(fakePower);
		return GetPrize(fakePower);
	}

	private Prize GetPrize(float power) {
		float lottery = Random.Range(0, totalSum);

		float prev = 0;
		foreach(Prize prize in prizeList) {
			if(lottery <= prev + GetFinalProbability(prize, power)) {
				return prize;
			}
			else {
				prev += GetFinalProbability(prize, power);
			}
		}

		Debug.LogError("GetRandomPrize ERROR!");
		return null;
	}

	private float GetFinalProbability(Prize prize, float power) {
		// A power below 1 flattens the weights. At power 0.5, weights 0.81 and 0.01 become 0.9 and
		// 0.1, so the odds go from 81:1 to 9:1, and fake cards show rare prizes more often. Zero
		// stays zero.
		return Mathf.Pow(prize.GetProbablility(), power);
	}

}
