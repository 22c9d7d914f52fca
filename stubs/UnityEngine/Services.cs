// Stand-in for Unity's platform services: UnityEngine.Analytics.Analytics (records and prints each custom
// event), UnityEngine.Social (keeps and prints reported scores and achievement progress, answers success) and
// UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform (resetting clears the achievements).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		/** Last score reported to each leaderboard */
		public static readonly Dictionary<string, long> reportedScores = new Dictionary<string, long>();
		/** Last progress reported for each achievement */
		public static readonly Dictionary<string, double> reportedProgress = new Dictionary<string, double>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores[board] = score;
			Debug.Log("Social: score " + score + " on " + board);
			if (callback != null)
				callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reportedProgress[achievementID] = progress;
			Debug.Log("Social: achievement " + achievementID + " at " + progress);
			if (callback != null)
				callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ResetAllAchievements(Action<bool> callback)
		{
			Social.reportedProgress.Clear();
			if (callback != null)
				callback(true);
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/** Every custom event sent, in order */
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
			var parts = new List<string>();
			if (eventData != null)
				foreach (var pair in eventData)
					parts.Add(pair.Key + "=" + pair.Value);
			Debug.Log("Analytics: " + customEventName + " {" + string.Join(", ", parts) + "}");
		}
	}
}
