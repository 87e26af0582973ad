/*
 * Exposes one inspector flag on a component whose OnEnable runs no code.
 */
using UnityEngine;

public class IOSGraphicsDeactivate : MonoBehaviour 
{
	public bool m_destroyGameObject;

	void OnEnable()
	{
	}
}
