/*
 * Runs the time-up countdown that offers to continue a finished match before the game-over screen
 * appears. Each enable shows the saved score, best and match coins. Beat then ticks the number
 * down once a second while Update pulses the text's scale along a curve. The GameManager's
 * canPlayOn counter limits how often the offer appears; once it is spent, or the count reaches
 * zero, LoadGameOver swaps to the game-over screen. PlayOn, Retry, StopTimer, ResetTimer and
 * LoadGameOver itself (when No Thanks comes first) cancel or restart the pending Invoke calls so
 * no stale tick fires later.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 618

public class CountdownTimer : MonoBehaviour
{

    private float beatScale = 1.1f;           
    private float beatSpeed = 5f;             
    /// <summary>
    /// Time since the last beat, scaled by beatSpeed; Update feeds it to the curve, and Beat resets
    /// it to 0 to restart the pulse.
    /// </summary>
    private float beatTime;            
    public int timeTotal;             
    public TeamSelect teamSelect;
    public Text timeText;
    private Vector3 startScale;                 
    public AnimationCurve ac;
    public GameObject GameOverScreen;
    int count;
    [Header("Sounds")]
    public AudioClip timeUpSound;
    public AudioClip AppearSound;
    public AudioClip tickSound;
    public AudioClip gameOverWhistleSound;
    public GameObject PlayOnObj;
    public GameObject PlayOnFreeObj;
    public GameObject coinHolder;
    public GameObject newBestGoals;
    public bool countDownFinished = false;
    public Text goalsTxt;
    public Text bestTxt;
    public Text coinTxt;

    private GameObject go;

    void Start()
    {
        go = gameObject;
        startScale = timeText.transform.localScale;
    }
	GameManager gameManager;
    private bool countDown = true;
    void OnEnable()
    {
        countDown = true;
		countDownFinished = false;
        timeText.text = timeTotal.ToString();
        count = timeTotal;
        goalsTxt.text = PersistedData.GetData("CurrentScore");
        bestTxt.text = PersistedData.GetData("HighScore");
        coinTxt.text = PersistedData.GetData("MatchCoins");
        // The first tick comes one second after enabling, so a timeTotal of 5 shows 5, then 4 down
        // to 0, and the game-over screen follows one second after 0 is shown.
        Invoke("Beat", 1f);

		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();

        SoundManager.instance.PlaySingle(AppearSound);
        ReplayManager.PauseRecording();
        // The new-best marker compares numbers parsed from the two texts just filled, so both
        // stored values must be integer strings.
        if ( int.Parse(goalsTxt.text) > int.Parse(bestTxt.text))
        {
            newBestGoals.SetActive(true);
        }
        else
        {
            newBestGoals.SetActive(false);
        }
        if (!bool.Parse(PersistedData.GetData("ALLOW_ADS")))
		{
			PlayOnObj.transform.FindChild("L_Title").gameObject.SetActive(false);

        }
		// canPlayOn counts the offers made: the first enable raises it to 1 and keeps the free
		// continue visible, the second raises it to 2 and hides it, and any later enable goes
		// straight to the game-over screen.
		if (gameManager.canPlayOn < 2) {
			gameManager.canPlayOn++;
			if (gameManager.canPlayOn == 2) {
				PlayOnFreeObj.SetActive (false);
			} else {
				PlayOnFreeObj.SetActive (true);
			}
		} else {
			LoadGameOver ();
		}
    }

    void Update()
    {
        timeText.transform.localScale = Vector3.Lerp(startScale, startScale * beatScale, ac.Evaluate(beatTime));
        beatTime += Time.deltaTime * beatSpeed;
    }

    void Beat()
    {
        // Checking countDown and the object's state makes an already scheduled beat do nothing
        // once the screen is hidden or the countdown has been stopped.
        if (go != null && go.activeSelf && countDown)
        {
            beatTime = 0F;
            count--;
            timeText.text = count.ToString();
            SoundManager.instance.PlaySingle(tickSound);
            if (count != 0)
            {
                Invoke("Beat", 1);
            }
            else
            {
                Invoke("LoadGameOver", 1f);
            }
        }
    }

    public void LoadGameOver()
    {
        CancelInvoke("LoadGameOver");
        countDownFinished = true;
        SoundManager.instance.PlaySingle(timeUpSound);
        SoundManager.instance.PlaySingle(gameOverWhistleSound);
        GameOverScreen.SetActive(true);
        gameObject.SetActive(false);
        gameManager.resetDifficulty();
        coinHolder.SetActive(true);
        coinHolder.transform.FindChild("L_ShopButton").gameObject.SetActive(false);
        // This runs after the game-over screen was enabled, and that screen's OnEnable has already
        // read the saved match coins, so zeroing the text here does not change what it shows.
        coinTxt.text = "0";
        teamSelect.ChooseRandomDefender();

    }

    public void Retry()
    {
		gameManager.transform.parent.gameObject.SetActive(true);
        gameManager.StartTimer();
        GameOverScreen.SetActive(false);
        gameObject.SetActive(false);
        gameManager.ResetLevel();
        // Clears the match coins in the running game and in saved data, so the new attempt starts
        // from zero.
        gameManager.coinAmount = 0f;
        gameManager.coins.text = "0";
        StatTracker.saveValue("MatchCoins", "0");

    }

	public void PlayOn()
    {
        // Cancelling the pending beat or game over and clearing countDown keeps the countdown from
        // reaching LoadGameOver after the player has chosen to continue.
        CancelInvoke("Beat");
        CancelInvoke("LoadGameOver");
        countDown = false;
        ReplayManager.ResumeRecording();
		gameManager.ResetLevel();
		gameManager.transform.parent.gameObject.SetActive(true);
        GameOverScreen.SetActive(false);
        gameObject.SetActive(false);
    }

    public void StopTimer()
    {
        countDown = false;
        CancelInvoke("Beat");
        CancelInvoke("LoadGameOver");
    }

    public void ResetTimer()
    {
        countDown = true;
        timeText.text = timeTotal.ToString();
        count = timeTotal;
        CancelInvoke("Beat");
        CancelInvoke("LoadGameOver");
        Invoke("Beat", 1f);
    }

    public void SkipABeat()
    {
        // Only advances while time remains; it cancels the scheduled tick and runs Beat at once,
        // so the same second is not counted twice.
        if (count > 0)
        {
            CancelInvoke("Beat");
            Beat();
        }
    }

}
