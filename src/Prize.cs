/*
 * Base prize: holds the inspector-set name, amount, weight, icon and sound, and returns them
 * through virtual getters that subclasses override. ApplyPrize and Refresh do nothing by default.
 * The weight is relative: RandomPrizeSupplier sums all weights rather than reading it as a
 * fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Prize : MonoBehaviour, IWinnable {
	[SerializeField] private string name;
	[SerializeField] protected int ammount;
	[SerializeField] protected float probablility;
	[SerializeField] private Sprite iconSprite;
	[SerializeField] private AudioClip audioClip;

	public enum PrizeTypeEnum { coin, world, ship};

	public virtual float GetProbablility() {
		return probablility;
	}

	public virtual Sprite GetIconSprite() {
		return iconSprite;
	}

	public virtual string GetName() {
		return name;
	}

	public virtual int GetAmmount() {
		return ammount;
	}

	public virtual AudioClip GetAudioClip() {
		return audioClip;
	}

	public virtual string GetAmmountAsString() {
		// Amounts of 0 or 1 show no number on the card.
		return ammount > 1 ? ammount.ToString() : string.Empty;
	}

	public virtual void ApplyPrize() {
	}

	public virtual void Refresh() {
	}

	public virtual PrizeTypeEnum GetPrizeTypeEnum() {
		return PrizeTypeEnum.coin;
	}
}
