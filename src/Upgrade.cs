/*
 * Serialized upgrade definition holding level bounds and a base price, from which each level's
 * price is grown and rounded.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Upgrade {

    private const float PRICE_MULTIPLIER = 1.2f;

    [SerializeField]
    private UpgradeEnum type;
    public UpgradeEnum Type { get { return type; } }

    [SerializeField]
    private int maxValue;
    public int MaxValue { get { return maxValue; } }

    [SerializeField]
    private int minValue;
    public int MinValue { get { return minValue; } }

    [SerializeField]
    private int price;

    public int GetPrice(int level) {
        float calculatedPrice = price;

        // Each level costs 1.2 times the previous one; level minValue + 1 pays the base price.
        calculatedPrice *= Mathf.Pow(PRICE_MULTIPLIER, level - minValue - 1);

        // Rounds down to two significant digits, or to whole tens below 100. Base 1000 at level
        // minValue + 3 gives 1440, then 1400; 48 becomes 40.
        int exponent = (int)Mathf.Log10(calculatedPrice);
        if (exponent <= 0) {
            calculatedPrice = (int)calculatedPrice;
        }
        if (exponent == 1) {
            calculatedPrice = ((int)(calculatedPrice / Mathf.Pow(10, exponent))) * (Mathf.Pow(10, exponent));
        }
        else {
            calculatedPrice = ((int)(calculatedPrice / Mathf.Pow(10, (exponent - 1)))) * (Mathf.Pow(10, (exponent - 1)));
        }

        return (int)calculatedPrice;
    }

}
