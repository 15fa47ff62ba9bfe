// Stands in for the Google Analytics plugin's GoogleAnalyticsV3 component: sessions and events are
// printed instead of sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession()
	{
		Console.WriteLine("[GA] session started");
	}

	public void StopSession()
	{
		Console.WriteLine("[GA] session stopped");
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Console.WriteLine("[GA] event " + category + " / " + action + " / " + label + " / " + value);
	}
}
