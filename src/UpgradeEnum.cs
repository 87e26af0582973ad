/// <summary>
/// Upgrade kinds; Energy is an alias that shares Battery's value, 0.
/// </summary>
public enum UpgradeEnum
{
	Battery,
	Coins,
	Magnet,
	Multiplier,
	Energy = Battery
}
