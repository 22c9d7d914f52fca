// Gameplay: shooting, goals, misses, combo, timer and time-up, play on, game over, pause, tutorial, dev build.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using striker;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the game through Run with scripted commands ("tap", "wait", "drag", "key",
/// "pause") and then checks the scene, saved values, Social reports and printed output.
/// </summary>
public class GameplayTests : TestGame {
	const string TimeUp = "Canvas/Time-Up", Over = "Canvas/Game Over", Best = "Game Scene/Game HUD/BestScore";
	/// <summary>
	/// These are the combo pip colours the super-coin test expects: Gold on every pip while the
	/// mode is on, and Red on every pip after a miss ends it.
	/// </summary>
	static readonly Color Gold = new Color32(250, 203, 88, 255), Red = new Color32(246, 64, 86, 255);

	/// <summary>
	/// Defender.hit and Goalie.hit are static, so they would carry over between tests; xUnit builds
	/// a new instance for each test, so this clears them every time.
	/// </summary>
	public GameplayTests() { Defender.hit = false; Goalie.hit = false; }

	static GameManager Gm { get { return Only<GameManager>(); } }
	/// <summary>
	/// This is the time left on the single GameTimer; other helpers wait on it to reach time-up.
	/// </summary>
	static float Left { get { return Only<GameTimer>().remainingTime; } }
	static GameObject Ball { get { return Find("Game Scene").transform.Find("Ball").gameObject; } }
	/// <summary>
	/// Only children that are active themselves (activeSelf) are counted, so a defender that is
	/// active but under an inactive parent would still count.
	/// </summary>
	static int Defenders { get { return Find("DefenderManager").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf); } }
	static int Pips { get { return Gm.comboPips.Count(p => p.enabled); } }
	static bool Reported(string id) { return Social.reportedProgress.ContainsKey(id); }
	/// <summary>
	/// Invariant culture keeps a dot as the decimal mark, so 0.25 becomes "0.25" on any machine; a
	/// comma would clash with the comma that P puts between x and y.
	/// </summary>
	static string F(float f) { return f.ToString(CultureInfo.InvariantCulture); }
	static string P(Vector2 v) { return F(v.x) + "," + F(v.y); }
	static void Wait(float s) { Run("wait " + F(s)); }
	/// <summary>
	/// Saving PlayedTutorial as "true" makes Play skip the three tutorial steps, as the tutorial
	/// test shows for later plays, and the 3.5 s wait covers the intro.
	/// </summary>
	static void Match() { PersistedData.SetData("PlayedTutorial", "true"); Run("tap Play", "wait 3.5"); }
	/// <summary>
	/// Goals come from the dev ScoreButton rather than from kicks, so they add no KickedCount;
	/// there is a 0.1 s wait between taps.
	/// </summary>
	static void Goals(int n) { for (int i = 0; i < n; i++) Run("tap ScoreButton", "wait 0.1"); }
	/// <summary>
	/// The extra 0.1 s carries the timer past zero, so the Time-Up panel is reached.
	/// </summary>
	static void ToTimeUp() { Wait(Left + .1f); }
	/// <summary>
	/// The drag runs from the striker through 30% and 60% of the way to the target. With the
	/// striker at (0,-3) and the default target (0,3), d is (0,6), so the drag is "0,-3 0,-1.8
	/// 0,0.6".
	/// </summary>
	static void Shoot(float x = 0, float y = 3) {
		Vector2 s = Find("Striker").transform.position, d = new Vector2(x, y) - s;
		Run("drag " + P(s) + " " + P(s + d * .3f) + " " + P(s + d * .6f));
	}
	/** Whether the striker sees an inside point of the goal past every player, as SetupLevel looks from level 51 on. */
	static bool OpenShot() {
		Vector2 s = Find("Striker").transform.position;
		Vector2[] goal = Only<Goalie>().validXPositionsPublic;
		// The first and last goalie positions are skipped, and a 10-unit ray is cast from the
		// striker toward each inner one on the Characters layer only. The shot is open if any ray
		// hits nothing.
		return goal.Skip(1).Take(goal.Length - 2).Any(p => !Physics2D.Raycast(s, (p - s).normalized, 10f, 1 << LayerMask.NameToLayer("Characters"), -50f, 50f));
	}
	/// <summary>
	/// The aim is 4 units right of and 1 up from the striker, wide of the goal; the 1.5 s wait lets
	/// the kick reset.
	/// </summary>
	static void Miss() { Vector2 s = Find("Striker").transform.position; Shoot(s.x + 4, s.y + 1); Wait(1.5f); }

	[Fact]
	public void UpwardDragKicksTheBallAlongTheDrawnCurveAndCountsTheKick() {
		Match();
		// A downward drag kicks nothing, so the ball stays hidden; the next drag bends left, then
		// right.
		Run("drag 0,-1 0,-2 0,-3", "wait 0.2");
		Assert.False(Ball.activeSelf);
		Run("drag 0,-3 -1,-1.8 1,0", "wait 0.1");
		Rigidbody2D rb = Ball.GetComponent<Rigidbody2D>();
		// Right after the kick the ball is left of centre and moving up and to the left.
		Assert.True(rb.position.x < -.2f && rb.velocity.x < 0 && rb.velocity.y > 0);
		Wait(.15f);
		// 0.15 s later it has turned to move right, following the curve of the drag.
		Assert.True(rb.velocity.x > 0 && rb.velocity.y > 0);
		Assert.Equal("1", Saved("KickedCount"));
	}

	[Fact]
	public void GoalShowsPopUpCountsAndSetsUpTheNextLevel() {
		Match();
		Run("drag 0,-3 0,-1 0,1", "wait 0.5");
		Assert.Contains(TextOf("PopUp/Text"), new[] { "NICE!", "SUPER!", "GREAT!", "SWEET!", "COOL!" });
		Assert.True(Find("GoalParticle").GetComponent<ParticleSystem>().isPlaying);
		// This goal touched no defender, so it counts as clean (PercentClean 1) and not as
		// deflected.
		Assert.Equal(new[] { "1", "1", "0", "1" }, new[] { Saved("TotalGoals"), Saved("PercentClean"), Saved("PercentDeflected"), Saved("CurrentScore") });
		Assert.Equal(2, Gm.Level);
		Assert.Equal("1", TextOf("Score"));
		Assert.Equal("5", TextOf("Coins"));
		Assert.Equal("5", Saved("MatchCoins"));
		// The striker is moved off its starting y of -3 to set up the next level.
		Assert.NotEqual(-3f, Find("Striker").transform.position.y);
		// A goal refills the timer, so more than 4.5 s are left.
		Assert.True(Left > 4.5f);
	}

	[Fact]
	public void MissesCatchesAndRetakesResetTheKick() {
		Match();
		Goals(1);
		Miss();
		Assert.False(Ball.activeSelf);
		Assert.Equal("1", Saved("TotalMissed"));
		Assert.Equal(0, Gm.consecutiveGoals);
		Assert.Equal(2, Gm.Level);
		for (int i = 0; i < 4; i++) Shoot();
		Assert.Equal("4", Saved("TotalMissed"));
		// The earlier Miss plus these four shots make KickedCount 5, which shows that button goals
		// added no kicks. Only 4 misses are saved at this point.
		Assert.Equal("5", Saved("KickedCount"));
		Assert.True(Reported(GPGSIds.achievement_retake_king));
		Wait(.5f);
		// This scores up to level 12. The goalie shows only above level 10, so shooting at it gets
		// the ball caught. The catch counts as a fifth miss and leaves the level unchanged.
		Goals(12 - Gm.Level);
		Transform goalie = Find("Goalie").transform;
		Shoot(goalie.position.x, goalie.position.y);
		Wait(1);
		Assert.True(goalie.GetComponent<Animator>().GetBool("Caught"));
		Assert.False(Ball.activeSelf);
		Assert.Equal("5", Saved("TotalMissed"));
		Assert.Equal(12, Gm.Level);
	}

	[Fact]
	public void FiveGoalsInARowStartSuperCoinModeAndAMissEndsIt() {
		Match();
		// Four goals in a row light four pips; the fifth starts super-coin mode and plays
		// ComboStart.
		Goals(4);
		Assert.Equal(4, Pips);
		Assert.False(Gm.superCoin);
		Assert.Contains("[sound] ComboStart", Printed(() => Run("tap ScoreButton", "wait 0.2")));
		Assert.True(Gm.superCoin);
		Assert.True(Reported(GPGSIds.achievement_consistency_is_key));
		Assert.All(Gm.comboPips, p => Assert.True(p.enabled && p.color == Gold));
		// The ball trail turns gold with an alpha of 100 out of 255.
		Assert.Equal((Color)new Color32(250, 203, 88, 100), Gm.ballTrail.startColor);
		Assert.True(Find("ScreenFlash").GetComponent<Image>().color.a > .3f);
		// A miss plays ComboLost, ends the mode and turns every pip red and off.
		Assert.Contains("[sound] ComboLost", Printed(Miss));
		Assert.False(Gm.superCoin);
		Assert.All(Gm.comboPips, p => Assert.True(!p.enabled && p.color == Red));
	}

	[Fact]
	public void TimeUpSlowsALastKickThenCountsDownToGameOver() {
		Match();
		RectTransform bar = Find("TimerSlider").GetComponent<Image>().rectTransform;
		Wait(2.5f);
		// The bar is 80 units wide per second left, within 1 unit; for example, 2.4 s left gives
		// 192.
		Assert.InRange(bar.rect.width, Left * 80 - 1, Left * 80 + 1);
		Assert.True(Left < 2.6f);
		// The kick is made with 0.25 s left, so time runs out with the ball in the air. That slows
		// time to 0.4 and zooms the camera for the last kick.
		Wait(Left - .25f);
		Run("drag 0,-3 0,-1 0,1", "wait 0.2");
		Assert.Equal(0, Left);
		Assert.Equal(.4f, Time.timeScale);
		Assert.True(Camera.main.GetComponent<CameraZoom>().zoom);
		Wait(.2f);
		Assert.True(Camera.main.orthographicSize < 4.9f);
		Wait(1);
		// The goal scored after time-up counts in TimeUpGoals, and time returns to normal speed.
		Assert.Equal("1", Saved("TimeUpGoals"));
		Assert.True(Reported(GPGSIds.achievement_ive_started_so_ill_finish));
		Assert.Equal(1, Time.timeScale);
		ToTimeUp();
		Assert.False(Shown("Game Scene"));
		// The Time-Up panel shows a countdown starting at 5, this match's 1 goal, the earlier best
		// of 0 and the 5 match coins.
		Assert.Equal(new[] { "5", "1", "0", "5" }, new[] { "L_Time", "L_Goals", "L_Best", "L_MatchCoins" }.Select(t => TextOf(TimeUp + "/" + t)));
		Wait(1.1f);
		// The countdown drops by 1 after a second, and after 5 more seconds it gives way to Game
		// Over.
		Assert.Equal("4", TextOf(TimeUp + "/L_Time"));
		Wait(5);
		Assert.False(Shown(TimeUp));
		Assert.True(Shown(Over));
	}

	[Fact]
	public void PlayOnThroughTheOfflineAdOrPaymentGoesOnAtTheSameLevel() {
		Match();
		Goals(1);
		ToTimeUp();
		Run("tap PlayOnFree");
		Assert.True(Shown("OfflineAd Canvas"));
		// While the offline ad is shown, the Time-Up countdown stays at 5 even after 10.1 s.
		Wait(10.1f);
		Assert.Equal("5", TextOf(TimeUp + "/L_Time"));
		Run("tap ContinueBtn");
		Assert.False(Shown("OfflineAd Canvas") || Shown(TimeUp));
		Assert.Equal(2, Gm.Level);
		Assert.Equal("1", TextOf("Score"));
		// Playing on refills the timer and keeps the level and the score.
		Assert.True(Left > 4.9f);
		ToTimeUp();
		// Before a purchase is paid, PlayOn leaves the countdown running, so it reads 4 after 1.1
		// s.
		Run("tap PlayOn", "wait 1.1");
		Assert.Equal("4", TextOf(TimeUp + "/L_Time"));
		// With paid test purchases, PlayOn continues the match and saves ALLOW_ADS as "false".
		UnityPurchasing.testPurchasesPaid = true;
		Run("tap PlayOn");
		Assert.False(Shown(TimeUp));
		Assert.Equal(2, Gm.Level);
		Assert.Equal("false", Saved("ALLOW_ADS"));
	}

	[Fact]
	public void GameOverShowsMedalTextSavesBestAndStatsThenRetryOrHome() {
		// TotalTimePlayed is seeded before the match; afterwards it must equal the seed plus the
		// match length saved as LongestGame.
		PersistedData.SetData("TotalTimePlayed", "90000");
		Match();
		Goals(1);
		ToTimeUp();
		Run("tap NoThanks");
		Assert.Equal("1", TextOf(Over + "/L_Score"));
		// Bronze is at 50, so a score of 1 is 49 goals away.
		Assert.Equal("49 GOALS AWAY FROM BRONZE", TextOf(Over + "/L_PointsFromNext"));
		Assert.True(Shown(Over + "/L_NoMedal") && Shown(Over + "/L_New"));
		Assert.Equal("1", Saved("HighScore"));
		Assert.Equal(1, Social.reportedScores["YOUR_LEADERBOARD_ID"]);
		Assert.Equal("5", TextOf(Over + "/L_MatchCoins"));
		Assert.Equal(new[] { "5", "5", "5", "1" }, new[] { Saved("CurrentCoins"), Saved("TotalCoins"), Saved("TotalMatchCoins"), Saved("GamesPlayed") });
		float longest = float.Parse(Saved("LongestGame"), CultureInfo.InvariantCulture);
		Assert.InRange(longest, 5, 6);
		Assert.Equal(90000 + longest, float.Parse(Saved("TotalTimePlayed"), CultureInfo.InvariantCulture), 0.01);
		Assert.True(Reported(GPGSIds.achievement_dedicated_striker));
		// Watching the 10 s ad for DoubleCoins doubles this match's 5 coins, giving 10.
		Run("tap DoubleCoins", "wait 10.1", "tap ContinueBtn");
		Assert.Equal("10", Saved("CurrentCoins"));
		Run("tap Retry");
		Assert.False(Shown(Over));
		Assert.Equal(1, Gm.Level);
		// The score shows the new best of 1 in brackets.
		Assert.Equal("0 (1)", TextOf("Score"));
		Assert.Equal("0", TextOf("Coins"));
		Assert.Equal("0", Saved("MatchCoins"));
		Goals(1);
		ToTimeUp();
		// The second match earns 5 coins, doubled to 10, which brings the total from 10 to 20.
		Run("tap NoThanks", "tap DoubleCoins", "wait 10.1", "tap ContinueBtn");
		Assert.Equal(new[] { "20", "2" }, new[] { Saved("CurrentCoins"), Saved("GamesPlayed") });
		Run("tap GameOverHome");
		Assert.False(Shown("Game Scene"));
		Assert.True(Shown("Canvas/Main Menu"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndHomeLeavesTheMatch() {
		Match();
		Run("tap PauseButton");
		// While paused, time stands still and a drag kicks nothing, so KickedCount stays 0.
		float left = Left;
		Run("drag 0,-3 0,-1 0,1", "wait 1");
		Assert.True(Shown("Canvas/Pause"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(left, Left);
		Assert.Equal("0", Saved("KickedCount"));
		Run("tap Resume", "wait 0.5");
		Assert.False(Shown("Canvas/Pause"));
		Assert.True(Left < left - .4f);
		// The "pause" command brings up the same Pause panel as the button.
		Run("pause");
		Assert.True(Shown("Canvas/Pause"));
		Run("tap Home");
		Assert.False(Shown("Game Scene"));
		// Home removes the match, including its GameManager, and sets time back to normal speed.
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<GameManager>());
		Assert.True(Shown("Canvas/Main Menu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FirstPlayTeachesThreeStepsAndLaterPlaysGoStraightToTheIntro() {
		const string step = "Tutorial HUD/StepByStep/Text";
		Run("tap Play", "wait 1.5");
		Assert.Equal("HOW TO PLAY 1 OF 3", TextOf(step));
		// A straight upward kick completes step 1.
		Run("drag 0,-3 0,-1 0,1", "wait 1.5");
		Assert.Equal("HOW TO PLAY 2 OF 3", TextOf(step));
		// The same straight kick does not complete step 2.
		Run("drag 0,-3 0,-1 0,1", "wait 1.5");
		Assert.Equal("HOW TO PLAY 2 OF 3", TextOf(step));
		// Only a curved drag completes step 2 and shows the time metre of step 3.
		Run("drag 0,-3 -1,-1.8 1,0", "wait 2.5");
		Assert.Equal("HOW TO PLAY 3 OF 3", TextOf(step));
		Assert.True(Shown("Tutorial HUD/TimeMetre"));
		Run("tap I'm ready", "wait 3.5");
		Assert.False(Shown("Tutorial"));
		Assert.True(Shown("Game Scene"));
		Assert.Equal("true", Saved("PlayedTutorial"));
		// Each completed step sends exactly one analytics event, in order.
		Assert.Equal(new[] { "1", "2", "3" }.Select(n => "tutorial.step" + n + ".complete"), UnityEngine.Analytics.Analytics.events.Select(e => e.Key).Where(k => k.StartsWith("tutorial")));
		// After a restart, with PlayedTutorial saved, Play shows only the team names and the
		// get-ready fade before the match.
		Restart();
		Run("tap Play", "wait 1.2");
		Assert.False(Shown("Tutorial HUD/StepByStep"));
		Assert.Equal(TeamSelect.selectedStriker.teamName, TextOf("Tutorial HUD/VsTeams/StrikerTeam"));
		Assert.Equal(TeamSelect.selectedDefender.teamName, TextOf("Tutorial HUD/VsTeams/DefenderTeam"));
		Assert.True(Find("Tutorial HUD/GetReady").GetComponent<CanvasGroup>().alpha > 0);
		Wait(2);
		Assert.True(Shown("Game Scene"));
	}

	[Fact]
	public void DevScoreButtonScoresAndSpaceResetsTheLevel() {
		Match();
		Goals(1);
		Assert.Equal(2, Gm.Level);
		Assert.Equal("1", TextOf("Score"));
		Assert.Equal("1", Saved("TotalGoals"));
		Wait(2);
		Assert.True(Left < 3.1f);
		// Space refills the timer without changing the level.
		Run("key space");
		Assert.True(Left > 4.9f);
		Assert.Equal(2, Gm.Level);
	}

	[Fact] // defenders and goalie by level; the goalie slides as often as the last level's odds say
	public void DifficultyBandsSetDefendersGoalieAndSliding() {
		Match();
		// This collects the defender counts seen in levels 11–20 and 21–50; each band must produce
		// exactly the counts checked at the end.
		var bands = new Dictionary<int, HashSet<int>> { { 20, new HashSet<int>() }, { 50, new HashSet<int>() } };
		for (int level = 2; level <= 56; level++) {
			Goals(1);
			Assert.Equal(level, Gm.Level);
			Assert.Equal(level > 10, Shown("Goalie"));
			int d = Defenders;
			// Levels 2–3 have no defenders, 4–10 have one, and from 51 on there are five, always
			// leaving OpenShot true.
			if (level <= 3) Assert.Equal(0, d);
			else if (level <= 10) Assert.Equal(1, d);
			else if (level <= 50) bands[level <= 20 ? 20 : 50].Add(d);
			else { Assert.Equal(5, d); Assert.True(OpenShot(), "no open shot at level " + level); }
			if (level <= 10) continue;
			Transform goalie = Find("Goalie").transform;
			float x = goalie.position.x;
			// After 0.1 s, the goalie must have moved exactly when its Walking flag is set.
			Wait(.1f);
			bool sliding = goalie.GetComponent<Animator>().GetBool("Walking");
			Assert.Equal(sliding, x != goalie.position.x);
			// The goalie never slides at levels 12–15 and always slides from level 52 on.
			if (level >= 12 && level <= 15) Assert.False(sliding);
			if (level >= 52) Assert.True(sliding);
		}
		Assert.Equal(new[] { 1, 2 }, bands[20].OrderBy(n => n));
		Assert.Equal(new[] { 3, 4, 5 }, bands[50].OrderBy(n => n));
	}

	[Fact] // a goal off a defender counts as deflected; a shot into him is blocked
	public void GoalsOffADefenderCountAsDeflectedAndOthersAsClean() {
		Match();
		Goals(6);
		// At level 7 the single defender stands at (0.6, 0.95).
		Assert.Equal(new Vector2(.6f, .95f), (Vector2)Find("Defender").transform.position);
		// A shot at x 0.2 runs into the defender; it counts as a miss and the level stays at 7.
		Shoot(.2f, .95f);
		Wait(1.5f);
		Assert.Equal(7, Gm.Level);
		Assert.Equal("1", Saved("TotalMissed"));
		// A shot at x 0.165 glances off the defender into the goal, reaching level 8.
		Shoot(.165f, .95f);
		Wait(1.5f);
		Assert.Equal(8, Gm.Level);
		// The 6 button goals are clean and the glancing goal is deflected; both shots hit the
		// defender, so DefendersHit is 2.
		Assert.Equal(new[] { "7", "6", "1", "2" }, new[] { Saved("TotalGoals"), Saved("PercentClean"), Saved("PercentDeflected"), Saved("DefendersHit") });
		Assert.True(Reported(GPGSIds.achievement_assist));
		Assert.True(Reported(GPGSIds.achievement_cant_touch_this));
	}

	[Theory] // the medal tier by the score the match saved, and its "N GOALS AWAY FROM …" text
	[InlineData(49, "1 GOALS AWAY FROM BRONZE", null, null)]
	[InlineData(50, "50 GOALS AWAY FROM SILVER", "BronzeMedals", GPGSIds.achievement_bronze_medalist)]
	[InlineData(149, "1 GOALS AWAY FROM GOLD", "SilverMedals", GPGSIds.achievement_silver_medalist)]
	[InlineData(150, "50 GOALS AWAY FROM PLATINUM", "GoldMedals", GPGSIds.achievement_gold_medalist)]
	[InlineData(200, "", "PlatinumMedals", GPGSIds.achievement_platinum_medalist)]
	public void MedalTierAndTextFollowTheScore(int score, string text, string medal, string achievement) {
		Match();
		ToTimeUp();
		// The saved score is replaced after time-up so that Game Over reads it. For example, 149
		// is 1 short of gold at 150, and 200 is platinum, which has no next tier and so gives
		// empty text.
		PersistedData.SetData("CurrentScore", score.ToString());
		string printed = Printed("tap NoThanks");
		Assert.Equal(text, TextOf(Over + "/L_PointsFromNext"));
		Assert.Equal(medal == null, Shown(Over + "/L_NoMedal"));
		// Exactly the tier reached is counted once; all the other tiers stay at 0.
		foreach (string tier in new[] { "BronzeMedals", "SilverMedals", "GoldMedals", "PlatinumMedals" }) Assert.Equal(tier == medal ? "1" : "0", Saved(tier));
		Assert.Equal(achievement == null ? new string[0] : new[] { achievement }, Social.reportedProgress.Keys.Where(k => k.EndsWith("_MEDALIST")));
		if (achievement != null) Assert.Contains("Social: achievement " + achievement + " at 100", printed);
	}

	[Fact] // two offers a match, the free one only first; a new match offers again
	public void PlayOnIsOfferedTwiceAMatchAndTheFreeOneOnlyFirst() {
		// Paid test purchases make every PlayOn continue, so only the limit on offers ends the
		// match.
		UnityPurchasing.testPurchasesPaid = true;
		Match();
		ToTimeUp();
		Assert.True(Shown(TimeUp + "/PlayOnFree"));
		Run("tap PlayOn");
		ToTimeUp();
		Assert.True(Shown(TimeUp + "/L_Time"));
		// The second offer shows the countdown without the free option.
		Assert.False(Shown(TimeUp + "/PlayOnFree"));
		Run("tap PlayOn");
		ToTimeUp();
		Assert.False(Shown(TimeUp));
		Assert.True(Shown(Over));
		Run("tap Retry");
		ToTimeUp();
		Assert.True(Shown(TimeUp + "/PlayOnFree"));
	}

	[Fact] // the tab shows once the score passes the best, and a new match hides it
	public void BestTabShowsOncePastTheBestAndTheScoreCarriesTheBest() {
		// A best of 2 is seeded. Two goals only tie it; the third goal passes it, rings the tab
		// and shows it.
		PersistedData.SetData("HighScore", "2");
		Match();
		Assert.Equal("0 (2)", TextOf("Score"));
		Goals(2);
		Assert.Equal("2 (2)", TextOf("Score"));
		Assert.False(Shown(Best));
		Assert.Contains("[sound] BestTabRing", Printed(() => Goals(1)));
		Assert.Equal("3 (2)", TextOf("Score"));
		Assert.True(Shown(Best));
		ToTimeUp();
		Run("tap NoThanks", "tap Retry");
		Assert.False(Shown(Best));
		Assert.Equal("0 (3)", TextOf("Score"));
	}

	[Theory] // match coins per goal only with coin collecting on; the Doubler doubles them at game over
	[InlineData("True", "True", "5", "10")]
	[InlineData("False", "True", "0", "0")]
	public void GoalsEarnCoinsOnlyWithCoinCollectingOn(string coinMode, string doubler, string earned, string credited) {
		// With coin collecting off, no coins are earned even with the Doubler. With it on, the 5
		// match coins are credited as 10 at game over without tapping DoubleCoins.
		PersistedData.SetData("CoinMode", coinMode);
		PersistedData.SetData("Doubler", doubler);
		Match();
		Goals(1);
		Assert.Equal(earned, TextOf("Coins"));
		Assert.Equal(earned, Saved("MatchCoins"));
		ToTimeUp();
		Run("tap NoThanks");
		Assert.Equal(credited, TextOf(Over + "/L_MatchCoins"));
		Assert.Equal(credited, Saved("CurrentCoins"));
		Assert.Equal(credited, Saved("TotalCoins"));
	}
}
