// The play scenes, built in code as the engine's scene files would hold them: the tutorial, the match
// ("Game Scene") and the offline advert. Both pitches share one layout: the goal mouth lies between posts at
// x = ±1.2 on the goal line y = 2.6 and the striker starts at (0, -3), so an upward drag such as
// `drag 0,-3 0,-1 0,1` kicks the ball straight into the goal.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	/** The tutorial: three steps on the pitch (straight shot, curved shot, time meter), then the intro to the match. */
	public static void Tutorial() {
		LayerMask.AddLayer("Characters");
		Transform world = Build.Obj("Tutorial", null).transform;
		GameObject goal = Pitch(world);
		GameObject particle = GoalParticle(world);
		GameObject ball = Ball(world, out _);
		Art("BallShadow", world, 0, -3);

		// players: the striker and its "ready" pose, the defenders' wall of step two, the goalie walking in for the intro
		GameObject striker = Player("Tutorial Striker", world, 0, -3, true);
		GameObject striker2 = Player("Striker 2", world, 0, -3, true).Off();
		GameObject defenders = Build.Obj("Defenders", world);
		foreach (float x in new[] { -.6f, 0f, .6f }) Player("Defender", defenders.transform, x, 0, false, .5f, .5f).Add<Defender>();
		LerpFromPosition defendersSlide = Slide(defenders, -6, 0);
		LerpFromPosition goalie = Slide(Player("Tutorial Goalie", world, 0, 2.2f, false), 4, 0);
		AnimateHand upHand = Hand("UpHand", world, .5f, -3.3f, 0);
		AnimateHand curveHand = Hand("CurveHand", world, .5f, -3.3f, -1);

		// the tutorial's screen: pop-up instructions, the time meter, the teams panel, "I'm ready" and pause
		TutorialManager tm = null;
		Transform hud = Build.UI("Tutorial HUD", null, typeof(Canvas)).transform;
		GameObject pause = Build.Button("PauseButton", hud, () => tm.PauseGame()).gameObject.At(300, 580).Off();
		Text highScore = Build.Text("HighScore", hud);
		PopUpBox step = PopUp("StepByStep", hud, "", 0, 560);
		PopUpBox straight = PopUp("StraightBall", hud, "Swipe up from the ball to shoot", 0, 300);
		PopUpBox curve = PopUp("CurveBall", hud, "Swipe in a curve to bend the ball around the defenders", 0, 300);
		PopUpBox timeLeft = PopUp("TimeLeft", hud, "You have 5 seconds for each shot", 0, 300);
		PopUpBox areYouReady = PopUp("AreYouReady", hud, "Are you ready?", 0, 200);
		PopUpBox getReady = PopUp("GetReady", hud, "GET READY!", 0, 200);
		GameObject metre = Build.Image("TimeMetre", hud).gameObject.At(0, 480).Off();
		Transform fill = Build.Image("Fill", metre.transform).transform;
		GameObject vsTeams = Build.UI("VsTeams", hud).At(0, 100).Off();
		Text strikerTeam = Build.Text("StrikerTeam", vsTeams.transform), defenderTeam = Build.Text("DefenderTeam", vsTeams.transform);
		Build.Text("Vs", vsTeams.transform, "VS");
		LerpFromPosition imReady = Slide(Build.Button("I'm ready", hud, () => tm.PrepareToStart()).gameObject.At(0, -300), 0, -700, true);
		PopUp("TutorialPopUp", null, "", 0, 3.1f).resetAfterPlay = true;

		// the manager sits on the goal's trigger; added last so that the slides have set up before its Start
		tm = goal.Add<TutorialManager>();
		tm.pauseButton = pause; tm.highScoreText = highScore; tm.strikerTeam = strikerTeam; tm.defenderTeam = defenderTeam;
		tm.striker = striker.transform; tm.striker2 = striker2.transform; tm.metre = fill; tm.ac = HeightCurve();
		tm.upHand = upHand; tm.curveHand = curveHand; tm.ballObj = ball; tm.goalParticle = particle; tm.vsTeamPanel = vsTeams;
		tm.defenders = defendersSlide; tm.imReady = imReady; tm.goalie = goalie;
		tm.timeLeft = timeLeft; tm.curveBall = curve; tm.straightBall = straight; tm.getReady = getReady; tm.areYouReady = areYouReady; tm.StepByStep = step;
		tm.kickSound = Build.Clip("Kick"); tm.scoreSound = Build.Clip("Score"); tm.readySound = Build.Clip("Ready"); tm.cheerSound = Build.Clip("Cheer");
		tm.popUpSound = Build.Clip("PopUp"); tm.whistleSound = Build.Clip("Whistle"); tm.netSwoosh = Build.Clip("NetSwoosh");
	}

	/** The match: the "Game Scene" object (input) holding the ball and the GameManager, its HUD, the pitch and the players. */
	public static void GameScene() {
		LayerMask.AddLayer("Characters");
		GameObject scene = Build.Obj("Game Scene", null);
		InputController input = scene.Add<InputController>();
		GameObject ball = Ball(scene.transform, out TrailRenderer trail);
		Art("BallShadow", scene.transform, 0, -3);
		input.ac = HeightCurve();
		input.kickSound = Build.Clip("Kick");
		input.camZoom = Camera.main.GetComponent<CameraZoom>();
		input.camZoom.ball = ball.transform;

		// the HUD: score, best, the 5-second timer bar (GameTimer before GameManager, so its Start runs first), coins, combo pips
		Goal goal = null;
		Transform hud = Build.UI("Game HUD", scene.transform, typeof(Canvas)).transform;
		Build.Text("Score", hud).gameObject.At(0, 580);
		Text highScore = Build.Text("HighScore", hud).gameObject.At(0, 540).Get<Text>();
		GameObject remaining = Build.Image("Remaining Time", hud).gameObject.At(0, 500);
		remaining.Add<GameTimer>();
		Build.Image("TimerSlider", remaining.transform).rectTransform.sizeDelta = new Vector2(400, 20);
		GameObject coinHolder = Build.Image("CoinHolder", hud).gameObject.At(-260, 580);
		Text coins = Build.Text("Coins", coinHolder.transform, "0");
		Text multiplier = Build.Text("Multiplier", hud);
		GameObject comboHolder = Build.UI("ComboHolder", hud).At(0, 460);
		var pips = new List<Image>();
		for (int i = 0; i < 5; i++) { Image pip = Build.Image("Pip", comboHolder.transform); pip.gameObject.At(-80 + 40 * i, 0); pips.Add(pip); }
		Image flash = Build.Image("ScreenFlash", hud);
		flash.color = new Color(1, 1, 1, 0);
		GameObject best = Build.UI("BestScore", hud).At(200, 580).Off();
		Build.Text("Text", best.transform, "NEW BEST!");
		GameObject scoreButton = Build.Button("ScoreButton", hud, () => goal.ScoreButton()).gameObject.At(-300, -580).Off();
		Build.Button("PauseButton", hud, input.PauseGame).gameObject.At(300, 580);

		GameManager gm = Build.Obj("GameManager", scene.transform).Add<GameManager>();
		gm.whistleStart = Build.Clip("WhistleStart"); gm.comboStart = Build.Clip("ComboStart"); gm.comboLost = Build.Clip("ComboLost"); gm.bestTabRing = Build.Clip("BestTabRing");
		gm.ballObj = ball; gm.highScore = highScore; gm.coinHolder = coinHolder; gm.coins = coins; gm.currentMultiplierString = multiplier;
		gm.comboHolder = comboHolder; gm.comboPips = pips; gm.ballTrail = trail; gm.screenFlash = flash; gm.bestScore = best; gm.scoreButton = scoreButton;

		// the pitch and its goal
		Transform pitch = Build.Obj("Pitch", null).transform;
		goal = Pitch(pitch).Add<Goal>();
		goal.goalParticle = GoalParticle(pitch);
		goal.goalSound = Build.Clip("Goal"); goal.netSound = Build.Clip("Net");
		PopUp("PopUp", null, "", 0, 3.1f).resetAfterPlay = true;

		// the players: striker (no collider, the ball starts on him), goalie and five defenders on the "Characters" layer
		Player("Striker", null, 0, -3, true).Add<Striker>();
		Goalie goalie = Player("Goalie", null, 0, 2.2f, false, .6f, .4f).Add<Goalie>();
		goalie.catchSound = Build.Clip("Catch"); goalie.deflectSound = Build.Clip("Deflect");
		Transform defenders = Build.Obj("DefenderManager", null, typeof(DefenderManager)).transform;
		for (int i = 0; i < 5; i++) Player("Defender", defenders, 0, -.4f, false, .4f, .5f).Add<Defender>();
	}

	/** The offline advert: a full-screen picture (opens the store page), a ten-second countdown, then Continue. */
	public static void OfflineAd() {
		GameObject canvas = Build.UI("OfflineAd Canvas", null, typeof(Canvas));
		OfflineAd ad = canvas.Add<OfflineAd>();
		Button advert = Build.Button("Advert", canvas.transform, () => ad.AdClick());
		ad.img = advert.GetComponent<Image>();
		ad.button = advert.gameObject.Add<openWebpage>();
		ad.button.iphoneUrl = "https://apps.example/ios/developer";
		ad.button.androidUrl = "https://apps.example/android/developer";
		advert.onClick.AddListener(ad.button.Clicked);
		GameObject holder = Build.Image("TimerHolder", canvas.transform).gameObject.At(0, 560);
		ad.timer = Build.Image("Timer", holder.transform);
		ad.timer.type = Image.Type.Filled;
		ad.countdown = Build.Text("Countdown", holder.transform, "10");
		ad.ContinueBtn = Build.Button("ContinueBtn", canvas.transform, () => ad.Continue()).gameObject.At(0, -560).Off();
	}

	// ---- pieces both pitches use ----

	/** The pitch: grass, walls round it, the goal line beside the goal, posts (tag "Post") and the net; returns the goal's trigger. */
	static GameObject Pitch(Transform parent) {
		Art("Grass", parent, 0, -1.35f).Scaled(5.9f, 7.9f);
		// name, x, y, width, height
		var walls = new (string, float, float, float, float)[] {
			("Wall L", -2.95f, -1.35f, .1f, 8f), ("Wall R", 2.95f, -1.35f, .1f, 8f), ("Wall Bottom", 0, -5.3f, 6f, .1f),
			("Goal Line L", -2.125f, 2.6f, 1.65f, .1f), ("Goal Line R", 2.125f, 2.6f, 1.65f, .1f),
			("Net", 0, 3.8f, 2.7f, .1f), ("Net L", -1.3f, 3.25f, .1f, 1.1f), ("Net R", 1.3f, 3.25f, .1f, 1.1f) };
		foreach (var (name, x, y, w, h) in walls) Solid(Build.Obj(name, parent).At(x, y), w, h);
		foreach (float x in new[] { -1.2f, 1.2f }) {
			GameObject post = Art("Post", parent, x, 2.6f);
			post.tag = "Post";
			post.Add<CircleCollider2D>().radius = .1f;
		}
		GameObject goal = Build.Obj("Goal", parent).At(0, 3.1f);
		Solid(goal, 2.2f, .6f).isTrigger = true;
		return goal;
	}

	/** The ball (tag "Ball", off until kicked) with its trail as first child. */
	static GameObject Ball(Transform parent, out TrailRenderer trail) {
		GameObject ball = Art("Ball", parent, 0, -3).Off();
		ball.tag = "Ball";
		ball.transform.localScale = Vector3.one * .4f;
		ball.Add<Rigidbody2D>();
		ball.Add<CircleCollider2D>();
		ball.Add<Ball>();
		trail = Build.Obj("Trail", ball.transform).Add<TrailRenderer>();
		return ball;
	}

	/** The goal's burst in the striker's colours (two particle systems). */
	static GameObject GoalParticle(Transform parent) {
		GameObject go = Build.Obj("GoalParticle", parent, typeof(ParticleSystem)).At(0, 3.1f);
		ParticleColours colours = go.Add<ParticleColours>();
		colours.particle1 = go.Get<ParticleSystem>();
		colours.particle2 = Build.Obj("Confetti", go.transform).Add<ParticleSystem>();
		return go;
	}

	/** A player: placeholder sprite, animator and team colours; solid on the "Characters" layer when given a size. */
	static GameObject Player(string name, Transform parent, float x, float y, bool isStriker, float w = 0, float h = 0) {
		GameObject go = Art(name, parent, x, y);
		go.Add<Animator>();
		go.Add<GetTeamColours>().isStriker = isStriker;
		if (w > 0) {
			Solid(go, w, h);
			go.layer = LayerMask.NameToLayer("Characters");
		}
		return go;
	}

	/** The tutorial's pointing hand, sliding up 3 units from x,y and bending sideways by bend on the way. */
	static AnimateHand Hand(string name, Transform parent, float x, float y, float bend) {
		GameObject go = Art(name, parent, x, y);
		go.Add<LineRenderer>();
		AnimateHand hand = go.Add<AnimateHand>();
		hand.sizeCurve = new AnimationCurve(new Keyframe(0, 1.2f), new Keyframe(.2f, 1), new Keyframe(1, 1));
		hand.vertCurve = Build.Curve();
		hand.horCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(.4f, bend), new Keyframe(1, -bend));
		hand.targetPos = new Vector3(0, 3, 0);
		hand.speed = .8f;
		return hand;
	}

	/** A pop-up box (CanvasGroup, PopUpBox) with its "Text" as first child. */
	static PopUpBox PopUp(string name, Transform parent, string text, float x, float y) {
		GameObject go = Build.UI(name, parent, typeof(CanvasGroup)).At(x, y);
		PopUpBox box = go.Add<PopUpBox>();
		box.ac = Build.Curve();
		box.speed = 2f;
		Build.Text("Text", go.transform, text);
		return box;
	}

	/** Slides the object in from (dx, dy) away when played. */
	static LerpFromPosition Slide(GameObject go, float dx, float dy, bool isButton = false) {
		LerpFromPosition slide = go.Add<LerpFromPosition>();
		slide.startPos = new Vector3(dx, dy, 0);
		slide.isButton = isButton;
		slide.ac = Build.Curve();
		return slide;
	}

	/** The ball's height over a kick (the shadow drops away from the ball, the ball grows). */
	static AnimationCurve HeightCurve() {
		return new AnimationCurve(new Keyframe(0, 0), new Keyframe(.2f, 1), new Keyframe(.4f, .3f), new Keyframe(.6f, 0));
	}

	static GameObject Art(string name, Transform parent, float x, float y) {
		GameObject go = Build.Obj(name, parent).At(x, y);
		go.Add<SpriteRenderer>().sprite = Build.Sprite(name);
		return go;
	}

	static BoxCollider2D Solid(GameObject go, float w, float h) {
		BoxCollider2D box = go.Add<BoxCollider2D>();
		box.size = new Vector2(w, h);
		return box;
	}
}
