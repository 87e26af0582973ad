/*
 * Shows the coin pack sizes and the player's coin balance, and opens a result popup after a
 * purchase attempt. The pack labels are filled once in Awake from productDatabase. The balance is
 * re-read from GameManager.TotalCredits when the object is enabled and after every popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PremiumShop : MonoBehaviour
{
    public enum PremiumShopPopups
    {
        Error,
        Successful,
        Cancel
    }

    [SerializeField]
    private ProductDatabase productDatabase;

    [SerializeField]
    private GameObject errorPopup;

    [SerializeField]
    private GameObject successfulPopup;

    [SerializeField]
    private GameObject cancelPopup;

    [SerializeField]
    private Text coinsText;

	[SerializeField]
	private Text littlePackText;

	[SerializeField]
	private Text mediumPackText;

	[SerializeField]
	private Text bigPackText;

	[SerializeField]
	private Text megaPackText;

	/// <summary>
	/// Runs once, so the pack labels do not follow later changes in productDatabase.
	/// </summary>
	void Awake() {
		littlePackText.text = productDatabase.getCoinsAmount (ProductDatabase.CoinsPackagesEnum.Coins_Pack_1).ToString();
		mediumPackText.text = productDatabase.getCoinsAmount(ProductDatabase.CoinsPackagesEnum.Coins_Pack_2).ToString();
		bigPackText.text = productDatabase.getCoinsAmount(ProductDatabase.CoinsPackagesEnum.Coins_Pack_3).ToString();
		megaPackText.text = productDatabase.getCoinsAmount(ProductDatabase.CoinsPackagesEnum.Coins_Pack_4).ToString();	
	}

	public void OnEnable() {
		Refresh ();
	}

    /// <summary>
    /// Activates the popup for the given result without hiding the others, then refreshes the
    /// balance.
    /// </summary>
    public void ShopPopup(PremiumShopPopups type)
    {
        switch (type)
        {
            case PremiumShopPopups.Error:
                errorPopup.SetActive(true);
                break;
            case PremiumShopPopups.Successful:
                successfulPopup.SetActive(true);
                break;
            case PremiumShopPopups.Cancel:
                cancelPopup.SetActive(true);
                break;
        }

        Refresh();
    }

    public void Refresh()
    {
        coinsText.text = GameManager.TotalCredits.ToString();
    }
}
