/*
 * Rotates a pop-up panel through a list of promotional ads, each with text, an icon and store
 * links for iOS and Android. Start either downloads the ad list as JSON or falls back to a copy
 * cached on disk and then to the ads set in the inspector. Downloaded icons are saved as PNG files
 * next to the cache. reveal and hide keep rescheduling each other with Invoke: reveal fills the
 * panel with the next ad, and hide times two characters' animations. Update eases the panel's
 * alpha and scale toward the state held in revealing, and disabling the object cancels the timers
 * and snaps everything back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using Boomlagoon.JSON;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControlUpsell : MonoBehaviour {

    public CanvasGroup cg;
    public float fadeSpeed;
    public LerpFromPosition character;
    public LerpFromPosition otherchar;

    public Text text;
    public Image image;
    public openWebpage button;
    public gameAd[] localAds;
    public float displayTime = 5;
    public float delay = 20;

    public AudioClip popUpSound;

    /// <summary>
    /// True while the panel should be visible; Update eases alpha and scale toward 1 when it is set
    /// and toward 0 when it is clear.
    /// </summary>
    private bool revealing;
    private RectTransform trans;
    /// <summary>
    /// Index of the ad on display; reveal increments it before use and wraps it to 0 past the end.
    /// </summary>
    private int adCount;
    private webAd[] ads;
    private bool playedFirst;
    private string json;

    private float initialDelay = 15f;

	// Use this for initialization
	void Start () {
        AttemptDownload();
        trans = transform.GetComponent<RectTransform>();
        Invoke("reveal", initialDelay);
        // The other character reverses one second before the first reveal, at 14 seconds.
        otherchar.Invoke("Reverse", initialDelay - 1f);
        // Unity calls OnEnable before Start on the first activation, so this flag makes OnEnable
        // replay the animations only on later re-enables.
        playedFirst = true;
	}

    /// <summary>
    /// Puts the panel back to hidden and cancels every pending reveal, hide and character timer, so
    /// a later enable starts a fresh schedule.
    /// </summary>
    void OnDisable()
    {
		cg.alpha = 0f;
		trans.localScale = Vector3.zero;
		revealing = false;
		if (character != null)
		{
			character.transform.position = character.startPos;
			character.CancelInvoke("Play");
			character.CancelInvoke("Reverse");
		}
		if (otherchar != null)
		{
			otherchar.transform.position = otherchar.startPos;
			otherchar.CancelInvoke("Play");
			otherchar.CancelInvoke("Reverse");
		}
		CancelInvoke("reveal");
		CancelInvoke("hide");
    }

    void OnEnable()
    {
        if(playedFirst)
        {
            character.Play();
            otherchar.Reverse();
            // A re-enabled panel shows its next ad after a fifth of delay, for example 4 seconds
            // with the default of 20.
            Invoke("reveal", delay / 5);
        }
    }

	/// <summary>
	/// Downloads the ad's icon, makes a centred sprite at 100 pixels per unit and caches the image
	/// as a PNG named "icon" plus the ad id. On a request error the sprite is cleared instead.
	/// </summary>
	IEnumerator loadimage(webAd ad)
	{
		var www = new WWW(ad.icon);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.textureNonReadable;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            
            texture = www.texture;
            SaveTextureToFile(texture, "icon"+ad.id);

            ad.sprite = sprite;
        }
        else
        {
            ad.sprite = null;
        }

	}

    /// <summary>
    /// FileMode.Create replaces any existing file of the same name under persistentDataPath.
    /// </summary>
    private void SaveTextureToFile(Texture2D texture, string fileName)
    {
        var bytes = texture.EncodeToPNG();
        var file = File.Open(Application.persistentDataPath + "/" + fileName + ".png", FileMode.Create);
        var binary = new BinaryWriter(file);
        binary.Write(bytes);
        file.Close();
    }

    /// <summary>
    /// LoadImage resizes the 1x1 placeholder to the PNG's real size. A missing file makes
    /// ReadAllBytes throw, and inside loadLocalText that exception sends the code to the inspector
    /// ads.
    /// </summary>
    private Texture2D LoadTextureFromFile(string fileName)
    {
        byte[] bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + fileName+ ".png");

        Texture2D tex = new Texture2D(1, 1);
        tex.LoadImage(bytes);

        return tex;
    }


    IEnumerator loadText(string url)
    {

        var www = new WWW(url);
        yield return www;

        string lastMod = string.Empty;

        // The JSON is parsed only when the request succeeded and the server's Last-Modified header
        // differs from the stored one; an unchanged header means the cached file is used instead.
        www.responseHeaders.TryGetValue("LAST-MODIFIED", out lastMod);
        if (string.IsNullOrEmpty(www.error) && (!PersistedData.HasKey("Last-Modified") || lastMod != PersistedData.GetData("Last-Modified")))
        {
            PersistedData.SetData("Last-Modified", lastMod);

            JSONObject jObj = JSONObject.Parse(www.text);
            // Ads are grouped under the lower-cased current language name; if that array is
            // missing, the cache is used.
            JSONArray jAds = jObj.GetArray(LocalizationManager.CurrentLanguage.ToLower());
            if (jAds == null)
            {
                loadLocalText("upsell");
                yield break;
            }

            ads = new webAd[jAds.Length];

            for (int i = 0; i < jAds.Length; i++)
            {
                ads[i] = new webAd();

                ads[i].id = (int)jAds[i].Obj.GetNumber("id");
                ads[i].text = jAds[i].Obj.GetString("text").ToUpper();
                ads[i].iosUrl = jAds[i].Obj.GetString("iosUrl");
                ads[i].androidUrl = jAds[i].Obj.GetString("androidUrl");
                ads[i].icon = jAds[i].Obj.GetString("icon");

                StartCoroutine(loadimage(ads[i]));
            }

            string content = www.text;

            // Removes the icon host prefix and the .png extension, so each cached icon field
            // becomes a bare name that loadLocalImage reads as name.png from persistentDataPath.
            content = content.Replace("http://upsell-content.example/icons/", string.Empty);

			content = content.Replace(".png",string.Empty);

            File.WriteAllText(Application.persistentDataPath + "/upsell.json", content);
        }
        else
        {
            loadLocalText("upsell");
            //atmpt to load
        }


    }

    /// <summary>
    /// Builds the ads from the cached upsell.json for the current language. Any exception, such as
    /// a missing file, a missing language array (null Length) or a missing icon PNG, drops into the
    /// catch.
    /// </summary>
    void loadLocalText(string url)
    {

        try
        {

            string content = File.ReadAllText(Application.persistentDataPath + "/upsell.json");

            JSONObject jObj = JSONObject.Parse(content);
            JSONArray jAds = jObj.GetArray(LocalizationManager.CurrentLanguage.ToLower());

            ads = new webAd[jAds.Length];

            for (int i = 0; i < jAds.Length; i++)
            {
                ads[i] = new webAd();

                ads[i].id = (int)jAds[i].Obj.GetNumber("id");
                ads[i].text = jAds[i].Obj.GetString("text").ToUpper();
                ads[i].iosUrl = jAds[i].Obj.GetString("iosUrl");
                ads[i].androidUrl = jAds[i].Obj.GetString("androidUrl");
                ads[i].icon = jAds[i].Obj.GetString("icon");

                loadLocalImage(ads[i]);
            }
        }
        catch
        {
            // The inspector ads take their array index as id and already hold their sprites, so no
            // image loading is needed.
            ads = new webAd[localAds.Length];

            for (int i = 0; i < localAds.Length; i++)
            {
                ads[i] = new webAd();

                ads[i].id = i;
                ads[i].text = localAds[i].text;
                ads[i].iosUrl = localAds[i].iphoneLink;
                ads[i].androidUrl = localAds[i].androidLink;
                ads[i].icon = string.Empty;

                ads[i].sprite = localAds[i].image;
            }
        }

    }

    void loadLocalImage(webAd ad)
    {

        Texture2D texture = LoadTextureFromFile(ad.icon);
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
        ad.sprite = sprite;

    }

    // Update is called once per frame
    void Update () {

        // Each frame closes a fraction deltaTime*fadeSpeed of the remaining gap. For example,
        // fadeSpeed 5 at 60 fps covers about 8% per frame, so the 0.99 and 0.01 thresholds snap
        // the tail.
        if (revealing && cg.alpha < 0.99f)
        {
            cg.alpha = Mathf.Lerp(cg.alpha, 1, Time.deltaTime * fadeSpeed);
            trans.localScale = Vector3.Lerp(trans.localScale, Vector3.one, Time.deltaTime * fadeSpeed);
        }
        else if (revealing)
        {
            cg.alpha = 1;
            trans.localScale = Vector3.one;
        }
        else if (!revealing && cg.alpha > 0.01f)
        {
            cg.alpha = Mathf.Lerp(cg.alpha, 0, Time.deltaTime * fadeSpeed);
            trans.localScale = Vector3.Lerp(trans.localScale, Vector3.zero, Time.deltaTime * fadeSpeed);
        }
        else if (!revealing)
        {
            cg.alpha = 0;
            trans.localScale = Vector3.zero;
        }

	}

    /// <summary>
    /// hide is scheduled first, so the cycle keeps running even when nothing is shown because ads
    /// is still null or the game or tutorial scene is loaded.
    /// </summary>
    public void reveal()
    {
        Invoke("hide", displayTime);

        if (ads != null && !SceneManager.GetSceneByName("Game Scene").isLoaded)
        {
            if (!SceneManager.GetSceneByName("Tutorial").isLoaded)
            {
                revealing = true;
                SoundManager.instance.PlaySingle(popUpSound);
                // With three ads, adCount moves 0 to 1, 1 to 2, and 2 to 3, which wraps to 0.
                adCount++;
                if (adCount > ads.Length - 1)
                {
                    adCount = 0;
                }

                text.text = ads[adCount].text;
                image.sprite = ads[adCount].sprite;

                button.iphoneUrl = ads[adCount].iosUrl;
                button.androidUrl = ads[adCount].androidUrl;
            }
        }
    }

    /// <summary>
    /// Hides the panel and schedules the next reveal after delay. With delay 20, character reverses
    /// at 2 s and plays at 18 s, and otherchar plays at about 2.2 s and reverses at 16 s.
    /// </summary>
    public void hide()
    {
        revealing = false;
        Invoke("reveal", delay);
        character.Invoke("Play", delay - 2);
        character.Invoke("Reverse", delay / 10);
        otherchar.Invoke("Play", delay / 9);
        otherchar.Invoke("Reverse", delay - 4f);
    }

    /// <summary>
    /// Without network the cache is read at once; otherwise loadText chooses between the download
    /// and the cache.
    /// </summary>
    void AttemptDownload()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

			StartCoroutine(loadText("http://upsell-content.example/upsell.json"));
        }
        else
        {
            loadLocalText("upsell");
        }
    }

    /// <summary>
    /// Reports a click on the ad currently shown, by its id; it relies on ads being loaded.
    /// </summary>
    public void Clicked()
    {

        AnalyticsManager.CustomEventSimpleStatic("upsell." + ads[adCount].id + ".pessed");

    }

    /// <summary>
    /// Hides the panel instantly without fading, and leaves any scheduled reveal, hide or character
    /// timers in place.
    /// </summary>
    public void ResetAnimation()
    {
        cg.alpha = 0f;
        trans.localScale = Vector3.zero;
        revealing = false;
    }
}
