/*
 * Treats a press and release close together as a click and snaps the rounded scroll to the release
 * point, unless that point lies in a rect from ignoreList.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(ScrollAreaManager))]

/// <summary>
/// Detects clicks on the scroll area and snaps the scroll to the clicked position.
/// </summary>
public class ScrollAreaInput : MonoBehaviour {
	Canvas canvas;
	ScrollAreaManager 	manager;
	RoundedScroll		roundedScroll;

	public	List<RectTransform> ignoreList;
	public  float clickMaxOffset = 10;

	Vector2 startPosition;
	Vector2 endPosition;
	void Awake () {
		canvas 			= GameObject.FindObjectOfType<Canvas>();
		manager 		= GetComponent<ScrollAreaManager>();
		roundedScroll 	= GameObject.FindObjectOfType<RoundedScroll>();
	}

	void Update () {
		// Positions come from the manager's GetPosition, which reads the mouse directly, so the
		// release frame still gets a real point.
		if (manager.GetInputStarted()) {
			startPosition = manager.GetPosition();
		}
		if (manager.GetInputEnded()) {
			endPosition = manager.GetPosition();
			CheckItemClicked();
		}
	}

	void CheckItemClicked()
	{
		// The threshold scales by reference DPI over screen DPI, using the reference when DPI is
		// unknown. With 10, a reference of 160 and a screen of 320, the limit is 5 pixels.
		if (Vector2.Distance(startPosition, endPosition) < clickMaxOffset * (GameManager.ReferenceDPI/(Screen.dpi!=0 ? Screen.dpi:GameManager.ReferenceDPI)))
		{
			ItemClicked();
		}
	}

	void ItemClicked() {
		if (IntersectsIgnoreArea()) {
			return;
		}
		roundedScroll.SetSnapTarget(endPosition);
	}

	bool IntersectsIgnoreArea() {
		bool intersects = false;
		foreach (RectTransform rect in ignoreList) {
			if(RectTransformUtility.RectangleContainsScreenPoint(rect,endPosition,canvas.worldCamera))
			{
				intersects = true;
				return intersects;

			}
		}
		return intersects;
	}
}
