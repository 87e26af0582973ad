/*
 * References to one strip card's bounds, icon, name and amount widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeItemInteraction : MonoBehaviour{

	public RectTransform bounds;
	public Image iconImage;
	public Text nameText;
	public Text ammountText;
}
