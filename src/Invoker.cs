using UnityEngine;
using System.Collections.Generic;

public delegate void Invokable();

// Runs each callback once after its delay on unscaled time, so it also fires while the game is paused.
public class Invoker : MonoBehaviour
{
	private static Invoker s_instance;

	private List<Invokable> m_callbacks = new List<Invokable>();
	private List<float> m_delays = new List<float>();

	public static void InvokeDelayed(Invokable callback, float delay)
	{
		if (s_instance == null)
			s_instance = new GameObject("Invoker").AddComponent<Invoker>();

		s_instance.m_callbacks.Add(callback);
		s_instance.m_delays.Add(delay);
	}

	void Update()
	{
		for (int i = 0; i < m_callbacks.Count; )
		{
			m_delays[i] -= Time.unscaledDeltaTime;
			if (m_delays[i] > 0.0f)
			{
				i++;
				continue;
			}

			Invokable callback = m_callbacks[i];
			m_callbacks.RemoveAt(i);
			m_delays.RemoveAt(i);
			callback();
		}
	}
}
