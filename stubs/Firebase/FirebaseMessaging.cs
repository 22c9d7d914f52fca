// Stand-in for Firebase Cloud Messaging: Subscribe and Unsubscribe keep the set of subscribed topics.
using System.Collections.Generic;

namespace Firebase.Messaging
{
	public static class FirebaseMessaging
	{
		public static readonly HashSet<string> subscribedTopics = new HashSet<string>();

		public static void Subscribe(string topic) { subscribedTopics.Add(topic); }

		public static void Unsubscribe(string topic) { subscribedTopics.Remove(topic); }
	}
}
