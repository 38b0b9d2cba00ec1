// Plain stand-ins for the Android native plugin's ad and device parts (AdMob interstitials, the rate-us
// dialog, the store page): ad and device services that are not rebuilt. An interstitial load completes
// at once; a show shows only a loaded interstitial, once; the rate dialog logs its texts and completes
// with the player's answer.
using System;
using UnityEngine;

public enum GoogleGender { UNKNOWN, MALE, FEMALE }

public enum AndroidMonth { JANUARY = 1, FEBRUARY, MARCH, APRIL, MAY, JUNE, JULY, AUGUST, SEPTEMBER, OCTOBER, NOVEMBER, DECEMBER }

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidAdMob
{
	public static AndroidAdMob Client { get; } = new AndroidAdMob();
	public Action OnInterstitialLoaded = delegate { };
	public Action OnInterstitialOpened = delegate { };
	bool loaded;

	public void Init(string adUnitId) { }
	public void SetInterstisialsUnitID(string adUnitId) { }
	public void SetGender(GoogleGender gender) { }
	public void SetBirthday(int year, AndroidMonth month, int day) { }
	public void TagForChildDirectedTreatment(bool tag) { }

	public void LoadInterstitialAd()
	{
		loaded = true;
		Debug.Log("AdMob: interstitial loaded");
		OnInterstitialLoaded();
	}

	public void StartInterstitialAd() => ShowInterstitialAd();

	/// <summary> Shows the loaded interstitial; with none loaded, nothing is shown. </summary>
	public void ShowInterstitialAd()
	{
		if (!loaded)
			return;
		loaded = false;
		Debug.Log("AdMob: show interstitial");
		OnInterstitialOpened();
	}
}

public static class AN_PoupsProxy
{
	public static void OpenAppRatePage(string url) => Debug.Log("Open page " + url);
}

public class AndroidRateUsPopUp
{
	/// <summary> The dialog on screen, waiting for the player's answer. </summary>
	public static AndroidRateUsPopUp Current { get; private set; }
	public event Action<AndroidDialogResult> OnComplete = delegate { };

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Debug.Log("Rate dialog: " + title + " / " + message);
		return Current = new AndroidRateUsPopUp();
	}

	public void Answer(AndroidDialogResult result)
	{
		Current = null;
		OnComplete(result);
	}
}
