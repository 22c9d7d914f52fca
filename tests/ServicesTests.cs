// Replays, the upsell pop-up, full-screen and interstitial ads, help, the coin burst, the FPS display
// and the menu's own motion, played through the host; the content server runs as a child process on a loopback port.
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

/** The content server (stubs/ContentServer) on a free loopback port, serving a folder the tests fill; one for the class, as the web client keeps the first proxy it is given. */
public sealed class ContentServerProcess : IDisposable {
	/// <summary>
	/// Each instance gets its own folder under the temp path; proxy is set once the server is
	/// listening.
	/// </summary>
	public readonly string www = Path.Combine(Path.GetTempPath(), "content-www-" + Guid.NewGuid().ToString("N")), proxy;
	readonly Process process;

	public ContentServerProcess() {
		Directory.CreateDirectory(www);
		// Binding port 0 lets the system choose a free port, which is read and then released for
		// the server to take.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// DOTNET_HOST_PATH names the dotnet host running the tests; without it, "dotnet" is looked
		// up on the path.
		var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true };
		// ArgumentList passes the server's dll, the port and the folder as separate arguments, so
		// paths with spaces need no quoting.
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "ContentServer.dll"), port.ToString(), www }) start.ArgumentList.Add(a);
		process = Process.Start(start);
		var ready = new ManualResetEventSlim();
		// Any line the server writes to standard output counts as the ready signal, which is
		// awaited for up to 30 s.
		process.OutputDataReceived += (s, e) => ready.Set();
		process.BeginOutputReadLine();
		Assert.True(ready.Wait(30000), "content server did not start");
		proxy = "http://127.0.0.1:" + port;
	}

	public void Dispose() {
		// WaitForExit makes sure the process has ended before its folder is deleted.
		process.Kill();
		process.WaitForExit();
		process.Dispose();
		Directory.Delete(www, true);
	}
}

/// <summary>
/// xunit builds the fixture once and passes it to every test instance of the class.
/// </summary>
public class ServicesTests : TestGame, IClassFixture<ContentServerProcess> {
	readonly ContentServerProcess server;
	public ServicesTests(ContentServerProcess server) { this.server = server; }

