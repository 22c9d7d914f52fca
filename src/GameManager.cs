using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

/**
 * Handles initiating each level. Controls
 * the GameTimer and sets start and 'out of time' conditions.
 * Simplifies all other actions for scene instantiation.
 */
public class GameManager : MonoBehaviour {
	/** Reference to the Ball script on ballObj */
	private Ball ball;
	/** Reference to DefenderManager script */
	private DefenderManager defender;
	/** Reference to the goalie prefab */
	private Goalie goalie;
	/** Reference to the striker prefab */
	private Striker striker;
	/** Reference to the InputController script */
	private InputController inputController;
	/** Class that measures time, and concurrent values. Also houses the UI to indicate current level */
	private GameTimer timer;
	/** A number keep track of the number of goals scored without being touched by the goalie or a defender */
	private int consecutiveCleanGoals;
	/** Reference to the text component that tracks multipliers and combos;*/
	private Text score;
	private float currentMultiplier;
	/** Sound to play on level start (when time resets to 5) */
	public AudioClip whistleStart;
	/** GameObject representing the ball in the scene */
	public GameObject ballObj;

	/** Sound to play when a combo starts */
	public AudioClip comboStart;
	/** Sound to play when a combo is lost */
	public AudioClip comboLost;

	/** Sound to play when the best score is passed*/
	public AudioClip bestTabRing;

	/** Whether or not the time has expired and player is waiting to retake. Disables canvas input */
	public int canPlayOn;

	public int consecutiveGoals;
	private bool bestTabShowing;
	private int level = 1;
	private float coinValue = 5f;

	/** Time since application started */
	public static float startTime;
	public Text highScore;
	public GameObject coinHolder;
	public Text coins;
	public float coinAmount;
	public bool superCoin;
	public Text currentMultiplierString;

	public GameObject comboHolder;
	public List<Image> comboPips;
	public TrailRenderer ballTrail;
	public Image screenFlash;

	public GameObject bestScore;
	private bool comboMode = true;


	public GameObject scoreButton;

	public GameObject BallObj {
		get {
			return this.ballObj;
		}
	}
	public Striker Striker {
		get {
			return this.striker;
		}
	}

	public int Level {
		get {
			return this.level;
		}

		set {
			// set level if we've gone higher
			this.level = Mathf.Max(this.level, value);

			// only want to setup level if we actually increased level
			if (value == this.level) {
				// update defender positions and accuracy
				this.SetupLevel();

				StatTracker.saveValue("CurrentScore", (level-1).ToString());
				// each goal earns match coins, unless coin collecting is switched off
				if (PersistedData.GetData("CoinMode") != "False") {
					coinAmount += coinValue;
					coins.text = coinAmount.ToString();
					StatTracker.saveValue("MatchCoins", coinAmount.ToString());
				}
				if(highScore.text !="0"){
					score.text = (level-1).ToString()+" ("+highScore.text+")";
				}
				else{
					score.text = (level-1).ToString();
				}
			}
		}
	}
	//Awake is called the first time this object is made active in a scene
	void Awake() {
		// grab components on gameObjects in scene
		this.ball = this.ballObj.GetComponent<Ball>();
		this.defender = GameObject.Find("DefenderManager").GetComponent<DefenderManager>();
		this.goalie = GameObject.Find("Goalie").GetComponent<Goalie>();
		this.striker = GameObject.Find("Striker").GetComponent<Striker>();
		this.inputController = GameObject.Find("Game Scene").GetComponent<InputController>();
		this.highScore.text = PersistedData.GetData("HighScore");
		this.score = GameObject.Find("Score").GetComponent<Text>();
		if(highScore.text !="0"){
			score.text = (level-1).ToString()+" ("+highScore.text+")";
		}
		else{
			score.text = (level-1).ToString();
		}
		this.timer = GameObject.Find("Remaining Time").GetComponent<GameTimer>();
		StatTracker.saveValue ("MatchCoins", "0");
		if (Debug.isDebugBuild) {
			scoreButton.SetActive (true);
		}
	}
	// Use this for initialization
	void Start () {
		//initial setup
		this.SetupLevel();
		this.StartTimer();
		resetConsecutiveGoals ();
	}

	public void resetConsecutiveGoals(){
		consecutiveGoals = 0;
		ComboCaller ();
	}

	private void OnEnable(){
		IAPManager IAP = GameObject.Find ("IAP Manager").GetComponent<IAPManager> ();
		IAP.gm = this;
	}






