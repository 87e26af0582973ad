/*
 * A screen of the menu system: it is open while its object is active. Show and Hide switch the
 * object at once and then call the given action.
 */
using System;
using UnityEngine;

public class MenuScreen : MonoBehaviour
{
	public enum TransitionDirection
	{
		Forward,
		Back
	}

	public bool IsOpen
	{
		get { return gameObject.activeSelf; }
	}

	public void Show(float time, TransitionDirection direction, Action onDone)
	{
		gameObject.SetActive(true);
		if (onDone != null)
			onDone();
	}

	public void Hide(float time, TransitionDirection direction, Action onDone)
	{
		gameObject.SetActive(false);
		if (onDone != null)
			onDone();
	}
}
