/*
 * Holds references to three scene objects (shields, avoiders and a pickup magnet) and has no
 * behaviour of its own.
 */
using UnityEngine;

public class AvoidShieldActivator : MonoBehaviour
{
	public GameObject shields;
	public GameObject avoiders;
	public GameObject pickupMagnet;
}
