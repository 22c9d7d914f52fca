/*
 * Shows a ten-second offline advert, then a continue button that grants the reward for whichever
 * menu asked for the ad and unloads the advert scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OfflineAd : MonoBehaviour
{
    float adTime = 10f;
    AdManager am;
    fullScreenAds ads;
    public Image timer;
    public Text countdown;
    public GameObject ContinueBtn;
    public Image img;
    public openWebpage button;

    void Start()
    {
        am = GameObject.Find("AdManager").GetComponent<AdManager>();
        ads = new fullScreenAds();
        // Uses the AdManager's ad when it has a sprite; otherwise it keeps the button's own store
        // links.
        if (am.ads.sprite != null)
        {
            ads = am.ads;
            img.sprite = ads.sprite;
        }else
        {
            ads.iosUrl = button.iphoneUrl;
            ads.androidUrl = button.androidUrl;
        }
        Spinner.HideSpinner();
    }

    void Update()
    {
        if (adTime > 0.1f)
        {
            adTime -= Time.deltaTime;
            // The fill grows from 0 to 1 over the ten seconds; 3.5 seconds in, adTime is 6.5, the
            // fill is 0.35 and the text reads 6.
            timer.fillAmount = 1 - adTime / 10;
            countdown.text = Mathf.Floor(adTime).ToString();
        }
        else if (!ContinueBtn.activeSelf)
        {

            ContinueBtn.SetActive(true);
            countdown.gameObject.SetActive(false);
            timer.transform.parent.gameObject.SetActive(false);
        }
    }

    public void Continue()
    {
		// callLocation names the menu that opened the ad; an unmatched value grants nothing but
		// still unloads the scene.
		if (am.callLocation == "TimeUpMenu") {
			am.PlayOn ();
		} else if (am.callLocation == "GameOverMenu") {
			am.DoubleCoins ();
		} else if (am.callLocation == "CoinsMenu") {
			am.GiveRewardCoins ();
		}
        SceneManager.UnloadScene("OfflineAd");
    }

    public void AdClick()
    {
        button.iphoneUrl = ads.iosUrl;
        button.androidUrl = ads.androidUrl;
        AnalyticsManager.CustomEventSimpleStatic("OfflineAd.pessed");
    }
}
