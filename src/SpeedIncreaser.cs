/*
 * Multiplies the player's speed by increaseFactor and shows a message each time a section starts;
 * calls compound, so 1.1 applied twice gives 1.21 times the speed.
 */
using UnityEngine;

public class SpeedIncreaser : MonoBehaviour
{
    [Tooltip("Factor to increase the speed by")]
    public float increaseFactor = 1.1f;

    [Tooltip("Message to display")]
    public string message = "Speed Increased!";

    public void OnSectionStarted()
    {
        GameManager.Player.speed *= increaseFactor;
        GameManager.ShowInfo(message, 2.0f, 0.3f);
    }
}
