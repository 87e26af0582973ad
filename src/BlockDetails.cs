using UnityEngine;

// Sits on the root of each course piece; ids 990 and up are the levels' empty planes.
public class BlockDetails : MonoBehaviour
{
	public int id;
	public float width;
	public float length;

	public float GetLength()
	{
		return length;
	}

	public float GetWidth()
	{
		return width;
	}
}
