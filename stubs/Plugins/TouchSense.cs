// Stand-in for the TouchSense haptics plug-in: effects print a line.
using System;
using UnityEngine;

public class TouchSense : MonoBehaviour
{
	static TouchSense s_instance;

	public static TouchSense instance
	{
		get
		{
			if (s_instance == null)
				s_instance = new GameObject("TouchSense").AddComponent<TouchSense>();
			return s_instance;
		}
	}

	public void playBuiltinEffect(int effectId)
	{
		Console.WriteLine("Vibration: effect " + effectId);
	}

	public void stopPlayingBuiltinEffect()
	{
		Console.WriteLine("Vibration: stop");
	}
}
