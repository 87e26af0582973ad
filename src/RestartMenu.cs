/*
 * The game-over screen: shows the run's distance, the world's record and the credit total.
 * TotalCointCounting counts the shown total up by an amount just won, over countingTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartMenu : MenuScreen
{
	public Text distanceText;
	public Text recordText;
	public Text creditsText;
	public float countingTime = 1f;

	private float shownCredits;
	private int targetCredits;
	private float countingSpeed;

	public void SetValues(int distance, int record)
	{
		distanceText.text = distance + "M";
		recordText.text = record + "M";
		shownCredits = targetCredits = GameManager.TotalCredits;
		creditsText.text = targetCredits.ToString();
	}

	/// <summary>
	/// The amount is already in TotalCredits; only the shown total moves.
	/// </summary>
	public void TotalCointCounting(int amount)
	{
		targetCredits += amount;
		countingSpeed = (targetCredits - shownCredits) / countingTime;
	}

	void Update()
	{
		if (shownCredits < targetCredits)
		{
			shownCredits = Mathf.Min(shownCredits + countingSpeed * Time.deltaTime, targetCredits);
			creditsText.text = ((int)shownCredits).ToString();
		}
	}
}
