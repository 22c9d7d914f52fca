// Stand-in for the Ixty session-log plugin: LogSessionEnd prints when the session ended.
using System;
using UnityEngine;

public static class Ixty
{
	public static void LogSessionEnd()
	{
		Debug.Log("Ixty: session ended at " + DateTime.UtcNow.ToString("u"));
	}
}
