/*
 * Marks an energy spawn spot in the editor with a blue sphere of radius 5.
 */
using UnityEngine;


public class EnergySpawnPoint : MonoBehaviour 
{	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, 5);
	}
}
