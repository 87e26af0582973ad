/// <summary>
/// Product types and currencies; E_FailReason and E_UpdateReason are what IProductEvents callbacks
/// report.
/// </summary>
public enum E_ProductType
{
	Consumable,
	NonConsumable,
	Leveled
}

public enum E_Currency
{
	Money,
	Coins
}

public enum E_FailReason
{
	NoMoney,
	NonConsumableAlreadyPurchased,
	LeveledMax
}

public enum E_UpdateReason
{
	Update,
	BoughtCoins,
	BoughtMoney
}
