// Menu, stats, team select, shop, free coins, settings, share and rate, achievements.
using System;
using System.Globalization;
using System.Linq;
using striker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test runs on the fresh data folder and engine that TestGame sets up, drives the game with
/// Run commands, and then reads back scene objects, label texts and saved keys.
/// </summary>
public class MenuTests : TestGame {
	/// <summary>
	/// Paths end in a slash so child names can be appended. Shown trims that slash, which lets
	/// Shown(Panel) test the panel object itself.
	/// </summary>
	const string Main = "Canvas/Main Menu/", Shop = "Canvas/Shop/", Teams = Shop + "TeamPanel/", Coins = Shop + "CoinPanel/", Panel = Teams + "PurchasePanel/";

	static void Save(string key, string value) { PersistedData.SetData(key, value); }
	/// <summary>
	/// Pairs are separated by spaces and split at '='. Empty entries are dropped, so SaveAll("")
	/// saves nothing and "TotalCoins=" saves an empty value. A pair without '=' throws, and a value
	/// cannot hold a space.
	/// </summary>
	static void SaveAll(string pairs) { foreach (string p in pairs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Save(p.Split('=')[0], p.Split('=')[1]); }
	/// <summary>
	/// The first wait lets the menu items slide out before one is tapped; the second lets the
	/// opened screen finish appearing.
	/// </summary>
	static void Open(string item) { Run("tap MoreButton", "wait 1", "tap " + item, "wait 1.5"); }
	/// <summary>
	/// Each page is a drag of -1.5625 world units, so a positive count drags left and moves
	/// forward. Swipe(4) sends "drag 0,0 -6.25,0" and Swipe(-1) sends "drag 0,0 1.5625,0". The
	/// invariant culture keeps a '.' decimal point whatever the machine's locale.
	/// </summary>
	static void Swipe(int pages) { Run("drag 0,0 " + (-1.5625f * pages).ToString(CultureInfo.InvariantCulture) + ",0", "wait 1.5"); }
	/// <summary>
	/// Polls in steps of 0.25 s of game time for at most 80 steps, 20 s in all, then fails with the
	/// path as the message.
	/// </summary>
	static void WaitFor(string path) { for (int i = 0; i < 80 && !Shown(path); i++) Run("wait 0.25"); Assert.True(Shown(path), path); }
	/// <summary>
	/// With the tutorial marked as played, Play goes straight into a match, which runs until the
	/// time-up screen.
	/// </summary>
	static void Match() { Save("PlayedTutorial", "true"); Run("tap Play"); WaitFor("Canvas/Time-Up"); }
	/// <summary>
	/// The '#' prefix puts the hex digits in the form the HTML colour parser reads.
	/// </summary>
	static Color Hex(string hex) { ColorUtility.TryParseHtmlString("#" + hex, out Color c); return c; }
	/// <summary>
	/// Reads texel (index, 0) from the main texture of the object's sprite material; the tests
	/// compare these texels with the selected teams' colours.
	/// </summary>
	static Color Swap(string path, int index) { return ((Texture2D)Find(path).GetComponent<SpriteRenderer>().material.mainTexture).GetPixel(index, 0); }
	/// <summary>
	/// Each stat row is named Row_&lt;name&gt; and holds a label of the same name.
	/// </summary>
	static string Stat(string name) { return TextOf("Canvas/Stats/Row_" + name + "/" + name); }

	[Fact]
	public void MainMenuShowsSavedBestCoinsMedalsAndVersionAndStartsMusic() {
		// Fresh data has no best score, so its label is absent.
		Assert.False(Shown(Main + "L_HighScore"));
		SaveAll("HighScore=12 CurrentCoins=340 SilverMedals=2");
		// The saved values are loaded by restarting the game.
		Restart();
		Assert.Equal("12", TextOf(Main + "L_HighScore"));
		Assert.True(Shown(Main + "L_BestTitle") && Shown(Main + "L_MedalsTitle"));
		Assert.Equal("340", TextOf("Canvas/CoinHolder/L_Coins"));
		// Two silver medals light the bronze medal as well as the silver, tinting both white; gold
		// and platinum stay dimmed.
		Assert.Equal(new[] { true, true, false, false }, new[] { "Bronze", "Silver", "Gold", "Platinum" }.Select(m => Find(Main + m).GetComponent<Image>().color == Color.white));
		Assert.Equal("V1.0", TextOf(Main + "L_Version"));
		// The first start and the restart each count one menu visit.
		Assert.Equal("2", Saved("MenuCount"));
		Assert.True(SoundManager.instance.musicSource.isPlaying);
		Open("OptionsButton");
		Assert.Equal("TINY STRIKER V1.0 37", TextOf("Canvas/Options/L_OptionsVersion"));
	}

	[Fact]
	public void StatsScreenShowsEveryStatInItsFormat() {
		SaveAll("TotalGoals=30 KickedCount=120 PercentClean=12 PercentDeflected=18 GamesPlayed=5 TotalTimePlayed=750 LongestGame=3725 TotalMatchCoins=60 DefendersHit=4");
		Restart();
		Open("StatsButton");
		string[] names = { "Accuracy", "AverageAttempts", "PercentClean", "PercentDeflected", "AverageTime", "LongestGame", "TotalTimePlayed", "AverageMatchCoins", "DefendersHit", "GamesPlayed" };
		// Worked from the saved values: 30/120 = 25%, 120/30 = 4, 12/30 = 40%, 18/30 = 60%, 750/5
		// = 150 s = 02:30, 3725 s = 01:02:05, 750 s = 00:12:30 and 60/5 = 12. DefendersHit and
		// GamesPlayed are shown as saved.
		Assert.Equal("25% 4 40% 60% 02:30 01:02:05 00:12:30 12 4 5", string.Join(" ", names.Select(Stat)));
	}

	// UpdateText: a dash for a ratio of nothing (NaN) and for an empty value; the average time over at least one game
	[Theory]
	[InlineData("", "Accuracy", "-")]
	[InlineData("TotalTimePlayed=90 GamesPlayed=0", "AverageTime", "01:30")]
	[InlineData("TotalCoins=", "TotalCoins", "-")]
	public void StatsShowFormatsAndDashes(string saved, string stat, string shown) {
		// An empty string saves nothing, leaving every stat unset.
		SaveAll(saved);
		Restart();
		Open("StatsButton");
		Assert.Equal(shown, Stat(stat));
	}

	// StatTracker: integers, floats and strings as saved, times as hh:mm:ss, percentages as numbers, "-" when unreadable
	[Fact]
	public void StatTrackerLoadsEachValueType() {
		SaveAll("DefendersHit=7 AverageAttempts=2.5 CoinMode=False TotalTimePlayed=3725 PercentClean=12.50 LongestGame=soon");
		string[] names = { "DefendersHit", "AverageAttempts", "CoinMode", "TotalTimePlayed", "PercentClean", "LongestGame", "NoSuchStat" };
		// NoSuchStat was never saved and loads as an empty string, not as a dash.
		Assert.Equal(new[] { "7", "2.5", "False", "01:02:05", "12.5", "-", "" }, names.Select(StatTracker.loadValue));
		// With only this one PlayerPrefs key present, a restart marks PrefsHaveValues and saves
		// "0" for stats the key leaves unset, such as PercentDeflected and TotalMissed.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("kickedCount", "3");
		Restart();
		Assert.Equal(new[] { "true", "0", "0" }, new[] { Saved("PrefsHaveValues"), Saved("PercentDeflected"), Saved("TotalMissed") });
	}

	// MenuCount: the rate button on the fifth visit (gone on the sixth), the replay button on the third, then on every eighth
	[Fact]
	public void RateAndReplayButtonsFollowTheVisitCycle() {
		// Each visit adds R when the rate button is shown, W when the replay button is, then a
		// comma.
		string seen = "";
		Save("PlayedTutorial", "true");
		for (int visit = 1; visit <= 16; visit++) {
			// Visit 1 is the first start. Each later visit plays briefly, pauses and goes home
			// through the pause menu, which counts as a new menu visit.
			if (visit > 1) Run("tap Play", "wait 0.5", "tap PauseButton", "tap Home", "wait 0.5");
			seen += (Shown(Main + "RateButton") ? "R" : "") + (Shown(Main + "WatchReplays") ? "W" : "") + ",";
		}
		// Traced: W on visits 3, 8 and 16, R on visits 5 and 13, and neither on the rest.
		Assert.Equal(",,W,,R,,,W,,,,,R,,,W,", seen);
	}

	[Fact]
	public void SwipingToATeamSelectsItsStrikerColoursThePlayersAndIsShownAgain() {
		Run("tap L_ShopButton", "wait 1.5");
		// The scroll snap's first child holds the pages; its x position shows which page is in
		// view.
		Transform pages = Only<UnityEngine.UI.Extensions.HorizontalScrollSnap>().transform.GetChild(0);
		// The shop opens on the selected striker, which on fresh data is TINY STRIKER at index 2.
		Assert.Equal("TINY STRIKER", TextOf(Teams + "L_TeamName"));
		// One page back from index 2 reaches TEAM BLUE at index 1, which is selected and saved
		// both by name and by index.
		Swipe(-1);
		Assert.Equal(new[] { "TEAM BLUE", "TEAM BLUE", "1" }, new[] { TextOf(Teams + "L_TeamName"), Saved("SAVED_STRIKER"), Saved("SelectedStrikerIndex") });
		// Page 1 sits at x = -200, so pages are 200 units apart. Precision 1 compares to one
		// decimal place.
		Assert.Equal(-200, pages.localPosition.x, 1);
		Run("tap ShopBack", "tap Play", "wait 0.5");
		Color blue = Hex("0090ff");
		// The background, the tutorial striker and the goal burst all take the new team's colour;
		// texel 7 is checked in each swap texture.
		Assert.Equal(new[] { blue, blue, blue }, new[] { Swap("Background", 7), Swap("Tutorial Striker", 7), Find("GoalParticle").GetComponent<ParticleSystem>().startColor });
		// After a restart the shop reopens on the saved team and scrolls its pages to the same
		// place.
		Restart();
		Run("tap L_ShopButton", "wait 1.5");
		Assert.Equal("TEAM BLUE", TextOf(Teams + "L_TeamName"));
		Assert.Equal(-200, Only<UnityEngine.UI.Extensions.HorizontalScrollSnap>().transform.GetChild(0).localPosition.x, 1);
	}

	// TeamDecoder: 93 teams, the first four free and unlocked; colours go to the kit, a white stripe gives way to the other
	[Fact]
	public void TeamDecoderDecodesTeamsWithColoursAndCosts() {
		team[] teams = TeamSelect.staticStrikers;
		Assert.Equal(93, teams.Length);
		// Where keeps array order, so the four unlocked teams are indices 0 to 3.
		Assert.Equal("TEAM RED,TEAM BLUE,TINY STRIKER,TINY GOALIE", string.Join(",", teams.Where(t => !t.locked).Select(t => t.teamName)));
		// Every team's cost, free teams included, is one of three values.
		Assert.Equal(new[] { "100", "250", "500" }, teams.Select(t => t.teamCost).Distinct().OrderBy(c => c));
		team red = teams[0], tiny = teams[2];
		Assert.Equal(new[] { Hex("f64056"), Hex("ffffff"), Hex("333333"), Hex("804a3a") }, new[] { red.stripes1Colour, red.shortsColour, red.shoesColour, red.hairColour });
		Assert.Equal(new[] { Hex("ffffff"), Hex("1992fb") }, new[] { tiny.stripes1Colour, tiny.stripes2Colour });
		Run("tap Play", "wait 0.5");
		ParticleSystem burst = Find("GoalParticle").GetComponent<ParticleSystem>();
		// Worked for the default pair, TINY STRIKER against TEAM RED. Texel 7 takes the blue
		// second stripe instead of the white first one, and texel 8 takes TEAM RED's stripe. The
		// burst starts white and its confetti takes the blue.
		Assert.Equal(new[] { Hex("1992fb"), Hex("f64056"), Hex("ffffff"), Hex("1992fb") }, new[] { Swap("Background", 7), Swap("Background", 8), burst.startColor, burst.transform.Find("Confetti").GetComponent<ParticleSystem>().startColor });
	}

	// ReturnNewName: team names saved by earlier versions are mapped to today's names, for the striker and the defender
	[Theory]
	[InlineData("KYIV", "D KYIV")]
	[InlineData("BRAZIL", "BRAZIL")]
	public void OldSavedTeamNamesAreMapped(string saved, string team) {
		// Both roles are saved under the old name, so each selection is mapped when it is loaded.
		Save("SAVED_STRIKER", saved); Save("SAVED_DEFENDER", saved);
		Restart();
		// Single also checks that exactly one team is marked as selected.
		Assert.Equal(team, TeamSelect.staticStrikers.Single(t => t.strikerSelected).teamName);
		Assert.Equal(team, TeamSelect.staticDefenders.Single(t => t.defenderSelected).teamName);
	}

	// a striker of the defender's team sends another unlocked team, never the striker's nor the last defender, in at random
	[Fact]
	public void RandomDefenderNeverMatchesTheStriker() {
		Run("tap L_ShopButton", "wait 1.5");
		Swipe(1);
		// One page forward from TINY STRIKER reaches TINY GOALIE at index 3; the starting defender
		// is TEAM RED.
		Assert.Equal("TINY GOALIE/TEAM RED", TeamSelect.selectedStriker.teamName + "/" + TeamSelect.selectedDefender.teamName);
		// at tracks the page in view, so each swipe can be given as a relative page count.
		int at = 3;
		var picked = new System.Collections.Generic.HashSet<int>();
		for (int k = 0; k < 6; k++) {
			// Swiping to the current defender's team makes the striker match that defender, which
			// forces a new defender to be drawn.
			string last = TeamSelect.selectedDefender.teamName;
			int to = Array.FindIndex(TeamSelect.staticStrikers, t => t.teamName == last);
			Swipe(to - at);
			at = to;
			Assert.Equal(last, TeamSelect.selectedStriker.teamName);
			int defender = Array.IndexOf(TeamSelect.staticDefenders, TeamSelect.selectedDefender);
			// The new defender must differ from the striker, which is the previous defender, and
			// must be one of the four unlocked teams at indices 0 to 3.
			Assert.True(defender != to && defender >= 0 && defender <= 3, "defender " + defender);
			Assert.Equal(TeamSelect.selectedDefender.teamName, Saved("SAVED_DEFENDER"));
			picked.Add(defender);
		}
		// TestGame seeds Random with 1 for each test, so the six draws repeat from run to run, and
		// they must include TEAM RED at index 0.
		Assert.Contains(0, picked);
	}

	// a locked team's purchase panel: too few coins send the shop to its Coins tab, enough coins buy and select the team
	[Fact]
	public void PurchasePanelBuysWithEnoughCoinsOrOpensTheCoinsTab() {
		// 150 coins are enough for a 100-coin team but not for a 500-coin one.
		Save("CurrentCoins", "150");
		Restart();
		Run("tap L_ShopButton", "wait 1.5");
		// Four pages on from index 2 is index 6, ATLETICO.
		Swipe(4);
		Assert.Equal("ATLETICO 500", TextOf(Panel + "TeamNew/L_Name") + " " + TextOf(Panel + "TeamNew/Cost/L_PlayerCoinCost"));
		// With 150 coins against a cost of 500, the cost is drawn in this red.
		Assert.Equal(new Color32(246, 64, 86, 255), (Color32)Find(Panel + "TeamNew/Cost/L_PlayerCoinCost").GetComponent<Text>().color);
		Run("tap PurchaseButton");
		// A purchase the player cannot afford closes the panel and switches the shop to its Coins
		// tab without taking coins.
		Assert.Equal(new[] { false, true, true }, new[] { Shown(Panel), Shown(Coins), Shown(Shop + "CoinsTabSelected") });
		Assert.Equal("150", Saved("CurrentCoins"));
		Run("tap TeamsTab");
		// One page back is index 5, ARGENTINA at 100 coins.
		Swipe(-1);
		Assert.Equal("ARGENTINA 100", TextOf(Panel + "TeamNew/L_Name") + " " + TextOf(Panel + "TeamNew/Cost/L_PlayerCoinCost"));
		Run("tap PurchaseButton", "wait 0.1");
		// 150 - 100 leaves 50, which is saved and shown. TeamsUnlocked keeps one digit per team,
		// so "1111010" reads: teams 0 to 3 free, 4 locked, 5 bought, 6 locked.
		Assert.Equal(new[] { "50", "50", "ARGENTINA", "1111010" }, new[] { Saved("CurrentCoins"), TextOf("Canvas/CoinHolder/L_Coins"), Saved("SAVED_STRIKER"), Saved("TeamsUnlocked").Substring(0, 7) });
		Assert.False(Shown(Panel));
		Assert.False(Only<TeamSelect>().strikerObjects[5].transform.Find("S_Locked").gameObject.activeSelf);
		Restart();
		// The unlock is read back from saved data after a restart.
		Assert.False(Only<TeamSelect>().strikerObjects[5].transform.Find("S_Locked").gameObject.activeSelf);
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothingAndPlayOnCountsDownAgain() {
		// Purchases are unpaid here, as TestGame sets them.
		Run("tap L_ShopButton");
		Assert.Equal("$0.99", TextOf(Teams + "UnlockTeamsPanel/UnlockAllTeams/L_Price"));
		// A failed store purchase hides the spinner and leaves ALL_UNLOCKED false. Restoring
		// purchases prints no failure.
		Assert.Contains("Purchase Fail", Printed("tap UnlockAllTeams"));
		Assert.False(Shown("Canvas/Spinner"));
		Assert.Equal("false", Saved("ALL_UNLOCKED"));
		Assert.DoesNotContain("Purchase Fail", Printed("tap RestorePurchases"));
		Assert.False(Shown("Canvas/Spinner"));
		Run("tap ShopBack");
		Match();
		// The dollar symbol marks the paid play-on button.
		Assert.Equal("$", TextOf("Canvas/Time-Up/PlayOn/L_Symbol"));
		Run("wait 2", "tap PlayOn");
		// An unpaid play-on grants nothing: the countdown is back at 5, ads stay allowed and the
		// match does not resume.
		Assert.Equal(new[] { "5", "true" }, new[] { TextOf("Canvas/Time-Up/L_Time"), Saved("ALLOW_ADS") });
		Assert.False(Shown("Game Scene"));
	}

	[Fact]
	public void PaidPurchasesTakeEffect() {
		UnityEngine.Purchasing.UnityPurchasing.testPurchasesPaid = true;
		Run("tap L_ShopButton");
		Assert.Contains("Purchase Success", Printed("tap UnlockAllTeams"));
		// All 93 digits become 1, and every team is unlocked in memory too.
		Assert.Equal(new[] { "true", new string('1', 93) }, new[] { Saved("ALL_UNLOCKED"), Saved("TeamsUnlocked") });
		Assert.False(Shown(Teams + "UnlockTeamsPanel"));
		Assert.True(TeamSelect.staticStrikers.All(t => !t.locked));
		Run("tap CoinsTab", "tap BuyGloveOfCoins");
		// The coins are saved at once while the label stays at 0. Ten flying coins are spawned,
		// and the label counts up only after they land.
		Assert.Equal(new[] { "250", "0" }, new[] { Saved("CurrentCoins"), TextOf("Canvas/CoinHolder/L_Coins") });
		Assert.Equal(10, UnityEngine.Object.FindObjectsOfType<ScatteringCoins>().Length);
		Run("wait 3");
		Assert.Equal("250", TextOf("Canvas/CoinHolder/L_Coins"));
		Run("tap BuyBootOfCoins", "tap BuyTrophyOfCoins", "tap BuyGoalOfCoins", "wait 3", "tap BuyDoubler", "wait 0.1");
		// The other three packs bring the total to 8000. The doubler is saved as True, shows its
		// icon, and replaces its buy button with a purchased label.
		Assert.Equal(new[] { "8000", "8000", "True" }, new[] { Saved("CurrentCoins"), TextOf("Canvas/CoinHolder/L_Coins"), Saved("Doubler") });
		Assert.Equal(new[] { true, true, false }, new[] { Shown("Canvas/CoinHolder/Doubler"), Shown(Coins + "L_DoublerPurchased"), Shown(Coins + "BuyDoubler") });
		Run("tap ShopBack");
		Match();
		// After these purchases ALLOW_ADS is false, and play-on resumes the match at once, again
		// at the next time-up.
		Run("tap PlayOn", "wait 0.1");
		Assert.Equal("false", Saved("ALLOW_ADS"));
		Assert.True(Shown("Game Scene") && !Shown("Canvas/Time-Up"));
		WaitFor("Canvas/Time-Up");
		Run("tap PlayOn", "wait 0.1");
		Assert.True(Shown("Game Scene") && !Shown("Canvas/Time-Up"));
	}

	[Fact]
	public void FreeCoinsAdAddsCoinsAndStartsTheWait() {
		// No video ad is available by default, so the offline ad appears, with its continue button
		// hidden at first.
		Run("tap L_ShopButton", "tap CoinsTab", "tap FreeCoins", "wait 1");
		Assert.False(Shown("ContinueBtn"));
		Run("wait 10", "tap ContinueBtn", "wait 3");
		Assert.Equal(new[] { "50", "50" }, new[] { Saved("CurrentCoins"), TextOf("Canvas/CoinHolder/L_Coins") });
		// The label uses rich-text size tags and shows the hours and minutes still to wait.
		Assert.Equal("<size=26>READY IN</size>\n5H:59m", TextOf(Coins + "FreeCoinsTimer/L_TimeLeft"));
		Assert.False(Shown(Coins + "FreeCoins") || Shown("OfflineAd Canvas"));
		Restart();
		Run("tap L_ShopButton", "tap CoinsTab");
		// The wait survives a restart.
		Assert.True(Shown(Coins + "FreeCoinsTimer") && !Shown(Coins + "FreeCoins"));
		// TimeLeftToWait holds the end of the wait as local DateTime ticks. One second in the past
		// means the wait is over at the next start.
		Save("TimeLeftToWait", DateTime.Now.AddSeconds(-1).Ticks.ToString());
		Restart();
		Run("tap L_ShopButton", "tap CoinsTab");
		Assert.True(Shown(Coins + "FreeCoins") && !Shown(Coins + "FreeCoinsTimer"));
	}

	[Fact]
	public void SettingsTogglesAreSavedAndObeyed() {
		Open("OptionsButton");
		// Notifications are on by default, with the Promotion topic subscribed.
		Assert.Contains("Promotion", Firebase.Messaging.FirebaseMessaging.subscribedTopics);
		Run("tap MusicToggle");
		Assert.False(SoundManager.instance.musicSource.isPlaying);
		Assert.Equal("MusicToggle Off", Find("Canvas/Options/MusicToggle").GetComponent<Image>().sprite.texture.name);
		// With sound effects muted, none of these taps prints a sound.
		Assert.DoesNotContain("[sound]", Printed("tap SoundToggle", "tap OptionsBack", "tap OptionsButton"));
		// Turns notifications off and recording on, and turns coin mode and the doubler off.
		Run("tap NotificationsToggle", "tap RecordingToggle", "tap CoinModeToggle", "tap DoublerToggle");
		Assert.DoesNotContain("Promotion", Firebase.Messaging.FirebaseMessaging.subscribedTopics);
		// A toggle's knob sits at x -30 when off and at 30 when on.
		Assert.Equal(-30, Find("Canvas/Options/NotificationsToggle/Knob").transform.localPosition.x);
		string[] keys = { "MusicMuted", "SfxMuted", "AllowNotifications", "RecordGameplay", "CoinMode", "Doubler" };
		// Keys keep the case the game writes, so true and false are spelled differently between
		// keys.
		Assert.Equal(new[] { "False", "False", "false", "true", "False", "False" }, keys.Select(Saved));
		Assert.False(Shown("Canvas/CoinHolder/Doubler"));
		Restart();
		Assert.False(SoundManager.instance.musicSource.isPlaying);
		Assert.DoesNotContain("Promotion", Firebase.Messaging.FirebaseMessaging.subscribedTopics);
		Run("tap MoreButton");
		Transform item = Find(Main + "MenuItems/OptionsButton").transform;
		// The menu items slide in, so just after the tap the options button is still below its
		// resting y of 120.
		Assert.True(item.localPosition.y < 120);
		Run("wait 1");
		Assert.Equal(120, item.localPosition.y, 1);
		Run("tap MoreButton");
		Assert.False(Shown(Main + "MenuItems/OptionsButton"));
		Open("OptionsButton");
		Run("tap CoinModeToggle");
		Assert.Equal("True", Saved("CoinMode"));
		Assert.Equal(30, Find("Canvas/Options/CoinModeToggle/Knob").transform.localPosition.x);
	}

	[Fact]
	public void ShareHandsTheScoreToTheShareSheetAndRateOpensTheStore() {
		Save("PlayedTutorial", "true");
		Run("tap Play");
		WaitFor("Game Scene");
		// The upward drag from the bottom shoots the ball for the single goal that the share text
		// reports.
		Run("wait 0.5", "drag 0,-3 0,-1 0,1");
		WaitFor("Canvas/Game Over");
		Assert.Contains("Share: I scored 1 Goals in #TinyStriker!!!", Printed("tap Share"));
		// Sharing reports the bragging-rights achievement as complete, and rating reports the
		// thank-you one.
		Assert.Equal(100, Social.reportedProgress[GPGSIds.achievement_bragging_rights]);
		Run("tap GameOverHome");
		Open("OptionsButton");
		Assert.Contains("[open] https://apps.example/android/rate", Printed("tap Rate"));
		Assert.Equal(100, Social.reportedProgress[GPGSIds.achievement_thank_you]);
	}

	[Fact]
	public void ClearAchievementsResetsThemAndTheSavedData() {
		Open("OptionsButton");
		// Rating reports an achievement, so there is progress to clear.
		Run("tap Rate");
		Assert.NotEmpty(Social.reportedProgress);
		Assert.False(Shown("Canvas/Options/ClearAchievements"));
		// on iOS, where DeactivateOnAndroid leaves the button
		((Component)Resources.FindObjectsOfTypeAll(typeof(ClearAchievements))[0]).gameObject.SetActive(true);
		Assert.Contains("[sound] Success", Printed("tap ClearAchievements"));
		Assert.Empty(Social.reportedProgress);
		Assert.False(PersistedData.HasKey("HighScore") || PersistedData.HasKey("MenuCount"));
		Restart();
		// The visit count starts again from 1 at the next start.
		Assert.Equal("1", Saved("MenuCount"));
	}
}
