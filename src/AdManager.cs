/*
 * Sets up a top banner and interstitial ads through the AdMob controller singleton on the first
 * Start of the run, then shows them on request. The banner, the ready flag, the last show time and
 * the setup flag are static, so they survive scene reloads, and later instances skip setup.
 * Interstitial readiness follows controller events: a loaded ad sets the flag, an opened ad clears
 * it, and a closed ad or a failed load requests the next one.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {
	private const string TOP_BANNER_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	private const string MAIN_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	/// <summary>
	/// ShowInterstitial reads this flag. The loaded event sets it and the opened event clears it.
	/// </summary>
	private static bool IsInterstisialsAdReady = false;
	private static GoogleMobileAdBanner banner;	
	/// <summary>
	/// Cleared after the first setup, so returning to this scene does not register the event
	/// handlers a second time.
	/// </summary>
	private static bool freshEnterGame = true;
	
	public void ShowBanner() {
		// Skipped when creation failed and left banner null, or when the banner has not finished
		// loading.
		if (banner == null || !banner.IsLoaded) {
			return;
		}
		banner.Show ();
	}
	
	public void HideBanner() {
		// Uses the same guard as ShowBanner.
		if (banner == null || !banner.IsLoaded) {
			return;
		}
		banner.Hide ();
	}

	private static float lastInterstitial;
	public void ShowInterstitial() {
		float current = Time.time;
		print ("AdManager: Current Time = " + current + ", Last Interstitial = " + lastInterstitial);
		// Shows a loaded interstitial, at most one per 300 seconds of play time. A value of 0 means
		// none has been shown yet.
		if (IsInterstisialsAdReady && (lastInterstitial == 0 || (current - lastInterstitial) > 300)) {
			SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();
			lastInterstitial = current;
		}
	}

	void Start() {
		if (!freshEnterGame) {
			print("AdManager: Come back from other scene. Abort.");
			return;
		}
		InitBanner ();
		InitInterstitial ();
		freshEnterGame = false;
	}

	private void InitBanner() {
		SA_Singleton<AndroidAdMobController>.instance.Init(TOP_BANNER_ID);
		SA_Singleton<AndroidAdMobController>.instance.SetBannersUnitID( TOP_BANNER_ID);
		try {
			// If this throws, banner stays null and both banner methods do nothing.
			banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner (TextAnchor.UpperLeft, GADBannerSize.SMART_BANNER);
		} catch {
			print ("Can't init banner.");
		}
	}

	private void InitInterstitial() {
		// Resets the interval check, so the first loaded ad can show at once.
		lastInterstitial = 0f;
		SA_Singleton<AndroidAdMobController>.instance.Init(MAIN_INTERSTITIAL_ID);
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MAIN_INTERSTITIAL_ID);
		
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialFailedLoading += OnInterstisialFailedLoading;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened += OnInterstisialsOpen;
		SA_Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += OnInterstisialsClosed;
		LoadInterstitialAd ();
	}

	private void OnInterstisialFailedLoading() {
		// Requests a new ad at once, with no delay and no limit on attempts.
		LoadInterstitialAd ();
	}

	private void OnInterstisialsLoaded() {
		IsInterstisialsAdReady = true;
	}
	
	private void OnInterstisialsOpen() {
		IsInterstisialsAdReady = false;
	}
	
	private void OnInterstisialsClosed() {
		// Loading the next ad here keeps one ready for the next ShowInterstitial call.
		LoadInterstitialAd ();
	}
	
	private void LoadInterstitialAd() {
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
	}

	void Update() {
		
	}

}