	/**
	 * Set up the difficulty parameters and  for a level; set striker position;
	 * set defender positions
	 */
	public void SetupLevel() {
		Difficulty diff = this.CalculateDifficulty();
		this.ResetLevel();

		// put striker in place...
		if (this.level == 1) {
			this.striker.transform.position = new Vector3(0f, -3f, -3.5f);
		}
		else {
			this.striker.Position();
		}

		// set goalie position and sliding chance
		if (diff.activeGoalkeeper) {
			this.goalie.gameObject.SetActive(true);
			this.goalie.Position();
			this.goalie.SlidingOdds = diff.goalkeeperSlidingOdds;
		}
		else {
			this.goalie.gameObject.SetActive(false);
		}

		// reset defender grid
		this.defender.CreateGrid(diff.numberOfDefenders);

		// keep trying to put striker in a place that has an open shot
		if (this.level > 50) {
			bool openShot = false;

			int layer = 1 << LayerMask.NameToLayer("Characters"); //only do raycast between Characters
			Vector2 pos = new Vector2(this.striker.transform.position.x, this.striker.transform.position.y);
			RaycastHit2D hit;
			Vector2 dir;

			bool shadowed;

			int countTries = 0;
			int maxTries = 80;
			do {
				openShot = false;

				// reset defender grid if we've tried a bunch of times and no luck
				if (countTries > maxTries) {
					this.defender.CreateGrid(diff.numberOfDefenders);
					countTries = 0;
				}

				// put striker somewhere and take a look around
				this.striker.Position();
				pos = new Vector2(this.striker.transform.position.x, this.striker.transform.position.y);
				shadowed = false;

				// loop through goalie target points
				for (int i = 1; i < this.goalie.validXPositionsPublic.Length - 1; i++) { // we only care about inside goal points, not posts (yet)
					dir = this.goalie.validXPositionsPublic[i] - pos;
					dir.Normalize();

					hit = Physics2D.Raycast(pos, dir, 10f, layer, -50f, 50f);
					if (hit) {
						Debug.DrawLine(pos, hit.point, Color.red, 1f);
						shadowed = true;
					}
					else {
						if (!shadowed) {
							openShot = true;
						}
						shadowed = false;
					}
				}

				countTries++;
			}
			while (!openShot);
		}

		//track consecutive clean goals for achievement
		if(Defender.hit==false && level > 1)
		{
			consecutiveCleanGoals++;
			if(consecutiveCleanGoals == 4)
			{
				GameCenterManager.updateAchievement("Can't Touch This", 100);
				consecutiveCleanGoals = 0;
			}
		}
		else
		{
			consecutiveCleanGoals = 0;
		}
		//check for achievement of making 5 goals in a row
		if(consecutiveGoals == 5)
		{
			GameCenterManager.updateAchievement("Consistency is Key", 100);
		}

		if (int.Parse(highScore.text) != 0) {
			if ((level - 1) > int.Parse (highScore.text)) {
				if (!bestTabShowing) {
					bestScore.SetActive (true);
					bestTabShowing = true;
					SoundManager.instance.PlaySingle (bestTabRing);
				}
			} else if ((level - 1) < int.Parse (highScore.text)) {
				if (bestTabShowing) {
					bestTabShowing = false;
					bestScore.SetActive (false);
				}
			} 
		}
			

	}

	public void ComboCaller(){

		if (comboMode) {
		int pipsFilled = consecutiveGoals % 5;

		if (consecutiveGoals == 0 && timer.remainingTime > 0) {
			pipsFilled = 0;
			if (superCoin == true) {
					if ((level - 1) != 0) {
						SoundManager.instance.PlaySingle (comboLost);
					}
					for (int i = 0; i < comboPips.Count; i++) {
						comboPips [i].color = new Color32 (246, 64, 86, 255);

					}
				ballTrail.startColor = new Color32 (255, 255, 255, 100);
				ballTrail.endColor = new Color32 (255, 255, 255, 100);

			}
			superCoin = false;
			StartCoroutine ("RemovePipsDelay");
		} else if (consecutiveGoals > 0) {
			if (pipsFilled == 0 || superCoin) {
				if(!superCoin){
						Invoke ("DelayedSound", 0.1f);
					for (int i = 0; i < comboPips.Count; i++) {
						comboPips [i].color = new Color32 (250, 203, 88, 255);
					}
					ballTrail.startColor = new Color32 (250, 203, 88, 100);
					ballTrail.endColor = new Color32 (250, 203, 88, 100);
					screenFlash.color = new Color32 (255, 255, 255, 255);
				}

				for (int i = 0; i < comboPips.Count; i++) {
					comboPips [i].enabled = true;
				}
				superCoin = true;
			} else {
				StopCoroutine ("RemovePipsDelay");
				for (int i = 0; i < pipsFilled; i++) {
					comboPips [i].enabled = true;
				}
				for (int i = pipsFilled; i < comboPips.Count; i++) {
					comboPips [i].enabled = false;
				}
			}
		}
	}
	}

