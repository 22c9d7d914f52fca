// Starts the game afresh for each test: a new data folder, the engine emptied, the host's scenes loaded.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestGame : IDisposable {
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected TestGame() {
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("http_proxy", null);
		Engine.Reset();
		IronSource.testAdAvailable = false;
		UnityEngine.Purchasing.UnityPurchasing.testPurchasesPaid = false;
		Social.reportedScores.Clear();
		Social.reportedProgress.Clear();
		UnityEngine.Analytics.Analytics.events.Clear();
		Firebase.Messaging.FirebaseMessaging.subscribedTopics.Clear();
		UnityEngine.Random.InitState(1);
		FreshStatics();
		Host.Start();
	}

	/** Ends the game and starts it again on the same saved data, as a second start of the program. */
	protected void Restart() {
		Engine.Broadcast("OnApplicationQuit");
		Engine.Reset();
		FreshStatics();
		Host.Start();
	}

	protected static void Run(params string[] commands) { foreach (string c in commands) Host.Run(c); }
	protected static GameObject Find(string path) { return GameObject.Find(path); }
	protected static T Only<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Single(); }
	protected static string Saved(string key) { return PersistedData.GetData(key); }
	protected static string TextOf(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
	protected static bool Shown(string path) { return Find(path.TrimEnd('/')) != null; }
	/** What the game and its stand-ins print while it plays. */
	protected static string Printed(Action play) {
		TextWriter was = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { play(); } finally { Console.SetOut(was); }
		return log.ToString();
	}
	protected static string Printed(params string[] commands) { return Printed(() => Run(commands)); }

	public void Dispose() {
		Assert.Empty(Engine.exceptions);
		Engine.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}

	/** A new start of the program has fresh statics: IAPManager lets go of the store it kept in a static, so it sets up anew. */
	protected static void FreshStatics() {
		typeof(IAPManager).GetField("m_StoreController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
	}
}
