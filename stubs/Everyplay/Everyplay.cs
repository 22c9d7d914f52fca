// Stand-in for the Everyplay replay SDK: recording is supported and its state is kept (recording,
// paused, metadata, last recording). ReadyForRecording(true) is raised to each listener as it is
// added. PlayLastRecording and Show print what would be shown.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public delegate void ReadyForRecordingDelegate(bool enabled);

	static bool s_Recording, s_Paused, s_HasRecording;
	static Dictionary<string, object> s_Metadata = new Dictionary<string, object>();

	/** The plugin is ready as soon as anyone listens, so each new listener hears it at once */
	public static event ReadyForRecordingDelegate ReadyForRecording
	{
		add { value(true); }
		remove { }
	}

	public static bool IsSupported() { return true; }
	public static bool IsRecording() { return s_Recording; }
	public static bool IsPaused() { return s_Paused; }

	public static void StartRecording()
	{
		s_Recording = true;
		s_Paused = false;
		s_Metadata.Clear();
	}

	public static void StopRecording()
	{
		if (s_Recording)
			s_HasRecording = true;
		s_Recording = false;
		s_Paused = false;
	}

	public static void PauseRecording() { if (s_Recording) s_Paused = true; }

	public static void ResumeRecording() { s_Paused = false; }

	public static void SetMetadata(string key, object value) { s_Metadata[key] = value; }

	public static void PlayLastRecording()
	{
		if (!s_HasRecording)
		{
			Debug.Log("Everyplay: no recording to play");
			return;
		}
		var parts = new List<string>();
		foreach (var pair in s_Metadata)
			parts.Add(pair.Key + "=" + pair.Value);
		Debug.Log("Everyplay: playing the last recording (" + string.Join(", ", parts) + ")");
	}

	public static void Show()
	{
		Debug.Log("Everyplay: showing the replay hub");
	}
}
