// The "Menu" scene: the persistent managers, the main camera and the Canvas with every menu screen.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static partial class Scenes {
	/// <summary>
	/// Builds the whole menu scene in one pass. The local helpers below wrap the Build calls and
	/// place each object at a local x, y. Several handlers (play, showMenu, openShop and the button
	/// lambdas) capture objects made elsewhere in this method, so each name they read must be
	/// assigned before that handler can run.
	/// </summary>
	public static void Menu() {
		// ui places a plain UI object at (x, y) in its parent's local space, at the origin by
		// default.
		GameObject ui(string name, Transform parent, float x = 0, float y = 0) => Build.UI(name, parent).At(x, y);
		// txt returns the Text, not its GameObject, so callers can assign it straight to Text
		// fields or call .gameObject when they need the object.
		Text txt(string name, Transform parent, string text = "", float x = 0, float y = 0) { Text t = Build.Text(name, parent, text); t.gameObject.At(x, y); return t; }
		GameObject img(string name, Transform parent, float x = 0, float y = 0) => Build.Image(name, parent).gameObject.At(x, y);
		// Build.Button skips a null click, so btn(..., null) makes a button with no listener yet;
		// on adds the handler later.
		GameObject btn(string name, Transform parent, UnityAction click, float x = 0, float y = 0) => Build.Button(name, parent, click).gameObject.At(x, y);
		// Adds one more listener to the button's existing onClick. It is used where the handler
		// needs a component attached after the button was built.
		void on(GameObject button, UnityAction click) => button.Get<Button>().onClick.AddListener(click);
		AudioClip clip(string name) => Build.Clip(name);
		// Unlike Scenes.Slide, slideIn sets no curve; it only offsets the start by fromX along x
		// and flags the slide as a button.
		LerpFromPosition slideIn(GameObject go, float fromX) { var l = go.Add<LerpFromPosition>(); l.startPos = new Vector3(fromX, 0, 0); l.isButton = true; return l; }
		// Both links come from one page suffix, so web(go, "rate") gives the matching rate page
		// for iPhone and Android.
		openWebpage web(GameObject go, string page) {
			var w = go.Add<openWebpage>();
			w.iphoneUrl = "https://apps.example/ios/" + page;
			w.androidUrl = "https://apps.example/android/" + page;
			return w;
		}

		// Persistent managers
		var sm = Build.Obj("SoundManager", null).Add<SoundManager>();
		// Each call adds a separate AudioSource to the SoundManager's own object, so the five
		// fields below get five sources on that one object.
		AudioSource source() => sm.gameObject.Add<AudioSource>();
		sm.pitchSource = source(); sm.pitchSourceAlt = source(); sm.sfxSource = source(); sm.sfx2Source = source(); sm.musicSource = source();
		// Only the music source is given a clip and set to loop here. The other four sources are
		// left without a clip.
		sm.musicSource.clip = clip("Menu Music");
		sm.musicSource.loop = true;

		// Stats: a trailing % is a percentage, @ a time in seconds, . a float; the shown ones get a row on the stats screen.
		string[] shown = ("HighScore GamesPlayed TotalGoals KickedCount TotalMissed Accuracy% AverageAttempts. PercentClean% PercentDeflected% DefendersHit "
			+ "TimeUpGoals AverageTime@ LongestGame@ TotalTimePlayed@ TotalCoins AverageMatchCoins. BronzeMedals SilverMedals GoldMedals PlatinumMedals").Split(' ');
		// Worked trace of the loop: "Accuracy%" ends in '%' and becomes Percentage named
		// "Accuracy". "AverageTime@" becomes time named "AverageTime". "HighScore" ends in a
		// letter, so it is Integer and keeps its whole name. Every value starts at "0".
		var stats = new List<stat>();
		foreach (string s in shown) {
			char last = s[s.Length - 1];
			stat.Type type = last == '%' ? stat.Type.Percentage : last == '@' ? stat.Type.time : last == '.' ? stat.Type.Float : stat.Type.Integer;
			stats.Add(new stat { name = char.IsLetter(last) ? s : s.Substring(0, s.Length - 1), type = type, value = "0" });
		}
		// These are appended after the shown stats, so stats[0..shown.Length-1] line up one to one
		// with shown. The stats-screen loop further down depends on that.
		foreach (string s in new[] { "CurrentCoins", "CurrentScore", "MatchCoins", "TotalMatchCoins" }) stats.Add(new stat { name = s, type = stat.Type.Integer, value = "0" });
		// Four string stats follow: Doubler starts "False", CoinMode "True", and TeamsUnlocked and
		// TimeLeftToWait start as empty strings.
		foreach (string[] s in new[] { new[] { "Doubler", "False" }, new[] { "CoinMode", "True" }, new[] { "TeamsUnlocked", "" }, new[] { "TimeLeftToWait", "" } })
			stats.Add(new stat { name = s[0], type = stat.Type.String, value = s[1] });
		var st = Build.Obj("StatTracker", null).Add<StatTracker>();
		// StatTracker gets the stats in this order: the shown ones, then the hidden integers, then
		// the strings.
		st.stats = stats.ToArray();

		var ad = Build.Obj("AdManager", null).Add<AdManager>();
		ad.ads = new fullScreenAds();
		ad.doubleCoinSound = clip("Double Coins");
		// Both the ad manager and the IAP manager get their coin amounts as plain integers.
		ad.iAPCoinValue = 50;
		var iap = Build.Obj("IAP Manager", null).Add<IAPManager>();
		// Coins granted per bundle, from smallest to largest: 250, 750, 2000 and 5000.
		iap.gloveOfCoin = 250; iap.bootOfCoin = 750; iap.trophyOfCoin = 2000; iap.goalOfCoin = 5000;
		iap.successSound = clip("Purchase Success");
		iap.failSound = clip("Purchase Fail");
		var levels = Build.Obj("Level Manager", null).Add<LoadScene>();
		var replay = Build.Obj("ReplayManager", null).Add<ReplayManager>();
		Build.Obj("AnalyticsManager", null, typeof(AnalyticsManager));
		Build.Obj("IronSourceManager", null, typeof(IronSourceManager));
		var help = Build.Obj("HelpShiftManager", null).Add<HelpShiftManager>();
		// The coin's ScatteringCoins is pointed at the TrailRenderer on the same object. The coin
		// is then made an asset and handed to ObjectPooler as the object it pools.
		GameObject coin = Build.Obj("Coin", null, typeof(SpriteRenderer), typeof(TrailRenderer), typeof(ScatteringCoins));
		coin.Get<SpriteRenderer>().sprite = Build.Sprite("Coin");
		coin.Get<ScatteringCoins>().trail = coin.Get<TrailRenderer>();
		Engine.MakeAsset(coin);
		Build.Obj("ObjectPooler", null).Add<ObjectPooler>().pooledObject = coin;

		// Camera and the team-coloured background
		GameObject cam = Build.Obj("Main Camera", null).At(0, 0, -10);
		// The "MainCamera" tag lets Camera.main find this camera. Host.Drag and Scenes.GameScene
		// both read Camera.main, and GameScene takes its CameraZoom from it.
		cam.tag = "MainCamera";
		// An orthographic size of 5 gives a view 10 world units tall.
		cam.Add<Camera>().orthographicSize = 5;
		cam.Add<CameraZoom>();
		GameObject bg = Build.Obj("Background", null, typeof(SpriteRenderer));
		bg.Get<SpriteRenderer>().sprite = Build.Sprite("Background");
		var bgColours = bg.Add<GetTeamColours>();
		// This background GetTeamColours is handed to the shop's UpdateBackgroundColours as bg1
		// further down.
		bgColours.isBackground = true;
		Build.Obj("FPS Display", null, typeof(FPSDisplay));

		// Canvas: one UI pixel is 1/128 world unit, so the 720x1280 screen fills the camera's view
		Transform canvas = Build.UI("Canvas", null, typeof(Canvas)).Scaled(10f / 1280, 10f / 1280).transform;
		// Of these screens, only Main Menu and CoinHolder start active. Options, Stats, Shop,
		// Overlay and Game Over start off and are shown by button handlers.
		GameObject main = ui("Main Menu", canvas), options = ui("Options", canvas).Off(), statsScreen = ui("Stats", canvas).Off(), shop = ui("Shop", canvas).Off();
		GameObject holder = ui("CoinHolder", canvas, -200, 580), overlay = img("Overlay", canvas).Off(), gameOver = ui("Game Over", canvas).Off();
		var menu = main.Add<MenuScreen>();
		// StatTracker and MenuScreen are given references to each other.
		st.menu = menu;
		menu.st = st;
		menu.selectSound = clip("Select");
		var share = Build.Obj("ShareHighscore", canvas).Add<ShareHighscore>();
		// showMenu finds the shop button by its name "L_ShopButton" under the holder. That button
		// is added further down, before any click can call this, and renaming it would make Find
		// return null.
		void showMenu() { main.SetActive(true); holder.SetActive(true); holder.transform.Find("L_ShopButton").gameObject.SetActive(true); }
		// Shared by the main Play button and the shop's ShopPlay button. It plays the select
		// sound, starts the level load, and hides the main menu, the shop and the coin holder.
		void play() { menu.PlaySelectSound(); levels.LoadLevel(); main.SetActive(false); shop.SetActive(false); holder.SetActive(false); }

		// Team select (always active: it sets the selected teams at load) and the team button prefab
		GameObject teamButton = Build.Button("TeamButton", null, null).gameObject;
		var tb = teamButton.Add<TeamButton>();
		tb.selectedFrame = img("Frame", teamButton.transform);
		// Each S_Player image gets its own new Material, here and in the purchase panel below.
		img("S_Player", teamButton.transform).Get<Image>().material = new Material();
		tb.lockHolder = img("S_Locked", teamButton.transform);
		tb.bottomBar = img("Bottom_Bar", teamButton.transform, 0, -80);
		tb.costHolder = ui("Cost", teamButton.transform, 0, -80);
		tb.coinCost = txt("L_PlayerCoinCost", tb.costHolder.transform);
		tb.playerName = txt("L_Name", teamButton.transform, "", 0, 80).gameObject;
		// The SELECT and SELECTED labels share one position (0, -80) and both start hidden.
		tb.selectText = txt("L_Select", teamButton.transform, "SELECT", 0, -80).gameObject.Off();
		tb.selectedText = txt("L_Selected", teamButton.transform, "SELECTED", 0, -80).gameObject.Off();
		tb.strikerSelectedSound = clip("Striker Selected");
		tb.purchaseStrikerSound = clip("Purchase Striker");
		Engine.MakeAsset(teamButton);
		GameObject teamSelect = ui("Team Select", canvas);
		teamSelect.Add<TeamDecoder>();
		var ts = teamSelect.Add<TeamSelect>();
		ts.menuScreen = menu;
		ts.prefab = teamButton;

		// Main menu: play, best score and medals, version, the sliding rate/replay buttons, the expandable menu, the upsell pop-up
		GameObject logo = img("Logo", main.transform, 0, 400);
		// The fade's CanvasGroup is added to the logo itself, with a delay of 0.5.
		logo.Add<FadeInAtStart>().cg = logo.Add<CanvasGroup>();
		logo.Get<FadeInAtStart>().delay = 0.5f;
		// The Play button pulses on a curve that goes 1, then 1.1 at the midpoint, then back to 1.
		btn("Play", main.transform, play, 0, -200).Add<Pulse>().ac = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1.1f), new Keyframe(1, 1));
		menu.scoreTitle = txt("L_BestTitle", main.transform, "BEST", 0, 250).gameObject.Off();
		menu.HomeScreenHighScore = txt("L_HighScore", main.transform, "", 0, 200);
		menu.HomeScreenHighScore.gameObject.SetActive(false);
		menu.medalTitle = txt("L_MedalsTitle", main.transform, "MEDALS", 0, 100).gameObject.Off();
		var medals = new Image[4];
		string[] tiers = { "Bronze", "Silver", "Gold", "Platinum" };
		for (int i = 0; i < 4; i++) {
			// Worked positions: the medals sit at x = -150, -50, 50 and 150. They start hidden and
			// tinted black at 40% alpha.
			medals[i] = img(tiers[i], main.transform, -150 + 100 * i, 40).Off().Get<Image>();
			medals[i].color = new Color(0, 0, 0, 0.4f);
		}
		menu.bronze = medals[0]; menu.silver = medals[1]; menu.gold = medals[2]; menu.platinum = medals[3];
		menu.versionNumber = txt("L_Version", main.transform, "", 0, -600);
		// The rate button is built without a handler because its handler needs the openWebpage
		// added on the next lines. A click opens the rate page and then calls RateGame.
		menu.rateButton = btn("RateButton", main.transform, null, 250, -450);
		slideIn(menu.rateButton, 300);
		openWebpage rateLink = web(menu.rateButton, "rate");
		on(menu.rateButton, () => { rateLink.Clicked(); share.RateGame(); });
		menu.watchReplatBtn = btn("WatchReplays", main.transform, replay.ShowEveryPlay, 250, -330);
		slideIn(menu.watchReplatBtn, 300);
		// The MenuItems holder sits at the same spot as MoreButton (-250, -450). MoreButton plays
		// the select sound and calls toggleChildren on it.
		GameObject items = ui("MenuItems", main.transform, -250, -450);
		var expand = items.Add<activateMenuItems>();
		expand.openSound = clip("Menu Open");
		expand.closeSound = clip("Menu Close");
		btn("MoreButton", main.transform, () => { menu.PlaySelectSound(); expand.toggleChildren(); }, -250, -450);
		GameObject upsell = ui("Upsell", main.transform, 0, 150);
		var upsellControl = upsell.Add<ControlUpsell>();
		upsellControl.cg = upsell.Add<CanvasGroup>();
		upsellControl.fadeSpeed = 5;
		upsellControl.popUpSound = clip("Pop Up");
		// The two upsell figures slide in from opposite sides: the striker from -200 and the
		// goalie from +200.
		upsellControl.character = slideIn(img("UpsellStriker", main.transform, -250, 150), -200);
		upsellControl.otherchar = slideIn(img("UpsellGoalie", main.transform, 250, 150), 200);
		upsellControl.text = txt("L_UpsellText", upsell.transform);
		upsellControl.image = img("UpsellIcon", upsell.transform).Get<Image>();
		GameObject upsellButton = btn("UpsellButton", upsell.transform, null);
		upsellControl.button = web(upsellButton, "developer");
		on(upsellButton, () => { upsellControl.button.Clicked(); upsellControl.Clicked(); });
		// Two local ads are defined, index 0 "MORE GAMES" and index 1 "RATE US", and both carry
		// the same developer links.
		upsellControl.localAds = new gameAd[2];
		for (int i = 0; i < 2; i++)
			upsellControl.localAds[i] = new gameAd { text = i == 0 ? "MORE GAMES" : "RATE US", image = Build.Sprite("Upsell " + i), iphoneLink = "https://apps.example/ios/developer", androidLink = "https://apps.example/android/developer" };

		// Options: settings toggles (each moves its knob; music/sound swap their sprite too), rate, help, clear achievements
		menu.optionsMenuVersionNumber = txt("L_OptionsVersion", options.transform, "", 0, -550);
		// Builds one settings toggle that starts on. Build.Toggle sets isOn before any listener
		// exists, so nothing fires while the scene is built. The listener added last runs in
		// order: the sprite swap (only when sprite is true), then the knob move, then the optional
		// then action.
		Toggle setting(string name, string key, bool overwrite, bool sprite, float y, UnityAction then = null) {
			Toggle t = Build.Toggle(name, options.transform, true, null);
			t.gameObject.At(0, y);
			ToggleSprite ico = null;
			if (sprite) {
				ico = t.gameObject.Add<ToggleSprite>();
				ico.sprite = t.GetComponent<Image>();
				ico.on = Build.Sprite(name + " On");
				ico.off = Build.Sprite(name + " Off");
				ico.soundOn = key;
			}
			// The knob starts at x = 30 inside the toggle with an Offset of -60, and it saves
			// under the same key as the sprite's soundOn.
			var knob = ui("Knob", t.transform, 30).Add<ToggleSlider>();
			knob.Offset = new Vector3(-60, 0, 0);
			knob.SavedData = key;
			knob.OverwriteData = overwrite;
			t.onValueChanged.AddListener(isOn => { if (ico) ico.Toggle(); knob.TogglePos(); then?.Invoke(); });
			return t;
		}
		// Settings rows run from y = 400 down to 0, with Doubler set apart at -475. Only the music
		// toggle calls sm.PlayMusic after switching.
		setting("MusicToggle", "MusicMuted", false, true, 400, sm.PlayMusic);
		setting("SoundToggle", "SfxMuted", false, true, 300);
		setting("NotificationsToggle", "AllowNotifications", true, false, 200);
		setting("RecordingToggle", "RecordGameplay", true, false, 100);
		// The coin-mode and doubler toggles are kept on the menu, and their changes call
		// EnableCoinMode and EnableDoubler.
		menu.CoinToggle = setting("CoinModeToggle", "CoinMode", false, false, 0, menu.EnableCoinMode);
		menu.DoublerToggle = setting("DoublerToggle", "Doubler", false, false, -475, menu.EnableDoubler);
		menu.DoublerToggle.interactable = PersistedData.GetData("Doubler") == "True"; // the Doubler is bought, never switched on for free
		GameObject rate = btn("Rate", options.transform, null, 0, -100);
		openWebpage rateLink2 = web(rate, "rate");
		on(rate, () => { rateLink2.Clicked(); share.RateGame(); });
		btn("HelpButton", options.transform, help.loadFAQ, 0, -200);
		btn("ContactButton", options.transform, help.loadContactForm, 0, -300);
		GameObject clear = btn("ClearAchievements", options.transform, null, 0, -400);
		var clearAchievements = clear.Add<ClearAchievements>();
		clearAchievements.success = clip("Success");
		clearAchievements.fail = clip("Fail");
		// The clear-achievements button also carries DeactivateOnAndroid, and its click goes to
		// ClearAchievements.Clicked.
		clear.Add<DeactivateOnAndroid>();
		on(clear, clearAchievements.Clicked);
		btn("OptionsBack", options.transform, () => { menu.PlaySelectSound(); options.SetActive(false); }, -300, 580);

		// Stats: a masked row per shown stat, its label scrolling when too long
		for (int i = 0; i < shown.Length; i++) {
			// stats[i] is the i-th shown stat because the shown ones were added first.
			string name = stats[i].name;
			// Worked positions: with 20 shown stats, rows run from y = 500 for HighScore down to
			// 500 - 50×19 = -450 for PlatinumMedals. Each row is a 400×40 mask.
			var mask = ui("Row_" + name, statsScreen.transform, 0, 500 - 50 * i).Add<RectMask2D>();
			mask.rectTransform.sizeDelta = new Vector2(400, 40);
			// The value text sits at x = 200 and becomes that stat's text field.
			stats[i].text = txt(name, mask.transform, "", 200);
			// The regex puts a space before every capital except the first letter, so
			// "PercentDeflected" becomes "PERCENT DEFLECTED". ScrollOverflow gets the row's mask
			// and value text.
			var scroll = txt("L_" + name, mask.transform, Regex.Replace(name, "(?<=.)([A-Z])", " $1").ToUpper()).gameObject.Add<ScrollOverflow>();
			stats[i].text.fontSize = scroll.GetComponent<Text>().fontSize = 40;
			scroll.mask = mask;
			scroll.value = stats[i].text;
		}
		btn("StatsBack", statsScreen.transform, () => { menu.PlaySelectSound(); statsScreen.SetActive(false); }, -300, 580);

		// Shop: Teams and Coins tabs; the team carousel, its unlock-all panel and purchase panel; coin bundles, doubler, restore, free coins
		var tabs = shop.Add<ShopToggle>();
		var shopPage = shop.Add<UpdateBackgroundColours>();
		shopPage.bg1 = bgColours;
		ts.shopToggle = tabs;
		// Each tab has a selected and an unselected button at the same spot. At start, Teams shows
		// its selected form and Coins its unselected form, while the team panel is shown and the
		// coin panel is hidden.
		tabs.buttonTeam1 = btn("TeamsTabSelected", shop.transform, () => tabs.SwitchTabs("Teams"), -150, 500);
		tabs.buttonTeam2 = btn("TeamsTab", shop.transform, () => tabs.SwitchTabs("Teams"), -150, 500).Off();
		tabs.buttonCoin1 = btn("CoinsTab", shop.transform, () => tabs.SwitchTabs("Coins"), 150, 500);
		tabs.buttonCoin2 = btn("CoinsTabSelected", shop.transform, () => tabs.SwitchTabs("Coins"), 150, 500).Off();
		tabs.teamPanel = ui("TeamPanel", shop.transform);
		tabs.coinPanel = ui("CoinPanel", shop.transform).Off();
		btn("ShopBack", shop.transform, () => { menu.PlaySelectSound(); shop.SetActive(false); }, -300, 580);
		Transform teams = tabs.teamPanel.transform, coins = tabs.coinPanel.transform;
		var maskBox = ui("Mask", teams).Add<RectMask2D>();
		ts.maskingBox = maskBox.rectTransform;
		GameObject carousel = ui("Carousel", maskBox.transform);
		carousel.Get<RectTransform>().sizeDelta = new Vector2(720, 300);
		// Turning a page of the scroll-snap carousel calls slider.selectItem.
		var snap = carousel.Add<HorizontalScrollSnap>();
		GameObject content = ui("TeamContent", carousel.transform);
		// teamContent and strikerContent refer to the same transform, while the defender content
		// starts hidden.
		ts.teamContent = ts.strikerContent = content.transform;
		ts.defenderContent = ui("DefenderContent", maskBox.transform).Off().transform;
		var slider = content.Add<SliderSelect>();
		slider.isStriker = true;
		slider.txt = txt("L_TeamName", teams, "", 0, -250);
		snap.onPageChanged.AddListener(slider.selectItem);
		GameObject unlockPanel = ui("UnlockTeamsPanel", teams, 0, -400);
		ts.unlockTeamsPanel = unlockPanel;
		// The unlock button calls iap.BuyTeamUnlock, and its price label is a child of the button.
		ts.unlockButton = btn("UnlockAllTeams", unlockPanel.transform, iap.BuyTeamUnlock);
		iap.allTeamsCost = txt("L_Price", ts.unlockButton.transform);
		ts.unlockText = txt("L_UnlockText", unlockPanel.transform, "UNLOCK ALL TEAMS", 0, 60).gameObject;
		// ShopPlay sits at the same spot as the unlock panel (0, -400) and starts hidden.
		ts.playButton = btn("ShopPlay", teams, play, 0, -400).Off();
		GameObject purchase = ui("PurchasePanel", teams).Off();
		ts.purchasePanelOrigin = purchase;
		GameObject teamNew = ui("TeamNew", purchase.transform);
		img("S_Player", teamNew.transform).Get<Image>().material = new Material();
		ts.playerCostTxt = txt("L_PlayerCoinCost", ui("Cost", teamNew.transform, 0, -80).transform);
		txt("L_Name", teamNew.transform, "", 0, 80);
		// The purchase button gets no handler here.
		ts.purchaseButton = btn("PurchaseButton", purchase.transform, null, 0, -200).Get<Button>();
		btn("ClosePurchase", purchase.transform, ts.ClosePurcaseWindow, 200, 200);
		string[] bundles = { "Glove", "Boot", "Trophy", "Goal" };
		UnityAction[] buys = { iap.BuyGloveOfCoins, iap.BuyBootOfCoins, iap.BuyTrophyOfCoins, iap.BuyGoalOfCoins };
		var prices = new Text[4];
		// Worked positions: the bundle buttons stand at y = 350, 240, 130 and 20, each with its
		// L_Price text as a child.
		for (int i = 0; i < 4; i++) prices[i] = txt("L_Price", btn("Buy" + bundles[i] + "OfCoins", coins, buys[i], 0, 350 - 110 * i).transform);
		iap.gloveOfCoinsCost = prices[0]; iap.bootOfCoinsCost = prices[1]; iap.trophyOfCoinsCost = prices[2]; iap.goalOfCoinsCost = prices[3];
		GameObject buyDoubler = btn("BuyDoubler", coins, iap.BuyDoubler, 0, -100);
		iap.doublerCost = txt("L_Price", buyDoubler.transform);
		// "DOUBLER PURCHASED" shares BuyDoubler's spot and starts hidden. CoinHolderDoubler is
		// given both.
		GameObject doublerBought = txt("L_DoublerPurchased", coins, "DOUBLER PURCHASED", 0, -100).gameObject.Off();
		btn("RestorePurchases", coins, iap.RestorePurchases, 0, -450);
		// The FreeCoins button and its wait timer share the spot (0, -250), and the timer starts
		// hidden. TimeBetweenFreeCoins holds the button as watchVideoBtn.
		ad.coinWatchBtn = btn("FreeCoins", coins, () => ad.ShowRewardedAd("CoinsMenu"), 0, -250);
		ad.coinTimeLeft = ui("FreeCoinsTimer", coins, 0, -250).Off();
		var freeCoins = ad.coinTimeLeft.Add<TimeBetweenFreeCoins>();
		freeCoins.timeLeftDisplay = txt("L_TimeLeft", ad.coinTimeLeft.transform);
		freeCoins.timeBetweenFreeCoins = 6;
		freeCoins.watchVideoBtn = ad.coinWatchBtn;
		shopPage.tbfc = freeCoins;
		// Shared by the ShopButton menu item and the coin holder's L_ShopButton. It also calls
		// slider.ShowSelected when the shop opens.
		void openShop() { menu.PlaySelectSound(); shop.SetActive(true); slider.ShowSelected(); }

		// Expandable menu items (they slide up out of the More button)
		string[] itemNames = { "OptionsButton", "StatsButton", "ShopButton" };
		// The shop entry is null, so the loop below gives the ShopButton openShop instead of a
		// plain screen toggle.
		GameObject[] itemScreens = { options, statsScreen, null };
		for (int i = 0; i < 3; i++) {
			GameObject screen = itemScreens[i];
			// screen is declared inside the loop, so each lambda captures its own screen rather
			// than the last one.
			UnityAction open = screen ? () => { menu.PlaySelectSound(); screen.SetActive(true); } : openShop;
			// Worked positions: the items sit at y = 120, 240 and 360 above the holder.
			btn(itemNames[i], items.transform, open, 0, 120 * (i + 1)).Add<ExpandableItem>();
		}

		// Coin holder: the coin bar with its shop button and doubler icon, and the burst of coins that flies into it
		holder.Add<Animator>();
		var bounce = holder.Add<ScaleBounce>();
		bounce.coinHolder = holder;
		bounce.bounce = clip("Coin Bounce");
		// The coin icon is also the target the coin burst flies to.
		menu.coinsTitle = img("CoinIcon", holder.transform);
		menu.coinsAmount = txt("L_Coins", holder.transform, "0", 80);
		btn("L_ShopButton", holder.transform, openShop, 250);
		var doubler = holder.Add<CoinHolderDoubler>();
		doubler.doubler = img("Doubler", holder.transform, -60);
		doubler.doublerBtn = buyDoubler;
		doubler.doublerPurchasedBtn = doublerBought;
		var burst = ui("CoinExplosion", canvas).Add<ExplosionForce2D>();
		burst.destination = menu.coinsTitle;
		burst.coinHolder = holder;
		burst.coinText = menu.coinsAmount;
		// The ad manager and the IAP manager share one coin burst.
		ad.coinExplosion = iap.coinExplosion = burst;

		// Pause
		GameObject pause = ui("Pause", canvas).Off();
		var pauseGame = pause.Add<PauseGame>();
		pauseGame.button = clip("Button");
		btn("Resume", pause.transform, () => { pauseGame.Clicked(); pause.SetActive(false); }, 0, 100);
		// Home calls Clicked and GoHome, hides the pause screen, and restores the main menu
		// through showMenu.
		btn("Home", pause.transform, () => { pauseGame.Clicked(); pauseGame.GoHome(); pause.SetActive(false); showMenu(); }, 0, -100);

		// Time-up: the countdown with free (rewarded ad) and paid play-on, skip and no-thanks
		GameObject timeUp = ui("Time-Up", canvas).Off();
		var countdown = timeUp.Add<CountdownTimer>();
		countdown.timeTotal = 5;
		countdown.teamSelect = ts;
		countdown.timeText = txt("L_Time", timeUp.transform, "", 0, 300);
		// The countdown curve runs from 1 down to 0, over a total time of 5.
		countdown.ac = AnimationCurve.EaseInOut(0, 1, 1, 0);
		countdown.GameOverScreen = gameOver;
		countdown.timeUpSound = clip("Time Up");
		countdown.AppearSound = clip("Appear");
		countdown.tickSound = clip("Tick");
		countdown.gameOverWhistleSound = clip("Game Over Whistle");
		// Skip is sized 720×1280, the whole canvas, so a tap anywhere on the time-up screen
		// reaches SkipABeat.
		btn("Skip", timeUp.transform, countdown.SkipABeat).GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
		// Stops the countdown before showing the rewarded ad tagged "TimeUpMenu".
		countdown.PlayOnFreeObj = btn("PlayOnFree", timeUp.transform, () => { countdown.StopTimer(); ad.ShowRewardedAd("TimeUpMenu"); }, 0, 0);
		countdown.PlayOnObj = btn("PlayOn", timeUp.transform, iap.BuyPlayOn, 0, -120);
		txt("L_Title", countdown.PlayOnObj.transform, "NO ADS", 0, 40);
		iap.symbol = txt("L_Symbol", countdown.PlayOnObj.transform, "", -60);
		btn("NoThanks", timeUp.transform, countdown.LoadGameOver, 0, -300);
		countdown.coinHolder = holder;
		countdown.newBestGoals = txt("L_NewBest", timeUp.transform, "NEW BEST!", 0, 400).gameObject;
		countdown.goalsTxt = txt("L_Goals", timeUp.transform, "", -150, 200);
		countdown.bestTxt = txt("L_Best", timeUp.transform, "", 0, 200);
		countdown.coinTxt = txt("L_MatchCoins", timeUp.transform, "", 150, 200);
		iap.ts = ts;
		iap.shopPage = shopPage;
		// The IAP manager and the ad manager share the same countdown and menu screen.
		iap.timer = ad.timer = countdown;
		iap.menuScreen = ad.menuScreen = menu;

		// Game over: score, medal, coins (double them with a rewarded ad), retry, home, share and replay
		var over = gameOver.Add<GameOverScreen>();
		ad.gameOver = over;
		over.medalGet = clip("Medal");
		over.highscoreSound = clip("Highscore");
		over.scoreTxt = txt("L_Score", gameOver.transform, "", 0, 400);
		over.pointsFromNextTxt = txt("L_PointsFromNext", gameOver.transform, "", 0, 100);
		over.matchCoinTxt = txt("L_MatchCoins", gameOver.transform, "", 0, 0);
		over.currentCoinTxt = txt("L_CurrentCoins", gameOver.transform, "", 0, -50);
		GameObject medal = ui("MedalHolder", gameOver.transform, 0, 250);
		medal.Add<Animator>();
		over.medal = img("Medal", medal.transform).Get<Image>();
		over.medal.gameObject.Add<Shadow>();
		over.flare = img("Flare", medal.transform);
		over.bronze = Build.Sprite("Bronze Medal"); over.silver = Build.Sprite("Silver Medal"); over.gold = Build.Sprite("Gold Medal"); over.platinum = Build.Sprite("Platinum Medal");
		over.newText = txt("L_New", gameOver.transform, "NEW BEST!", 0, 470).gameObject;
		over.noMedalLabel = txt("L_NoMedal", gameOver.transform, "NO MEDAL", 0, 180).gameObject;
		over.Overlay = overlay;
		over.menuScreen = menu;
		over.coinExplosion = burst;
		over.doublerIcon = img("DoublerIcon", gameOver.transform, 100, 0);
		over.doubledCoinsSucceed = txt("L_DoubledCoins", gameOver.transform, "COINS DOUBLED!", 0, -100).gameObject;
		// One DoubleCoins button is kept by both the game-over screen and the ad manager. A click
		// shows the rewarded ad tagged "GameOverMenu".
		over.coinDoublerBtn = ad.doubleCoinsBtn = btn("DoubleCoins", gameOver.transform, () => ad.ShowRewardedAd("GameOverMenu"), 0, -100);
		over.replayButton = btn("Replay", gameOver.transform, replay.ShareRecording, 200, -450);
		btn("Share", gameOver.transform, share.shareScore, -200, -450);
		btn("Retry", gameOver.transform, () => { countdown.Retry(); holder.SetActive(false); }, 0, -250);
		// Order on going home: unload the scene, stop recording, hide game over, restore the menu,
		// then call ShowAd.
		btn("GameOverHome", gameOver.transform, () => { levels.UnloadScene(); ReplayManager.StopRecording(); gameOver.SetActive(false); showMenu(); ad.ShowAd(); }, 0, -350);
		var confetti = ui("Confetti", gameOver.transform, 0, 250).Add<ParticleColours>();
		// The game-over confetti uses the same two-system ParticleColours layout as the pitch's
		// goal burst.
		confetti.particle1 = Build.Obj("Particles1", confetti.transform, typeof(ParticleSystem)).Get<ParticleSystem>();
		confetti.particle2 = Build.Obj("Particles2", confetti.transform, typeof(ParticleSystem)).Get<ParticleSystem>();

		// Spinner (on top; it finds itself by name and hides in Awake)
		GameObject spinner = ui("Spinner", canvas);
		spinner.Add<Spinner>();
		img("Wheel", spinner.transform);
	}
}
