/*
 * Keeps the MenuScreens among its children by object name. Show opens a screen, hiding the current
 * one unless it is kept open under the new one, and remembers it for GoBack; ExitAll closes every
 * open screen and forgets the way back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuSystem : MonoBehaviour
{
	private Dictionary<string, MenuScreen> m_screens = new Dictionary<string, MenuScreen>();
	private List<MenuScreen> m_history = new List<MenuScreen>();
	private MenuScreen m_current;

	public MenuScreen p_current
	{
		get { return m_current; }
	}

	void Awake()
	{
		foreach (MenuScreen screen in GetComponentsInChildren<MenuScreen>(true))
			m_screens[screen.gameObject.name] = screen;
	}

	public MenuScreen GetScreen(string name)
	{
		MenuScreen screen;
		m_screens.TryGetValue(name, out screen);
		return screen;
	}

	public void Show(string name, bool keepCurrent)
	{
		MenuScreen screen = GetScreen(name);
		if (screen == m_current)
			return;
		if (m_current != null)
		{
			m_history.Add(m_current);
			if (!keepCurrent)
				m_current.Hide(0f, MenuScreen.TransitionDirection.Forward, null);
		}
		m_current = screen;
		screen.Show(0f, MenuScreen.TransitionDirection.Forward, null);
	}

	public void GoBack(float time, Action onDone)
	{
		if (m_history.Count == 0)
			return;
		MenuScreen previous = m_history[m_history.Count - 1];
		m_history.RemoveAt(m_history.Count - 1);
		m_current.Hide(time, MenuScreen.TransitionDirection.Back, null);
		m_current = previous;
		previous.Show(time, MenuScreen.TransitionDirection.Back, onDone);
	}

	/// <summary>
	/// Closes screens only while they are open, so calling it every frame does nothing more.
	/// </summary>
	public void ExitAll(float time)
	{
		foreach (MenuScreen screen in m_screens.Values)
		{
			if (screen.IsOpen)
				screen.Hide(time, MenuScreen.TransitionDirection.Back, null);
		}
		m_history.Clear();
		m_current = null;
	}
}
