public enum ControllerButtons
{
	LAS_BUTTON,
	RAS_BUTTON,
	BUTX,
	BUTY,
	BUTA,
	BUTB,
	UP,
	DOWN,
	LEFT,
	RIGHT,
	LEFTTOP,
	RIGHTTOP,
	PAUSE
}

public enum ControllerAnalogs
{
	LEFTX,
	LEFTY,
	RIGHTX,
	RIGHTY,
	LEFTTRIGGER,
	RIGHTTRIGGER
}

// A struct, so that copying a packet copies its values (PadController keeps the previous frame's).
public struct ControllerPacket
{
	public bool leftAsDown, rightAsDown, butX, butY, butA, butB, up, down, left, right, leftTop, rightTop, pause;
	public float leftStickX, leftStickY, rightStickX, rightStickY, leftTrigger, rightTrigger;
}
