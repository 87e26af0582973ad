// Stand-in for the Google Analytics V3 plug-in: LogEvent prints the event.
using System;
using System.Globalization;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	/// <summary>
	/// Nothing is sent to Google Analytics, unlike the plug-in, which dispatches a hit.
	/// </summary>
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Console.WriteLine("Analytics: " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, float value)
	{
		Console.WriteLine("Analytics: " + eventCategory + " " + eventAction + " " + eventLabel + " " + value.ToString(CultureInfo.InvariantCulture));
	}
}
