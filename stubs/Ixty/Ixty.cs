// Stand-in for the Ixty session-log plugin: LogSessionEnd records (and prints) when the session ended.
using System;
using UnityEngine;

public static class Ixty
{
	public static DateTime? sessionEnd;

	public static void LogSessionEnd()
	{
		sessionEnd = DateTime.UtcNow;
		Debug.Log("Ixty: session ended at " + sessionEnd.Value.ToString("u"));
	}
}
