/// <summary>
/// Ship ids, numbered 0, 1 and 2 in declaration order.
/// </summary>
public enum ShipEnum
{
	FirstShip = 0,
	SecondShip,
	SaltSHAKER
}
