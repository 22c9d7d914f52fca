/*
 * Drives the main menu. On each enable it refreshes the stats texts, coins, version and medal
 * icons, starts the music if none is playing, and counts visits to decide when the rate and replay
 * buttons slide in. UpdateText turns the shared StatTracker.StaticStats entries into display
 * strings, computing ratios from persisted totals; the game-over screen also calls it after coins
 * change. The two toggles save the Doubler and CoinMode flags that are read elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class MenuScreen : MonoBehaviour
{	
	public StatTracker st;

	public Text HomeScreenHighScore;
	public Text coinsAmount;
	public Text versionNumber;
	public Text optionsMenuVersionNumber;

	public Image bronze;
	public Image silver;
	public Image gold;
	public Image platinum;

	public GameObject scoreTitle;
	public GameObject medalTitle;
	public GameObject coinsTitle;

    public AudioClip selectSound;
	
	public GameObject rateButton;
	public GameObject watchReplatBtn;

	public Toggle DoublerToggle;
	public Toggle CoinToggle;
    bool DoublerEnabled = true;

	bool CoinCollectModeEnabled = true;

	bool startOnThird = true;
	
	void Awake () {
	}
	
	void OnEnable () {

		if (StatTracker.StaticStats != null) {
			UpdateText ();
			// The high score, coins and medal rows stay hidden until the saved high score is above
			// 0.
			if (int.Parse (PersistedData.GetData ("HighScore")) > 0) {
				scoreTitle.SetActive (true);
				HomeScreenHighScore.gameObject.SetActive (true);
				coinsAmount.gameObject.SetActive (true);
				medalTitle.SetActive (true);
				bronze.gameObject.SetActive (true);
				silver.gameObject.SetActive (true);
				gold.gameObject.SetActive (true);
				platinum.gameObject.SetActive (true);
			}
		}

		if (SoundManager.instance != null && !SoundManager.instance.musicSource.isPlaying) 
        {
			SoundManager.instance.PlayMusic();
		}

		// MenuCount rises on every enable; the rate button appears on the fifth visit and is
		// hidden on the sixth.
		StatTracker.incrementValue ("MenuCount");
		int menuCount = int.Parse (PersistedData.GetData ("MenuCount"));
		if (menuCount == 5) {
			rateButton.SetActive (true);
			rateButton.GetComponent<LerpFromPosition> ().Play ();
		}
		if (menuCount == 6) {
			rateButton.SetActive (false);
		}

		// The replay button appears on visit 3 only while startOnThird is true, and on visit 8 or
		// later, which also resets the count to 0. The next visit reads 1 and, with startOnThird
		// now false, hides it again. After the first cycle, it shows for one visit in every eight.
		if((startOnThird && (menuCount == 3)) || menuCount >= 8)
		{
			startOnThird = false;
			watchReplatBtn.SetActive(true);
			watchReplatBtn.GetComponent<LerpFromPosition> ().Play ();
			if (menuCount >= 8) 
			{
				PersistedData.SetData ("MenuCount", "0");					
			}
		}

		if (menuCount == 4 || ((menuCount == 1) && !startOnThird)) 
		{
			watchReplatBtn.SetActive(false);
		}
		      
    }

	public void UpdateText() {

		st.loadAllValues ();
		for (int i = 0; i < StatTracker.StaticStats.Length; i++) {
			// Stats without a name or a bound Text are skipped.
			if (StatTracker.StaticStats [i].name.Length <= 0 || StatTracker.StaticStats [i].text == null) {
				continue;
			}
			string formattedText = "-";
			// Accuracy is goals over kicks as a rounded percentage, so 30 goals from 120 kicks
			// gives 25%; other percentage stats divide their own value by total goals.
			if (StatTracker.StaticStats [i].name.Equals ("Accuracy") && StatTracker.StaticStats [i].type == stat.Type.Percentage) { // calculate goals / kicks
				formattedText = (float.Parse(PersistedData.GetData("TotalGoals")) * 100 / float.Parse(PersistedData.GetData("KickedCount"))).ToString("0") + "%";
            
			} else if (StatTracker.StaticStats [i].type == stat.Type.Percentage) {
				formattedText = (float.Parse (StatTracker.StaticStats [i].value) * 100 / float.Parse(PersistedData.GetData("TotalGoals"))).ToString("0") + "%";
            
			} else if (StatTracker.StaticStats [i].name.Equals ("AverageAttempts")) {
				// Average attempts is kicks per goal, so 120 kicks and 30 goals show 4.
				formattedText = (float.Parse (PersistedData.GetData("KickedCount")) / float.Parse(PersistedData.GetData("TotalGoals"))).ToString("0");
			
			} else if (StatTracker.StaticStats [i].name.Equals ("AverageTime")) {
				float totalTimePlayedCount = 0f;
				float.TryParse (PersistedData.GetData ("TotalTimePlayed"), out totalTimePlayedCount);
				float gamesPlayedCount = 0f;
				float.TryParse (PersistedData.GetData ("GamesPlayed"), out gamesPlayedCount);

				float averageTime = 0f;
				// Games played is clamped to at least 1, so with no games the raw total is shown;
				// 750 seconds over 5 games is 150 seconds, shown as 02:30.
				averageTime += totalTimePlayedCount / Mathf.Clamp (gamesPlayedCount, 1f, Mathf.Infinity);
				System.TimeSpan averageTimeSpan = System.TimeSpan.FromSeconds (averageTime);
				formattedText = string.Format ("{0:D2}:{1:D2}", averageTimeSpan.Minutes, averageTimeSpan.Seconds);
    
			} else if (StatTracker.StaticStats [i].name.Equals ("AverageMatchCoins")) {
				float totalMatchCoinsCount = 0f;
				float.TryParse (PersistedData.GetData ("TotalMatchCoins"), out totalMatchCoinsCount);
				float gamesPlayedCount = 0f;
				float.TryParse (PersistedData.GetData ("GamesPlayed"), out gamesPlayedCount);
				// 0 coins over 0 games gives NaN, which the check below shows as a dash.
				formattedText = (totalMatchCoinsCount / gamesPlayedCount).ToString ("0");
            
			} else {
				Debug.Log("Name : " + StatTracker.StaticStats [i].name+" Value : "+StatTracker.StaticStats [i].value);
				// An empty stored value becomes nan, so the check below shows it as a dash.
				if(StatTracker.StaticStats [i].value == string.Empty)
				{
					formattedText = "nan";
				}else{
					formattedText = StatTracker.StaticStats [i].value;
				}
			}
            
			// Any text containing NaN, in any letter case, is replaced by a dash; this catches
			// empty values and zero-over-zero divisions.
			if (formattedText.ToUpper ().Contains ("NAN")) {
				StatTracker.StaticStats [i].text.text = "-";
			} else {
				StatTracker.StaticStats [i].text.text = formattedText;
			}
		}

		versionNumber.text = "V"+Application.version;
		// A missing CurrentCoins value is shown and saved as 0, so later parsing finds a number.
		if (StatTracker.loadValue ("CurrentCoins") != string.Empty) {
			coinsAmount.text = StatTracker.loadValue ("CurrentCoins");
		} else {
			coinsAmount.text = "0";
			StatTracker.saveValue ("CurrentCoins", "0");
		}
		optionsMenuVersionNumber.text = "TINY STRIKER V" + Application.version + " 37"; 
		HomeScreenHighScore.text = StatTracker.loadValue ("HighScore");
		UpdateMedals ();
	}

	private void UpdateMedals() {
		Image[] medals = new Image[] { bronze, silver, gold, platinum };

		// top_medal_index ends at the highest tier with any medals earned, and that many icons
		// from bronze upward are lit; gold alone, for example, lights bronze, silver and gold.
		// Icons are only brightened here, never dimmed.
		int top_medal_index = 0;
		if (int.Parse (StatTracker.loadValue ("BronzeMedals")) > 0) { top_medal_index = 1; }
		if (int.Parse (StatTracker.loadValue ("SilverMedals")) > 0) { top_medal_index = 2; }
		if (int.Parse (StatTracker.loadValue ("GoldMedals")) > 0) { top_medal_index = 3; }
		if (int.Parse (StatTracker.loadValue ("PlatinumMedals")) > 0) { top_medal_index = 4; }

		for (int i = 0; i < top_medal_index; i++) {
			medals [i].color = Vector4.one;
		}
	}

	public void PlaySelectSound() {
		SoundManager.instance.PlaySingle (selectSound);
	}

    public void EnableDoubler()
    {
        DoublerEnabled = true;
        // Saves the flag that the game-over screen reads to double match coins.
        StatTracker.saveValue("Doubler", "True");
    }
	
	public void EnableCoinMode() {
		// Coin mode is on unless the saved CoinMode is "False"; each call saves the other value.
		CoinCollectModeEnabled = PersistedData.GetData ("CoinMode") != "False";
		if (CoinCollectModeEnabled) {            
			StatTracker.saveValue ("CoinMode", "False");
		} else {    
			StatTracker.saveValue ("CoinMode", "True");
		}
		CoinCollectModeEnabled = !CoinCollectModeEnabled;        
	}
}
