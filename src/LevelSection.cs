using UnityEngine;

// A run of Length rows under a LevelInfo; each row uses the next of blocks in turn.
public class LevelSection : MonoBehaviour
{
	public int Length = 1;
	public BlockDetails[] blocks;

	private float m_rows;
	private BlockDetails m_block;
	private float m_offsetX;

	public PowerupSpawner PowerUpSpawner
	{
		get { return GetComponentInChildren<PowerupSpawner>(); }
	}

	public void Reset()
	{
		m_rows = 0.0f;
		m_offsetX = 0.0f;
	}

	public void StartNewBlockRow(float rows)
	{
		if (m_rows == 0.0f)
			SendMessage("OnSectionStarted", SendMessageOptions.DontRequireReceiver);

		m_block = blocks[(int)m_rows % blocks.Length];
		m_rows += rows;
	}

	// Snaps the row's middle to the previous row's columns, in steps of the width divided by tiling.
	public void SetTiling(int tiling, float lastMiddleX, float playerX)
	{
		float step = GetBlockWidth() / tiling;
		m_offsetX = lastMiddleX + Mathf.Round((playerX - lastMiddleX) / step) * step - playerX;
	}

	public int GetBlockID()
	{
		return m_block.id;
	}

	public float GetBlockWidth()
	{
		return m_block.GetWidth();
	}

	public float GetBlockLength()
	{
		return m_block.GetLength();
	}

	public Vector3 GetNextBlockPosition(float x, float z)
	{
		return new Vector3(x + m_offsetX, 0.0f, z);
	}

	public bool IsCompleted()
	{
		return m_rows >= Length;
	}
}
