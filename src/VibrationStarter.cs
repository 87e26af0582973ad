/*
 * Holds an inspector vibration ID, a provider reference and a started flag.
 */
using UnityEngine;

public class VibrationStarter : MonoBehaviour
{
    [SerializeField]
    private int vibrationID;
    private IsReadyAble vibrationProvider;
    private bool startedVibrations;
}