	void Update(){
		Color flash = screenFlash.color;
		if (Mathf.Abs(flash.a) > 0.001f) {
			flash.a = Mathf.Lerp (flash.a, 0, 5f * Time.deltaTime);
			screenFlash.color = flash;
		}
	}

	void DelayedSound(){
		SoundManager.instance.PlaySingle (comboStart);
	}

	private IEnumerator RemovePipsDelay(){
		yield return new WaitForSeconds (0.04f);
		for (int i = comboPips.Count - 1; i >= 0; i--) {
			comboPips [i].enabled = false;
			yield return new WaitForSeconds (0.04f);
		}

	}

	public void StartTimer() {
		//start time to get total play time
		if (this.level == 1) {
			GameManager.startTime = Time.realtimeSinceStartup;
			this.resetConsecutiveGoals ();
			this.canPlayOn = 0;
			PersistedData.SetData ("CurrentScore", "0");
			SoundManager.instance.StopMusic ();
			this.highScore.text = PersistedData.GetData ("HighScore");
			ReplayManager.StartRecording ();
		}
	}

	/**
	 * reset timer and reset input system level
	 */
	public void ResetLevel() {
		this.timer.Reset();
		this.timer.Unpause();
		this.ball.Reset();

		Difficulty diff = this.CalculateDifficulty();

		//reset drag/force calcs in input controller
		this.inputController.Reset();


		if(highScore.text !="0"){
			score.text = (level-1).ToString()+" ("+highScore.text+")";
		}
		else{
			score.text = (level-1).ToString();
		}



		if (diff.activeGoalkeeper) {
			this.goalie.gameObject.SetActive(true);
		}
		else {
			this.goalie.gameObject.SetActive(false);
		}

		Defender.totalHits = 0;
		this.defender.level = this.level;
	}

	/**
	 * reset all related level data to original
	 */
	public void resetDifficulty() {
		this.level = 1;
		this.SetupLevel();
		this.ResetLevel();

		//track total games played for achievements
		int gamesPlayed = 0;
		int.TryParse(StatTracker.loadValue("GamesPlayed"), out gamesPlayed);
		gamesPlayed++;
		StatTracker.saveValue("GamesPlayed", gamesPlayed.ToString());
		GameCenterManager.updateAchievement("Dedicated Striker", gamesPlayed);
		if(gamesPlayed == 100)
		{
			GameCenterManager.updateAchievement("Dedicated Striker", 100);
		}
	}

	/**
	 * calculate and return ruleset object to set params for the level
	 */
	private Difficulty CalculateDifficulty() {
		Difficulty diff = new Difficulty();

		if (this.level <= 3) {
			diff.activeGoalkeeper = false;
			diff.numberOfDefenders = 0;
		}
		else if (this.level <= 10) {
			diff.numberOfDefenders = 1;
		}
		else if (this.level <= 20) {
			float chance = UnityEngine.Random.Range(.01f, 1f);
			if (chance <= .75)
				diff.numberOfDefenders = 2;
			else
				diff.numberOfDefenders = 1;

		}
		else if (this.level <= 50) {
			float chance = UnityEngine.Random.Range(.01f, 1f);
			if (chance <= .5)
				diff.numberOfDefenders = 3;
			else if (chance <= .8f)
				diff.numberOfDefenders = 4;
			else
				diff.numberOfDefenders = 5;
		}
		else {
			diff.numberOfDefenders = 5;
		}

		if (this.level > 10) {
			diff.activeGoalkeeper = true;

			if (this.level >= 51) {
				diff.goalkeeperSlidingOdds = 1f;
			}
			else if (this.level >= 15) {
				diff.goalkeeperSlidingOdds = .75f;
			}
		}

		return diff;
	}

	/**
	 * struct to assist in complicated difficulty settings
	 */
	private struct Difficulty {
		public int numberOfDefenders;
		public bool activeGoalkeeper;
		public float goalkeeperSlidingOdds;
	}

}
