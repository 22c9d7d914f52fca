// Stand-in for the IronSource ads SDK (IronSource.Agent, IronSourceEvents, IronSourceError, IronSourcePlacement).
// init and onApplicationPause are accepted. No ad is ever available, so showing a rewarded video or an
// interstitial raises its show-failed event; only tests may set testAdAvailable, and then showing raises
// the opened, rewarded (or show-succeeded) and closed events in order.
using System;

public class IronSource
{
	/** Set only by tests: when true, an ad is available to show */
	public static bool testAdAvailable = false;

	static IronSource s_Agent = new IronSource();

	public static IronSource Agent { get { return s_Agent; } }

	/// <summary>
	/// Ignores its arguments here, while the real SDK starts up and begins loading ads for the
	/// given units.
	/// </summary>
	public void init(string appKey, params string[] adUnits) { }

	public void onApplicationPause(bool isPaused) { }

	public bool isRewardedVideoAvailable() { return testAdAvailable; }

	public void showRewardedVideo()
	{
		if (!testAdAvailable)
		{
			IronSourceEvents.RaiseRewardedVideoAdShowFailed(new IronSourceError());
			return;
		}
		// Raised at once, inside the call, in this order; the real SDK raises them later, as the
		// ad plays and closes.
		IronSourceEvents.RaiseRewardedVideoAdOpened();
		IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement());
		IronSourceEvents.RaiseRewardedVideoAdClosed();
	}

	public void showInterstitial()
	{
		if (!testAdAvailable)
		{
			IronSourceEvents.RaiseInterstitialAdShowFailed(new IronSourceError());
			return;
		}
		IronSourceEvents.RaiseInterstitialAdOpened();
		IronSourceEvents.RaiseInterstitialAdShowSucceeded();
		IronSourceEvents.RaiseInterstitialAdClosed();
	}
}

public class IronSourceError { }

public class IronSourcePlacement { }

public static class IronSourceEvents
{
	//Rewarded Video
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	/// <summary>
	/// Never raised here, not even when testAdAvailable changes, while the real SDK raises it as
	/// ads load or are used.
	/// </summary>
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

	//Interstitial
	public static event Action onInterstitialAdReadyEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static event Action onInterstitialAdShowSucceededEvent;
	public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static event Action onInterstitialAdClickedEvent;
	public static event Action onInterstitialAdOpenedEvent;
	public static event Action onInterstitialAdClosedEvent;

	internal static void RaiseRewardedVideoAdOpened() { if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent(); }
	internal static void RaiseRewardedVideoAdClosed() { if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent(); }
	internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement p) { if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(p); }
	internal static void RaiseRewardedVideoAdShowFailed(IronSourceError e) { if (onRewardedVideoAdShowFailedEvent != null) onRewardedVideoAdShowFailedEvent(e); }
	internal static void RaiseInterstitialAdShowSucceeded() { if (onInterstitialAdShowSucceededEvent != null) onInterstitialAdShowSucceededEvent(); }
	internal static void RaiseInterstitialAdShowFailed(IronSourceError e) { if (onInterstitialAdShowFailedEvent != null) onInterstitialAdShowFailedEvent(e); }
	internal static void RaiseInterstitialAdOpened() { if (onInterstitialAdOpenedEvent != null) onInterstitialAdOpenedEvent(); }
	internal static void RaiseInterstitialAdClosed() { if (onInterstitialAdClosedEvent != null) onInterstitialAdClosedEvent(); }
}
