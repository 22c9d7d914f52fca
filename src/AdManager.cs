/*
 * Shows ads through the IronSource SDK and loads a full-screen house ad served from this game's
 * own server. Awake restores the persisted ALLOW_ADS flag and subscribes to SDK events. When a
 * network is reachable, it also fetches a remote JSON description of the house ad. Start then
 * initializes the SDK. A rewarded video stores callLocation, and its reward is granted only once
 * both the rewarded and closed events have arrived, in either order; the reward then resumes the
 * timer, doubles game-over coins or adds coins. Any failure to show loads the OfflineAd scene, and
 * the house ad is cached under persistentDataPath for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Key under which the ads permission is stored as the text "true" or "false"; the static
	/// allowAds mirrors it so callers can check it without reading storage.
	/// </summary>
	public const string ALLOW_ADS = "ALLOW_ADS";
	public static bool allowAds = true;
    public ExplosionForce2D coinExplosion;
    public CountdownTimer timer;
    public GameOverScreen gameOver;
    public MenuScreen menuScreen;
    public fullScreenAds ads;
	public GameObject doubleCoinsBtn;
	public GameObject coinWatchBtn;
	public GameObject coinTimeLeft;
	public AudioClip doubleCoinSound;
    public string callLocation;
    public int iAPCoinValue;
    int adChanceCount = 0;
    /// <summary>
    /// Counts rewards granted since the last ShowRewardedAd; DoubleCoins and GiveRewardCoins act
    /// only while it is 0, so one video yields at most one reward.
    /// </summary>
    int timesButtonPressed = 0;

    bool rewardedVideoAvailability;
    /// <summary>
    /// The rewarded event sets success and the close event sets closed; whichever of the two
    /// arrives second finds both true and calls HandleVideoAdSuccess.
    /// </summary>
    private bool success = false;
    private bool closed = false;

    string json;

    private void Awake()
    {
        AddListenersForAds();
        // On first run the key is absent, so ads default to allowed and that default is stored.
        if (!PersistedData.HasKey(ALLOW_ADS))
        {
            PersistedData.SetData(ALLOW_ADS, "true");
            allowAds = true;
        }
        else
        {
            // bool.Parse accepts only "true" or "false" in any letter case and throws on any other
            // stored text.
            allowAds = bool.Parse(PersistedData.GetData(ALLOW_ADS));
        }

		// The house-ad fetch starts only when a network is reachable; otherwise neither the remote
		// nor the cached description is loaded during Awake.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
            StartCoroutine(loadText("http://ads.tinystriker.example/fullscreenads.json"));
		}
    }

    void OnApplicationPause(bool isPaused)
    {
        // Passes the app's pause and resume state on to the SDK.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    // Use this for initialization
    void Start()
    {
        // Runs in Start, after Awake has subscribed the handlers, so events raised once the SDK is
        // initialized already reach them.
        IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY", new string[] { "DefaultRewardedVideo", "DefaultInterstitial" });
    }

    public void ShowAd()
    {
		// Interstitials respect allowAds and need a network; the callLocation "Interstitial"
		// matches no branch in HandleVideoAdSuccess, so closing one grants nothing.
		if (AdManager.allowAds && Application.internetReachability != NetworkReachability.NotReachable)
		{
			callLocation = "Interstitial";
			IronSource.Agent.showInterstitial();
		}
    }

    public static void removeAds()
    {
        // Stores the opt-out so Awake reads false on later launches.
        PersistedData.SetData(ALLOW_ADS, "false");
        allowAds = false;
    }

    public void ShowRewardedAd(string locationCalledFrom)
    {
		callLocation = locationCalledFrom;
        // Clears the per-video state so flags or a reward count left from an earlier video cannot
        // trigger or block this one.
        timesButtonPressed = 0;
        success = false;
        closed = false;
        // Rewarded videos are not gated by allowAds; when none is available the failure path runs
        // at once.
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
        }
        else
        {
            HandleVideoAdFailed();
        }
    }

    private void HandleVideoAdSuccess()
    {
        Debug.Log("The ad was successfully shown.");

        // callLocation selects the reward: "TimeUpMenu" resumes play, "GameOverMenu" doubles
        // coins, and "CoinsMenu" adds iAPCoinValue coins; any other value does nothing.
        if (callLocation == "TimeUpMenu")
        {
            PlayOn();
        }
        else if (callLocation == "GameOverMenu")
        {
            DoubleCoins();
        }
        else if (callLocation == "CoinsMenu")
        {
            GiveRewardCoins();
        }
    }

    private void HandleVideoAdSkipped()
    {
        Debug.Log("The ad was skipped before reaching the end.");
        timer.ResetTimer();
		Spinner.HideSpinner();
    }

    private void HandleVideoAdFailed()
    {
        Debug.LogError("The ad failed to be shown.");
        LoadOfflineAd();
    }

    public void PlayOn()
    {
        timer.PlayOn() ;
		Spinner.HideSpinner();
    }

    public void DoubleCoins()
    {
        if (timesButtonPressed == 0)
        {
			gameOver.coinDoublerBtn.SetActive(false);
            gameOver.PlayerCoinIncrement(true);
			Spinner.HideSpinner();
			timesButtonPressed++;
			SoundManager.instance.PlaySingle(doubleCoinSound);
        }
    }

    public void GiveRewardCoins()
    {
        if (timesButtonPressed == 0)
        {
			Spinner.HideSpinner();
            coinWatchBtn.SetActive(false);
            coinTimeLeft.SetActive(true);
            coinTimeLeft.GetComponent<TimeBetweenFreeCoins>().PlayerWatchedVideo();
			timesButtonPressed++;
            SoundManager.instance.PlaySingle(doubleCoinSound);
			// Adds the reward to the stored balance and saves it through StatTracker; for example,
			// a stored 120 with iAPCoinValue 50 saves "170" and animates from 120 to 170.
			// int.Parse throws if the stored text is not an integer.
			int preCoins = int.Parse(PersistedData.GetData("CurrentCoins"));
			var newcoins = iAPCoinValue + preCoins;
			StatTracker.saveValue("CurrentCoins", newcoins.ToString());
			coinExplosion.ExplodeBegin(preCoins, newcoins);
        }
    }

	private void LoadOfflineAd()
	{
		// Loaded additively, so the OfflineAd scene appears on top of the current scene instead of
		// replacing it.
		SceneManager.LoadSceneAsync("OfflineAd", LoadSceneMode.Additive);
	}

    IEnumerator loadText(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        string lastMod = string.Empty;
        // A response is used only if it carries a Last-Modified header; without one, the cached
        // copy is loaded instead.
        if (www.responseHeaders.TryGetValue("LAST-MODIFIED", out lastMod))
        {
            string img = string.Empty;

            var N = JSONObject.Parse(www.text);
            img = N.GetString("image");
            // A change is detected by the image name, not by the header value: the name stored
            // under Last-Modified-ad is compared, and a different name replaces the cached ad.
            if (!(PersistedData.HasKey("Last-Modified-ad")) || img != PersistedData.GetData("Last-Modified-ad"))
            {
                PersistedData.SetData("Last-Modified-ad", img);

                ads = new fullScreenAds();
                Debug.Log("Ios Url - " + ads.iosUrl);
                ads.iosUrl = N.GetString("iosUrl");
                ads.androidUrl = N.GetString("androidUrl");
                Debug.Log("Ios Url - " + ads.iosUrl);
                // The JSON holds a bare image name; the download URL is the fixed ads folder plus
                // that name plus ".jpg".
                ads.image = "http://ads.tinystriker.example/ads/" + N.GetString("image") + ".jpg";
                StartCoroutine(loadimage(ads));

                string newJson = www.text;
                // Removes the ads folder prefix and ".jpg" from the JSON text before caching it,
                // so any full image URLs inside it are stored as bare names.
                newJson = newJson.Replace("http://ads.tinystriker.example/ads/", string.Empty);
                newJson = newJson.Replace(".jpg", string.Empty);
                // Write the string to a file.
                System.IO.File.WriteAllText(Application.persistentDataPath + "/fullscreenads.json", newJson);
                Debug.Log(www.text);
            }
            else
            {
                // The image name is unchanged, so the cached JSON and image are reused rather than
                // downloaded again.
                loadLocalText();
            }

            
        }
        else
        {
            loadLocalText();
        } 
    }

    IEnumerator loadimage(fullScreenAds ad)
    {
        WWW www = new WWW(ad.image);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Saving");
            Texture2D t = www.textureNonReadable;
            Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
            t = www.texture;
            SaveTextureToFile(t, "advert");
            ad.sprite = sprite;
        }
        else
        {
            Debug.Log("Not Saving");
            // On a failed download the ad gets no sprite, and the cached image file is left as it
            // was.
            ad.sprite = null;
        }

    }

    void SaveTextureToFile(Texture2D texture, string fileName)
    {
        // The bytes are PNG even though the file name ends in .jpg; LoadImage detects the format
        // from the content when the file is read back.
        var bytes = texture.EncodeToPNG();
        var file = File.Open(Application.persistentDataPath + "/" + fileName + ".jpg", FileMode.Create);
        var binary = new BinaryWriter(file);
        binary.Write(bytes);
        file.Close();
    }

    Texture2D LoadTextureFromFile(string fileName)
    {
        var bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName + ".jpg");
        // A 1x1 placeholder; LoadImage replaces its size and pixels with those of the decoded
        // image.
        Texture2D t = new Texture2D(1, 1);
        t.LoadImage(bytes);
        return t;
    }


    void loadLocalText()
	{
        try
        {
            // A missing or malformed cache file throws here or inside loadLocalImage, and the
            // catch below then takes over.
            string dataAsJson = System.IO.File.ReadAllText(Application.persistentDataPath + "/fullscreenads.json");

            var N = JSONObject.Parse(dataAsJson);

            ads = new fullScreenAds();

            ads.iosUrl = N.GetString("iosUrl");
            ads.androidUrl = N.GetString("androidUrl");
            // ads.image keeps only the name; the picture itself is read from the "advert" file by
            // loadLocalImage.
            ads.image = N.GetString("image");
            loadLocalImage(ads);
        }
        catch
        {
            Debug.Log("Not Caught");
            // Fallback that holds the store links only, with no image and no sprite.
            ads = new fullScreenAds();
            ads.iosUrl = "https://apps.example/ios/developer";
            ads.androidUrl = "https://apps.example/android/developer";
        }

    }

    void loadLocalImage(fullScreenAds ad)
    {
        Texture2D t = LoadTextureFromFile("advert");
        Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
        ad.sprite = sprite;
    }

    //Rewarded Video
    //Invoked when the RewardedVideo ad view has opened.
    void RewardedVideoAdOpenedEvent()
    {
    }

    //Invoked when the RewardedVideo ad view is about to be closed.     //Your activity will now regain its focus.
    void RewardedVideoAdClosedEvent()
    {
		// For the time-up menu the timer is reset on every close; if the reward has also arrived,
		// PlayOn runs after this reset.
		if (callLocation == "TimeUpMenu")
		{
			timer.ResetTimer();
		}

		Spinner.HideSpinner();
        closed = true;
        if (success && closed)
        {
            HandleVideoAdSuccess();
        }
    }

    //Invoked when there is a change in the ad availability status.   //@param - available - value will change to true when rewarded videos are *available.     //You can then show the video by calling showRewardedVideo().     //Value will change to false when no videos are available.   
    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        rewardedVideoAvailability = available;
    }

    // Invoked when the video ad starts playing. 
    void RewardedVideoAdStartedEvent()
    {

    }

    // Invoked when the video ad finishes playing. 
    void RewardedVideoAdEndedEvent()
    {
    }

    // Invoked when the user completed the video and should be rewarded.  // @param - placement - placement object which contains the reward data
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        // If the close event has already arrived, the reward is granted here; otherwise
        // RewardedVideoAdClosedEvent grants it when it arrives.
        success = true;
        if (success && closed)
        {
            HandleVideoAdSuccess();
        }
    }

    // Invoked when the Rewarded Video failed to show  // @param description - string - contains information about the failure.
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        // Clears both flags so a close event arriving after the failure cannot grant a reward,
        // then loads the offline ad.
        success = false;
        closed = false;
        HandleVideoAdFailed();
    }

    //Interstitial
    //Invoked when the interstitial ad failed to load.   //@param description - string - contains information about the failure.
    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        HandleVideoAdFailed();
    }

    // Invoked when the ad is shown.
    void InterstitialAdShowSucceededEvent()
    {

    }

    // Invoked when the ad fails to show.   // @param description - string - contains information about the failure.
    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
        HandleVideoAdFailed();
    }

    // Invoked when end user clicked on the interstitial ad.
    void InterstitialAdClickedEvent()
    {

    }

    // Invoked when the interstitial ad closed and the user goes back to the application screen.
    void InterstitialAdClosedEvent()
    {
        // Reaches HandleVideoAdSuccess with callLocation as ShowAd set it.
        HandleVideoAdSuccess();
    }

    //Invoked when the interstitial ad was loaded succesfully.
    void InterstitialAdReadyEvent()
    {

    }

    // Invoked when the Interstitial Ad Unit has opened
    void InterstitialAdOpenedEvent()
    {
    }

    //Rewarded Video
    private void AddListenersForAds()
    {
        //Rewarded Video
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        //Interstitial
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
    }

    /// <summary>
    /// Removes every handler added in AddListenersForAds, so the static SDK events no longer call
    /// into this destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        //Rewarded Video
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

        //Interstitial
        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
    }
}
