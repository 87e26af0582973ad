/*
 * Stores a per-world distance rank in PlayerPrefs under a key of the world name plus DistanceRank,
 * using 1-based world ids.
 */
using UnityEngine;

public class PlayerPrefsAdapter : MonoBehaviour {

	public static string[] worldsDictionary=
	{
		"Cubus",
		"Desertum",
		"Sphaera"
	};
	private static string DISTANCE_RANK = "DistanceRank";

	public static int GetWorldDistanceRank(int worldID)
	{
		// worldID 1 reads the key CubusDistanceRank with default 0; ids outside 1..3 throw.
		return  PlayerPrefs.GetInt(worldsDictionary[worldID-1]+DISTANCE_RANK, 0);
	}

	public static void SetWorldDistanceRank(int worldID, int value)
	{
		PlayerPrefs.SetInt(worldsDictionary[worldID-1]+DISTANCE_RANK, value);
	}
}
