/// <summary>
/// Four directions, numbered 0 to 3 in declaration order.
/// </summary>
public enum Directions
{
	left,
	right,
	forward,
	back
}