	/// <summary>
	/// Points into the game's own data folder for this test, where downloaded files are kept.
	/// </summary>
	string Data(string file) { return Path.Combine(dataPath, file); }
	string Web(string file) { return Path.Combine(server.www, file); }
	/// <summary>
	/// Writes the PNG of a blank texture; the tests tell icons apart by their sizes.
	/// </summary>
	static void Png(string path, int width, int height) { File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG()); }

	/** Fills the server's folder afresh (icon N is 10N pixels wide), points http_proxy at it and starts the game again. */
	void Online() {
		// Clearing first undoes the edits and deletions that earlier tests made to the shared
		// folder.
		foreach (string f in Directory.GetFiles(server.www)) File.Delete(f);
		// Fixture files come from the www folder beside the test binaries.
		foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "www"))) File.Copy(f, Web(Path.GetFileName(f)));
		for (int n = 1; n <= 3; n++) Png(Web("icon" + n + ".png"), 10 * n, 10);
		Environment.SetEnvironmentVariable("http_proxy", server.proxy);
		Restart();
	}

	/// <summary>
	/// Engine keeps its running coroutines in a private static field, and each Coroutine keeps what
	/// it waits on in a private field; both are read by reflection.
	/// </summary>
	static readonly FieldInfo coroutines = typeof(Engine).GetField("coroutines", BindingFlags.NonPublic | BindingFlags.Static);
	static readonly FieldInfo waitOn = typeof(Coroutine).GetField("waitOn", BindingFlags.NonPublic | BindingFlags.Instance);
	/** Runs frames until no coroutine of the game waits on a web request (they run on background tasks). */
	static void Downloaded() {
		var clock = Stopwatch.StartNew();
		// A coroutine whose waitOn is a WWW is still downloading.
		while (((IEnumerable)coroutines.GetValue(null)).Cast<object>().Any(c => waitOn.GetValue(c) is WWW)) {
			Assert.True(clock.ElapsedMilliseconds < 20000, "timed out");
			// The limit is 20 s of wall-clock time. Sleeping gives the background request time to
			// progress, and a short frame then lets finished coroutines resume.
			Thread.Sleep(5);
			Run("wait 0.02");
		}
	}
	/// <summary>
	/// Turns an absolute game time into a relative wait, so WaitTo(16) stops at t = 16 s however
	/// much time has already passed.
	/// </summary>
	static void WaitTo(float time) { Run("wait " + (time - Time.time).ToString(CultureInfo.InvariantCulture)); }


	/// <summary>
	/// On fresh data Play starts the tutorial; the two drags, the ready tap and the waits bring it
	/// to a live match.
	/// </summary>
	static void ToMatch() { Run("tap Play", "wait 2", "drag 0,-3 0,-1 0,1", "wait 3", "drag 0,-3 -1,-1.8 1,0", "wait 3", "tap I'm ready", "wait 5"); }
	/// <summary>
	/// One shot, then ten seconds to time-up, then play-on is declined and the game-over screen
	/// appears.
	/// </summary>
	static void ToGameOver() { Run("drag 0,-3 0,-1 0,1", "wait 10", "tap NoThanks", "wait 1"); }
	static string LastEvent() { return Analytics.events.Last().Key; }
	static Sprite SpriteOf(string path) { return Find(path).GetComponent<Image>().sprite; }
	static string UpsellText() { return TextOf("Canvas/Main Menu/Upsell/L_UpsellText"); }
	static Sprite UpsellIcon() { return SpriteOf("Canvas/Main Menu/Upsell/UpsellIcon"); }
	/** Asks for free coins with no video to show, so the offline ad comes up; returns what a click on it prints. */
	static string ClickOfflineAd() { Run("tap MoreButton", "tap ShopButton", "tap CoinsTab", "tap FreeCoins"); return Printed("tap Advert"); }
	/// <summary>
	/// FindObjectsOfType counts only active coins, leaving out inactive pooled ones.
	/// </summary>
	static int ActiveCoins() { return UnityEngine.Object.FindObjectsOfType<ScatteringCoins>().Length; }

	[Fact]
	public void RecordedMatchIsPausedStoppedWithTheScoreAndPlayedBack() {
		Restart();
		Run("tap MoreButton", "tap OptionsButton", "tap RecordingToggle", "tap OptionsBack");
		// The proxy gives the game a network, which a recording needs, as
		// MatchIsNotRecordedWithoutTheNetwork shows.
		Environment.SetEnvironmentVariable("http_proxy", server.proxy);
		ToMatch();
		Assert.True(Everyplay.IsRecording());
		// Pausing mid-match pauses the recording, and resuming resumes it.
		Run("drag 0,-3 0,-1 0,1", "wait 2", "tap PauseButton");
		Assert.True(Everyplay.IsPaused());
		Run("tap Resume");
		Assert.False(Everyplay.IsPaused());
		Run("wait 8", "tap NoThanks", "wait 1");
		// The replay carries the match's goal count as metadata.
		Assert.Contains("Everyplay: playing the last recording (player_goals=1)", Printed("tap Replay", "wait 0.5"));
		Assert.False(Everyplay.IsRecording());
		Assert.Contains("Everyplay: showing the replay hub", Printed("tap GameOverHome", "tap WatchReplays"));
	}

	[Fact]
	public void UpsellShowsDownloadedPromotionsInTurnAndOpensTheClickedOne() {
		Online();
		// The downloads finish before the timed checks of the pop-up.
		Downloaded();
		CanvasGroup popUp = Find("Canvas/Main Menu/Upsell").GetComponent<CanvasGroup>();
		// At t = 16 s the pop-up shows a downloaded promotion with the 20-pixel icon2.
		WaitTo(16);
		Assert.Equal("RACE IN RALLY DASH", TextOf("Canvas/Main Menu/Upsell/L_UpsellText"));
		Assert.Equal(20, SpriteOf("Canvas/Main Menu/Upsell/UpsellIcon").texture.width);
		Assert.Equal(1f, popUp.alpha);
		// By t = 30 s it has faded out, and at t = 41 s the next promotion shows with the 30-pixel
		// icon3.
		WaitTo(30);
		Assert.Equal(0f, popUp.alpha);
		WaitTo(41);
		Assert.Equal("JUMP WITH SPACE HOPPER", TextOf("Canvas/Main Menu/Upsell/L_UpsellText"));
		Assert.Equal(30, SpriteOf("Canvas/Main Menu/Upsell/UpsellIcon").texture.width);
		Assert.Contains("[open] https://apps.example/android/space-hopper", Printed("tap UpsellButton"));
		Assert.Equal("upsell.3.pessed", LastEvent());
		// The downloaded list is kept in the data folder.
		Assert.Contains("\"icon\": \"icon3\"", File.ReadAllText(Data("upsell.json")));
	}

	[Fact]
	public void OfflineAdShowsTheDownloadedAdvertTenSecondsThenContinueGrantsTheCoins() {
		Online();
		Downloaded();
		// Asking for free coins with no video ad shows the offline ad; the checks run 3.5 s into
		// it.
		Run("tap MoreButton", "tap ShopButton", "tap CoinsTab", "tap FreeCoins", "wait 3.5");
		Assert.Equal(48, SpriteOf("OfflineAd Canvas/Advert").texture.height);
		Assert.Equal("6", TextOf("OfflineAd Canvas/TimerHolder/Countdown"));
		// 3.5 of 10 seconds gives a fill of 0.35.
		Assert.Equal(0.35f, Find("OfflineAd Canvas/TimerHolder/Timer").GetComponent<Image>().fillAmount, 2);
		Assert.Contains("[open] https://apps.example/android/rally-dash", Printed("tap Advert"));
		Assert.Equal("OfflineAd.pessed", LastEvent());
		// At 9.5 s the continue button is still absent; it appears by 10 s.
		Run("wait 6");
		Assert.Null(Find("OfflineAd Canvas/ContinueBtn"));
		Run("wait 0.5", "tap ContinueBtn");
		Assert.Equal("50", Saved("CurrentCoins"));
		// Continuing grants 50 coins and destroys the ad canvas.
		Assert.Null(Find("OfflineAd Canvas"));
	}

	[Fact]
	public void GoingHomeAfterAMatchShowsAnInterstitialOrTheOfflineAdInItsPlace() {
		Environment.SetEnvironmentVariable("http_proxy", server.proxy);
		ToMatch();
		// The free play-on shows the offline ad, and continuing after 10.1 s resumes the match.
		Run("wait 6", "tap PlayOnFree", "wait 10.1", "tap ContinueBtn");
		ToGameOver();
		// The coins are noted before going home, to show that the ad there grants none.
		string coins = Saved("CurrentCoins");
		Run("tap GameOverHome", "wait 0.1");
		Assert.NotNull(Find("OfflineAd Canvas"));
		Run("wait 10", "tap ContinueBtn");
		Assert.Null(Find("OfflineAd Canvas"));
		Assert.Equal(coins, Saved("CurrentCoins"));
	}

	[Fact]
	public void OptionsOpenTheFaqAndTheContactForm() {
		string shown = Printed("tap MoreButton", "tap OptionsButton", "tap HelpButton", "tap ContactButton");
		Assert.Contains("[support] FAQ shown", shown);
		Assert.Contains("[support] contact form shown", shown);
	}

	[Fact]
	public void RewardCoinsFlyToTheCoinBarWhichCountsUpAndShowsTheDoubler() {
		// With a video ad available, free coins are granted at once, and paid purchases succeed.
		IronSource.testAdAvailable = true;
		UnityEngine.Purchasing.UnityPurchasing.testPurchasesPaid = true;
		Run("tap MoreButton", "tap ShopButton", "tap CoinsTab");
		Assert.Null(Find("Canvas/CoinHolder/Doubler"));
		Run("tap FreeCoins");
		// Ten coins fly to the bar while the label still shows 0. After 2 s they have landed, the
		// label reads 50 and the bar's animator plays GrowShrink.
		Assert.Equal(10, ActiveCoins());
		Assert.Equal("0", TextOf("Canvas/CoinHolder/L_Coins"));
		Run("wait 2");
		Assert.Equal(0, ActiveCoins());
		Assert.Equal("50", TextOf("Canvas/CoinHolder/L_Coins"));
		Assert.Equal("GrowShrink", Find("Canvas/CoinHolder").GetComponent<Animator>().currentState);
		Run("tap BuyDoubler", "wait 0.1");
		// The doubler icon is created only once the doubler is bought.
		Assert.NotNull(Find("Canvas/CoinHolder/Doubler"));
	}

	[Fact]
	public void FpsDisplayShowsFrameTimeAndRate() {
		Run("wait 3");
		// 60 fps is 1000/60 = 16.7 ms per frame.
		Assert.Equal(new[] { "16.7 ms (60 fps)" }, GUI.labels);
	}

	[Fact]
	public void MenuFadesPulsesSlidesScrollsAndHidesOtherPlatformItems() {
		CanvasGroup logo = Find("Canvas/Main Menu/Logo").GetComponent<CanvasGroup>();
		Transform play = Find("Canvas/Main Menu/Play").transform;
		// The logo starts transparent and has faded in by 4 s.
		Assert.Equal(0f, logo.alpha);
		Run("wait 4");
		Assert.Equal(1f, logo.alpha);
		Assert.Equal(1f, play.localScale.x);
		WaitTo(5.25f);
		// At t = 5.25 s the play button is mid-pulse, scaled between 1.03 and 1.1.
		Assert.InRange(play.localScale.x, 1.03f, 1.1f);
		// Two more visits make the third menu visit, where the replay button appears and slides
		// in.
		Run("tap Play", "wait 1", "pause", "tap Home", "tap Play", "wait 1", "pause", "tap Home");
		Transform replays = Find("Canvas/Main Menu/WatchReplays").transform;
		// Just after going home the button is still sliding; it then rests at x 250.
		Assert.InRange(replays.localPosition.x, 300f, 550f);
		Run("wait 3");
		Assert.Equal(250f, replays.localPosition.x);
		Run("tap MoreButton", "tap OptionsButton");
		Assert.NotNull(Find("Canvas/Options/HelpButton"));
		// The options screen keeps the help button and drops the achievement-clearing button on
		// this platform.
		Assert.Null(Find("Canvas/Options/ClearAchievements"));
		Run("tap OptionsBack", "tap StatsButton", "wait 4.1");
		// A stat label wider than its row has scrolled left, while a short one stays at 0.
		Assert.True(Find("Canvas/Stats/Row_AverageMatchCoins/L_AverageMatchCoins").transform.localPosition.x < 0);
		Assert.Equal(0f, Find("Canvas/Stats/Row_HighScore/L_HighScore").transform.localPosition.x);
	}

	[Fact]
	public void MatchIsNotRecordedWithoutTheNetwork() {
		// Stops any recording still running, so the check below sees only this match.
		Everyplay.StopRecording();
		Run("tap MoreButton", "tap OptionsButton", "tap RecordingToggle", "tap OptionsBack");
		// With no proxy set, the game has no network, so there is no recording and no replay
		// button.
		ToMatch();
		Assert.False(Everyplay.IsRecording());
		ToGameOver();
		Assert.Null(Find("Canvas/Game Over/Replay"));
	}

	[Fact]
	public void UpsellTakesAFreshFileElseTheCachedOneElseTheScenesLocalAds() {
		WaitTo(16);
		// With no network the scene's local promotions show: first RATE US with its own sprite,
		// then MORE GAMES.
		Assert.Equal("RATE US", UpsellText());
		Assert.Equal("Upsell 1", UpsellIcon().name);
		WaitTo(41);
		Assert.Equal("MORE GAMES", UpsellText());
		Environment.SetEnvironmentVariable("http_proxy", server.proxy);
		// A missing file and a reply with no usable entries both leave the local promotions in
		// place.
		foreach (string reply in new[] { null, "{\"fr\": []}" }) {
			File.Delete(Web("upsell.json"));
			if (reply != null) File.WriteAllText(Web("upsell.json"), reply);
			Restart();
			Downloaded();
			WaitTo(16);
			Assert.Equal("RATE US", UpsellText());
		}
		Online();
		Downloaded();
		// The served text and icon2 change while the file's write time is restored. Both with the
		// network and without it, the cached promotion and the 20-pixel icon still show.
		DateTime stamp = File.GetLastWriteTimeUtc(Web("upsell.json"));
		File.WriteAllText(Web("upsell.json"), File.ReadAllText(Web("upsell.json")).Replace("Rally Dash", "Kart Rush"));
		File.SetLastWriteTimeUtc(Web("upsell.json"), stamp);
		Png(Web("icon2.png"), 99, 10);
		foreach (string proxy in new[] { server.proxy, null }) {
			Environment.SetEnvironmentVariable("http_proxy", proxy);
			Restart();
			Downloaded();
			WaitTo(16);
			Assert.Equal("RACE IN RALLY DASH", UpsellText());
			Assert.Equal(20, UpsellIcon().texture.width);
		}
		// A later write time makes the edited text and the 99-pixel icon2 replace the cached ones.
		File.SetLastWriteTimeUtc(Web("upsell.json"), stamp.AddHours(1));
		Environment.SetEnvironmentVariable("http_proxy", server.proxy);
		Restart();
		Downloaded();
		WaitTo(16);
		Assert.Equal("RACE IN KART RUSH", UpsellText());
		Assert.Equal(99, UpsellIcon().texture.width);
	}

	[Fact]
	public void FullScreenAdIsReadFromWhatWasKeptWhenNothingNewIsServed() {
		Online();
		Downloaded();
		// With the advert image gone from the server, the kept copy still shows at 48 pixels high.
		File.Delete(Web("advert1.jpg"));
		Restart();
		Downloaded();
		Assert.Contains("[open] https://apps.example/android/rally-dash", ClickOfflineAd());
		Assert.Equal(48, SpriteOf("OfflineAd Canvas/Advert").texture.height);
		// With the advert list gone too, the kept list and image are used.
		File.Delete(Web("fullscreenads.json"));
		Restart();
		Downloaded();
		Assert.Contains("[open] https://apps.example/android/rally-dash", ClickOfflineAd());
		Assert.Equal(48, SpriteOf("OfflineAd Canvas/Advert").texture.height);
		// With no network, the scene's built-in advert is shown even though copies were kept.
		Environment.SetEnvironmentVariable("http_proxy", null);
		Restart();
		Assert.Contains("[open] https://apps.example/android/developer", ClickOfflineAd());
		Assert.Equal("Advert", SpriteOf("OfflineAd Canvas/Advert").name);
	}

	[Fact]
	public void NoInterstitialWithoutTheNetworkNorOnceAdsAreBoughtOff() {
		// Without a proxy there is no network, so going home shows no ad.
		ToMatch();
		ToGameOver();
		Run("tap GameOverHome", "wait 0.1");
		Assert.Null(Find("OfflineAd Canvas"));
		Environment.SetEnvironmentVariable("http_proxy", server.proxy);
		UnityEngine.Purchasing.UnityPurchasing.testPurchasesPaid = true;
		// A paid play-on turns ads off, so going home after the next match shows no ad.
		Run("tap Play", "wait 7", "tap PlayOn", "wait 1");
		Assert.Equal("false", Saved("ALLOW_ADS"));
		Run("wait 10", "tap NoThanks", "wait 1", "tap GameOverHome", "wait 0.1");
		Assert.Null(Find("OfflineAd Canvas"));
	}

	[Fact]
	public void CountUpWaitsForTheFirstCoinAndABusyPoolGrows() {
		UnityEngine.Purchasing.UnityPurchasing.testPurchasesPaid = true;
		Run("tap MoreButton", "tap ShopButton", "tap CoinsTab", "tap BuyGloveOfCoins", "tap BuyBootOfCoins");
		Assert.Equal(20, ActiveCoins());
		Run("wait 0.15");
		// The count-up waits for the first coin to land: at 0.15 s the label still shows the first
		// pack's 250, by 1 s it is partway, and by 3 s it reads 1000.
		Assert.Equal("250", TextOf("Canvas/CoinHolder/L_Coins"));
		Run("wait 0.85");
		Assert.InRange(int.Parse(TextOf("Canvas/CoinHolder/L_Coins")), 251, 999);
		Run("wait 2");
		Assert.Equal("1000", TextOf("Canvas/CoinHolder/L_Coins"));
		Run("tap BuyTrophyOfCoins");
		// The third burst has 10 active coins, while 20 coin objects exist in all when inactive
		// ones are counted, so the pool grew for the two busy bursts and is reused.
		Assert.Equal(10, ActiveCoins());
		Assert.Equal(20, Resources.FindObjectsOfTypeAll(typeof(ScatteringCoins)).Length);
	}

	[Fact]
	public void LongStatLabelScrollsByItsOverflowAndBackAndResetsWhenClosed() {
		Run("tap MoreButton", "tap StatsButton", "wait 4.1");
		Transform label = Find("Canvas/Stats/Row_TotalTimePlayed/L_TotalTimePlayed").transform;
		// The long label starts scrolled left by its overflow of 110 units, returns to 0 over 3 s,
		// then goes back again.
		Assert.Equal(-110f, label.localPosition.x, 1);
		Run("wait 3");
		Assert.Equal(0f, label.localPosition.x, 1);
		Run("wait 3");
		Assert.Equal(-110f, label.localPosition.x, 1);
		Run("tap StatsBack");
		// Closing the stats screen puts the label back at 0.
		Assert.Equal(0f, label.localPosition.x);
	}
}
