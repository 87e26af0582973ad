using UnityEngine;
using System;

/// <summary>
/// Pickup definition with the range its upgrade multiplier is scaled to.
/// </summary>
[Serializable]
class PowerUpMultiplierDefinition : Pickup
{
    [SerializeField] private float minValue;
    [SerializeField] private float maxValue;

    public float MinValue
    {
        get { return minValue; }
    }

    public float MaxValue
    {
        get { return maxValue; }
    }
}
