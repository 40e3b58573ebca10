// Stand-in for the ad plug-in, which can't be had here: no network. A banner is loaded once
// created, a load request raises OnInterstitialLoaded, and showing an interstitial raises Opened
// then Closed. Each shown or hidden banner and each shown interstitial prints one line.
using System;
using UnityEngine;

public class SA_Singleton<T> where T : new() {
	static T created;

	public static T instance {
		get {
			if (created == null) {
				created = new T();
			}
			return created;
		}
	}

	public static T Instance {
		get { return instance; }
	}
}

public enum GADBannerSize {
	SMART_BANNER
}

public class GoogleMobileAdBanner {
	public bool IsLoaded {
		get { return true; }
	}

	public void Show() {
		Console.WriteLine("Ad: banner shown");
	}

	public void Hide() {
		Console.WriteLine("Ad: banner hidden");
	}
}

public class AndroidAdMobController {
	public event Action OnInterstitialLoaded = delegate {};
	public event Action OnInterstitialFailedLoading = delegate {};
	public event Action OnInterstitialOpened = delegate {};
	public event Action OnInterstitialClosed = delegate {};

	public void Init(string adUnitId) {
	}

	public void SetBannersUnitID(string adUnitId) {
	}

	public void SetInterstisialsUnitID(string adUnitId) {
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		return new GoogleMobileAdBanner();
	}

	public void LoadInterstitialAd() {
		OnInterstitialLoaded();
	}

	public void ShowInterstitialAd() {
		Console.WriteLine("Ad: interstitial shown");
		OnInterstitialOpened();
		OnInterstitialClosed();
	}
}
