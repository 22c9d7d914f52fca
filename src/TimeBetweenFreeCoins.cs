/*
 * Runs the cooldown after a rewarded video. PlayerWatchedVideo stores an expiry time in ticks.
 * CheckForActivity reads it and shows either this countdown or the watch-video button. UpdateTime
 * and UpdateText work out the time left and refresh the label every five seconds, swapping back to
 * the button once time runs out. OnDisable cancels the repeating refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeBetweenFreeCoins : MonoBehaviour {

    public Text timeLeftDisplay;
    public double timeBetweenFreeCoins;
    public GameObject watchVideoBtn;

    long ticksNow;
    long ticksExpiration;
    long ticksLeft;
    DateTime timeForExpiration;
    DateTime timeLeft;

    public void PlayerWatchedVideo()
    {
        timeForExpiration = DateTime.Now;
        // timeBetweenFreeCoins counts hours and may be fractional, so 1.5 gives a 90-minute wait.
        timeForExpiration = timeForExpiration.AddHours(timeBetweenFreeCoins);
        ticksExpiration = timeForExpiration.Ticks;
        StatTracker.saveValue("TimeLeftToWait", ticksExpiration.ToString());
        UpdateTime();
    }

    //Check for if the free coin update needs to take place
    public void CheckForActivity()
    {
        // An empty stored value means no expiry was ever saved and becomes -1. An old expiry that
        // has passed goes through UpdateTime, which shows the button.
        if (StatTracker.loadValue("TimeLeftToWait") != string.Empty)
            ticksExpiration = long.Parse(StatTracker.loadValue("TimeLeftToWait"));
        else
            ticksExpiration = -1;

        //Reset button to watch a video
        if (ticksExpiration == -1)
        {
            this.gameObject.SetActive(false);
            watchVideoBtn.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(true);
            watchVideoBtn.SetActive(false);
            UpdateTime();
        }
    }

    public void UpdateTime()
    {
        ticksNow = System.DateTime.Now.Ticks;
        ticksLeft = ticksExpiration - ticksNow;

        if (ticksLeft <= 0)
        {
            // Deactivating this object also runs OnDisable, which cancels any pending refresh.
            this.gameObject.SetActive(false);
            watchVideoBtn.SetActive(true);
        }
        else
        {
            // The DateTime built from the remaining ticks is used only for its minute part, and
            // hours come from the truncated TotalHours. For example, 2 h 35 min left shows 2H:35m.
            timeLeft = new DateTime(ticksLeft);
            timeLeftDisplay.text = "<size=26>READY IN</size>" + "\n" + (int)TimeSpan.FromTicks(ticksLeft).TotalHours + "H:" + timeLeft.Minute + "m";
            // Cancelling first stops repeated calls from stacking. The repeat starts at once and
            // then runs every five seconds.
            CancelInvoke();
            InvokeRepeating("UpdateText", 0, 5);
        }

    }

    void UpdateText()
    {
        ticksNow = System.DateTime.Now.Ticks;
        ticksLeft = ticksExpiration - ticksNow;

        if (ticksLeft <= 0)
        {
            this.gameObject.SetActive(false);
            watchVideoBtn.SetActive(true);
            CancelInvoke();
        }
        else
        {
            timeLeft = new DateTime(ticksLeft);
            timeLeftDisplay.text = "<size=26>READY IN</size>" + "\n" + (int)TimeSpan.FromTicks(ticksLeft).TotalHours + "H:" + timeLeft.Minute + "m";
        }
    }

    void OnDisable()
    {
        CancelInvoke();
    }

}
