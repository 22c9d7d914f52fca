/*
 * Builds the end-of-match screen each time it is enabled. It reads the match result and coin
 * balances from persisted data, credits the match coins and records a new high score. It then
 * picks a medal tier from the score and updates medal counts, achievements and play-time
 * statistics. PlayerCoinIncrement credits coins both here and again when the doubling reward is
 * granted, which is why matchCoins, totalCoins and doublerOn live in fields. OnDisable removes the
 * overlay and restores the sound volume lowered while the screen was shown.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System;

public class GameOverScreen : MonoBehaviour
{
    int currentScore;
    int highScore;
    int currentCoins;
    int totalCoins;
    int matchCoins;
    /// <summary>
    /// Set from the saved Doubler flag on each enable; when true, every crediting of match coins
    /// counts them twice.
    /// </summary>
    bool doublerOn;
    /// <summary>
    /// The score thresholds of the four medals (50, 100, 150 and 200), which OnEnable sets and the
    /// medal choice uses.
    /// </summary>
    int pointsForBronze;
    int pointsForSilver;
    int pointsForGold;
    int pointsForPlatinum;
    /// <summary>
    /// The medal counts loaded at the start of OnEnable, before this game's medal is added.
    /// </summary>
    int bronzeMedals;
    int silverMedals;
    int goldMedals;
    int platinumMedals;
    [Header("Sounds")]
    public AudioClip medalGet;
    public AudioClip highscoreSound;

    public Text scoreTxt;
    public Text pointsFromNextTxt;
    public Text matchCoinTxt;
    public Text currentCoinTxt;
    public Image medal;
	public GameObject flare;
	public GameObject newText;
    public GameObject noMedalLabel;
    public GameObject Overlay;
	public MenuScreen menuScreen;
	public GameObject replayButton;
	public GameObject coinDoublerBtn;
    public GameObject doublerIcon;
    public GameObject doubledCoinsSucceed;
    public ExplosionForce2D coinExplosion;

    [Header("MedalSprites")]
    public Sprite bronze;
    public Sprite silver;
    public Sprite gold;
    public Sprite platinum;

    void OnEnable()
    {
        if (StatTracker.loadValue("Doubler") == "True")
        {
            doublerIcon.SetActive(true);
            doublerOn = true;
        }
        else
        {
            doublerIcon.SetActive(false);
            doublerOn = false;
        }
        doubledCoinsSucceed.SetActive(false);

		replayButton.SetActive(ReplayManager.IsEnabled());
		coinDoublerBtn.SetActive (true);
        ReplayManager.ResumeRecording();
        Overlay.SetActive(true); 
    
        currentScore = int.Parse(PersistedData.GetData("CurrentScore"));
        highScore = int.Parse(PersistedData.GetData("HighScore"));
        // An empty TotalCoins value is treated as 0; the other values are parsed directly and must
        // hold integers.
        if (PersistedData.GetData("TotalCoins") != string.Empty)
        {
            totalCoins = int.Parse(PersistedData.GetData("TotalCoins"));
        }
        else
        {
            totalCoins = 0;
        }
        currentCoins = int.Parse(PersistedData.GetData("CurrentCoins"));
        matchCoins = int.Parse(PersistedData.GetData("MatchCoins"));
        pointsForBronze = StatTracker.POINTS_FOR_BRONZE;
        pointsForSilver = StatTracker.POINTS_FOR_SILVER;
        pointsForGold = StatTracker.POINTS_FOR_GOLD;
        pointsForPlatinum = StatTracker.POINTS_FOR_PLATINUM;

        // load medals
        bronzeMedals = int.Parse(StatTracker.loadValue("BronzeMedals"));
        silverMedals = int.Parse(StatTracker.loadValue("SilverMedals"));
        goldMedals = int.Parse(StatTracker.loadValue("GoldMedals"));
        platinumMedals = int.Parse(StatTracker.loadValue("PlatinumMedals"));

        // Credits this match's coins right away, before the doubler button and medal logic run.
        PlayerCoinIncrement();
        int totalMatchCoins = 0;
        if (PersistedData.GetData("TotalMatchCoins") != string.Empty)
        {
            totalMatchCoins = int.Parse(StatTracker.loadValue("TotalMatchCoins"));
        }
        totalMatchCoins += matchCoins;
        StatTracker.saveValue("TotalMatchCoins", totalMatchCoins.ToString());

        // With no match coins there is nothing to double, so the reward button is hidden.
        if (matchCoins == 0)
        {
            coinDoublerBtn.SetActive(false);
        }

        if (doublerOn)
        {
            matchCoinTxt.color = new Color32(250, 203, 88, 255);
        }
        else
        {
            matchCoinTxt.color = new Color32(255, 255, 255, 255);
        }
        // On a new best, the score is saved and the effect volume is halved for the fanfare
        // (OnDisable restores it). The score is also reported through Unity's Social API.
        if (highScore < currentScore)
        {
            highScore = currentScore;
            StatTracker.saveValue("HighScore", highScore.ToString());
            SoundManager.instance.sfxSource.volume = 0.5f;
            SoundManager.instance.PlaySingle(highscoreSound);
            newText.SetActive(true);
            Social.ReportScore(currentScore, "YOUR_LEADERBOARD_ID", delegate (bool success)
            {

            });
        }
        else { newText.SetActive(false); }

        scoreTxt.text = currentScore.ToString();        
        medal.color = new Vector4(1, 1, 1, 1);
        noMedalLabel.SetActive(false);

        string appendString = " " + LocalizationManager.GetTermTranslation("GOALS") + " " + LocalizationManager.GetTermTranslation("AWAY FROM") + " ";

        // Tiers are checked from the top down, so a score gets only its highest medal; for
        // example, 120 passes 100 but not 150, earns silver and shows 30 goals away from gold.
        if (currentScore >= pointsForPlatinum)
        {
            pointsFromNextTxt.text = string.Empty;
            medal.sprite = platinum;
			medal.GetComponent<Shadow> ().enabled = true;
			newMedal ();
            StatTracker.saveValue("PlatinumMedals", (platinumMedals + 1).ToString());
            GameCenterManager.updateAchievement("Platinum Medalist", 100.0);
        }
        else if (currentScore >= pointsForGold)
        {
            pointsFromNextTxt.text = (pointsForPlatinum - currentScore).ToString() + appendString + "PLATINUM";
            medal.sprite = gold;
			medal.GetComponent<Shadow> ().enabled = true;
			newMedal ();
            StatTracker.saveValue("GoldMedals", (goldMedals + 1).ToString());
            GameCenterManager.updateAchievement("Gold Medalist", 100.0);

        }
        else if (currentScore >= pointsForSilver)
        {
            pointsFromNextTxt.text = (pointsForGold - currentScore).ToString() + appendString + "GOLD";
            medal.sprite = silver;
			medal.GetComponent<Shadow> ().enabled = true;
			newMedal ();
            StatTracker.saveValue("SilverMedals", (silverMedals + 1).ToString());
            GameCenterManager.updateAchievement("Silver Medalist", 100.0);

        }
        else if (currentScore >= pointsForBronze)
        {
            pointsFromNextTxt.text = (pointsForSilver - currentScore).ToString() + appendString + "SILVER";
            medal.sprite = bronze;
			medal.GetComponent<Shadow> ().enabled = true;
			newMedal();
            StatTracker.saveValue("BronzeMedals", (bronzeMedals + 1).ToString());
            GameCenterManager.updateAchievement("Bronze Medalist", 100.0);
        }
        else
        {
            // Below 50, the bronze sprite stays as a dim silhouette with its animation and flare
            // switched off.
            pointsFromNextTxt.text = (pointsForBronze - currentScore).ToString() + appendString +"BRONZE";
            medal.sprite = bronze;
			medal.GetComponent<Shadow> ().enabled = false;
            noMedalLabel.SetActive(true);
			medal.transform.parent.GetComponent<Animator> ().enabled = false;
			medal.color = new Vector4(0, 0, 0, 0.4f);
			flare.SetActive(false);
        }
        // Uses the counts read before this game's medal was saved, so every tier must already have
        // been earned in an earlier game.
        if (bronzeMedals >0 && silverMedals>0 && goldMedals>0 && platinumMedals>0)
        {
			GameCenterManager.updateAchievement("The Collector", 100.0);
        }

        // Stat tracker updates
        float endTime = Time.realtimeSinceStartup;
        // Match length in real seconds since GameManager.startTime; it replaces the longest game
        // when longer and is always added to the total time played.
        float timePlayed = endTime - GameManager.startTime;
        float longestGame = float.Parse(PersistedData.GetData("LongestGame"));
        float totalTimePlayed = float.Parse(PersistedData.GetData("TotalTimePlayed"));

        if (timePlayed > longestGame) {
            StatTracker.saveValue("LongestGame", timePlayed.ToString());
        }
        StatTracker.saveValue("TotalTimePlayed", (totalTimePlayed + timePlayed).ToString());


    }

	void newMedal()
	{
		// The medal sound is delayed half a second behind the medal animation and flare that start
		// here.
		Invoke ("PlayMedalSound", 0.5f);
		medal.transform.parent.GetComponent<Animator> ().enabled = true;
		medal.color = Vector4.one;
		flare.SetActive (true);
	}

    void PlayMedalSound()
    {
        SoundManager.instance.PlaySingle(medalGet);
    }

    void OnDisable()
    {
        // Both are checked for null so disabling still works when either is missing.
        if (Overlay != null)
        {
            Overlay.SetActive(false);

        }
		if (SoundManager.instance != null) {
			SoundManager.instance.sfxSource.volume = 1f;
		}
    }

    /// <summary>
    /// Credits the match coins, doubled when doublerOn, to both balances, rereading
    /// CurrentCoins so a second call adds to the saved balance. Example without the doubler:
    /// OnEnable credits 10 match coins and shows 10. A later call with CameFromButton credits
    /// another 10, shows 20 and plays the coin burst from the old balance to the new one.
    /// </summary>
    public void PlayerCoinIncrement(bool CameFromButton = false)
    {
        int creditedCoins = matchCoins;
        currentCoins = int.Parse(PersistedData.GetData("CurrentCoins"));
        int newBalance = currentCoins;
        if (doublerOn)
        {
            creditedCoins = matchCoins * 2;
        }
        // Zero match coins leaves the balances unchanged, but they are still saved.
        if (matchCoins > 0)
        {
            totalCoins += creditedCoins;
            newBalance += creditedCoins;
        }
        StatTracker.saveValue("TotalCoins", totalCoins.ToString());
        StatTracker.saveValue("CurrentCoins", newBalance.ToString());
        if (CameFromButton)
        {
            doubledCoinsSucceed.SetActive(true);
            creditedCoins += creditedCoins;
            matchCoinTxt.text = creditedCoins.ToString();
            coinExplosion.ExplodeBegin(currentCoins, newBalance);
        }
        else
        {
            matchCoinTxt.text = creditedCoins.ToString();
            menuScreen.UpdateText();
        }
    }
}
