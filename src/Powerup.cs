/*
 * Abstract base for collectable powerup effects. It holds the pulse colour, sound clip and message
 * used on collection, and subclasses supply the apply and cancel behaviour.
 */
using UnityEngine;

public abstract class Powerup : MonoBehaviour
{

    public Color planePulseColor;

    [Tooltip("An audioclip to play when the powerup is collected")]
    public AudioClip collectedSfx;

    [Tooltip("A message to display when the powerup is collected")]
    public string infoText;

    public abstract void ApplyPowerup();

    public abstract void Cancel();
}
