/*
 * Checks the menu's coin shop, store purchases, rewarded videos, the bonus roulette and the
 * rotation of interstitial ads. Store.Prices and Store.Answer are static, and tests set them to
 * choose shown prices and whether a purchase is paid. AdsAction broadcasts adsAction between
 * frames so each call's log holds only that action's output.
 */
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using InAppBilling;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	static bool Spinning => Field<bool>(Find<menuGUI>(), "rotRoulete");

	/// <summary> Balance and log of an "adsAction" broadcast made between frames. </summary>
	string AdsAction(string action)
	{
		Messenger<string>.Broadcast("adsAction", action);
		return Run("frames 0");
	}

	[Fact]
	public void TheTopBarOpensTheCoinShopFromEachScreenAndItsBackReturnsThere()
	{
		// Store.Prices is static, so the allcars price is set back to 4.99$ at the end.
		Store.Prices["allcars"] = "3.49$";
		Run("frames 1");
		(string open, string shows)[] screens =
		{
			("frames 0", "PLAY NOW"), ("click BONUS GAME", "SPIN"), ("key Escape|click DAILY BONUS", "DAY 1"),
			("key Escape|click PLAY NOW", "UPGRADE"), ("click NEXT", "CITY"),
		};
		foreach (var (open, shows) in screens)
		{
			// Each entry's open commands are separated by '|'. After BACK, that screen's own label
			// must be drawn again.
			Run(open.Split('|'));
			string shop = Run("click stlBuyMany");
			Assert.Contains("Box \"3.49$\" [stlBuyPrice]", shop);
			Assert.Contains("Box \"1.99$\" [stlBuyPrice]", shop);
			Assert.Contains("\"" + shows + "\"", Run("click stlBuyManyBack"));
		}
		Store.Prices["allcars"] = "4.99$";
	}

	[Fact]
	public void AllCarsAndNoAdsBuyThroughTheStoreWhichAnswersUnpaid()
	{
		ObscuredPrefs.SetInt("Many", 1000);
		Run("frames 1", "click stlBuyMany");
		Assert.Contains("Store: allcars unpaid", Run("click All cars"));
		Assert.Contains("Store: noads unpaid", Run("click No Ads"));
		Assert.False(ObscuredPrefs.GetBool("carOpen2"));
		Assert.False(ObscuredPrefs.GetBool("noAds"));
		Assert.Equal(1000, ObscuredPrefs.GetInt("Many"));
	}

	[Fact]
	public void PaidPurchasesAreCreditedSavedAndShown()
	{
		// Every store request is answered as paid.
		Store.Answer = product => true;
		ObscuredPrefs.SetInt("Many", 1000);
		ObscuredPrefs.SetInt("ticket", 1);
		Run("frames 1", "click stlBuyMany");
		// All cars adds 50000 to the 1000 balance and unlocks carOpen1 to carOpen3.
		Assert.Contains("Box \"51000\" [stlMany]", Run("click All cars"));
		Assert.True(new[] { 1, 2, 3 }.All(i => ObscuredPrefs.GetBool("carOpen" + i)));
		Run("click No Ads", "click stlBuyManyBack", "click BONUS GAME", "click stlEmpty");
		Assert.True(ObscuredPrefs.GetBool("noAds"));
		// The ticket pack turns 1 ticket into 4, both in prefs and in menuGUI.ticket.
		Assert.Equal(4, ObscuredPrefs.GetInt("ticket"));
		Assert.Equal(4, (int)Find<menuGUI>().ticket);

		Run("click BACK", "click PLAY NOW", "click NEXT", "click CITY", "send beginJob 1");
		Messenger<string>.Broadcast("buy", "1500k");
		// The 1500k pack lifts 51000 to 1551000, even while a job briefing is open in the level.
		Assert.Contains("Box \"1551000\" [stlMany]", Run("frames 1"));
		Assert.Equal(1551000, ObscuredPrefs.GetInt("Many"));
	}

	[Fact]
	public void FreeCoinsPayOnlyForAFinishedVideoAndASkippedSpinLeavesNothingForIt()
	{
		ObscuredPrefs.SetInt("Many", 500);
		Run("frames 1", "click BONUS GAME");
		var ads = Find<AdsManager>();
		int finished = 0, skipped = 0;
		ads.AdFinishedEvent.AddListener(() => finished++);
		ads.AdSkippedEvent.AddListener(() => skipped++);
		// A skipped video before SPIN leaves the roulette still.
		Assert.Contains("rewardedVideoZone Skipped", Run("skip", "click SPIN"));
		Assert.False(Spinning);
		Run("click stlBuyMany");
		// A finished video adds 2000, so 500 becomes 2500. The skipped one after it adds nothing.
		Assert.Contains("Box \"2500\" [stlMany]", Run("click FREE COINS"));
		Assert.Equal(1, finished);
		Assert.Contains("rewardedVideoZone Skipped", Run("skip", "click FREE COINS"));
		Assert.Equal(2500, ObscuredPrefs.GetInt("Many"));
		Assert.Equal((1, 2), (ads.finishedCounter, ads.skippedCounter));
		Assert.Equal(2, skipped);
	}

	[Fact]
	public void SpinPlaysAVideoThenTheRouletteTurnsWithItsSoundSlowsStopsAndPaysItsPrize()
	{
		ObscuredPrefs.SetInt("Many", 0);
		// A fixed seed makes the roulette's result the same on every run.
		Random.InitState(9);
		Run("frames 1", "click BONUS GAME");
		Assert.Contains("Store: 3tickets unpaid", Run("click stlEmpty"));
		Assert.Contains("Sound: play rotClip", Run("click SPIN"));
		Assert.True(Spinning);
		var menu = Find<menuGUI>();
		float fast = Field<float>(menu, "coofRot");
		string log = string.Empty;
		// Up to 100 batches of 50 frames, stopping once rotRoulete turns false.
		for (int i = 0; i < 100 && Spinning; i++)
			log += Run("frames 50");
		Assert.False(Spinning);
		Assert.Contains("Sound: stop rotClip\nSound: play winClip", log);
		Assert.True(Field<float>(menu, "coofRot") < fast);
		// The prize is read from the single roulette label whose rectangle covers x 640. Starting
		// from 0, the balance must equal that label's number, which is parsed with thousands
		// separators.
		var label = Engine.Drawn.Single(i => i.Style == "stlRuletkaManyText" && i.Rect.Contains(new Vector2(640f, i.Rect.y)));
		Assert.Equal(int.Parse(label.Text, NumberStyles.AllowThousands), ObscuredPrefs.GetInt("Many"));
	}

	[Fact]
	public void OneStartAdThenInterstitialsRotateAdMobOnTheSecondOfEveryThreeEachReloadedAndNoneWithNoAds()
	{
		// One Unity ad at the first frame and none in the following five.
		Assert.Contains("Unity Ads: show defaultVideoAndPictureZone", Run("frames 1"));
		Assert.DoesNotContain("Unity Ads", Run("frames 5"));
		string[] actions = { "show int", "show int", "show int", "show int", "load", "show int", "show int", "show int" };
		// AdMob is tested first, so a log with both shows counts as AdMob.
		string[] shown = actions.Select(AdsAction).Select(log => log.Contains("AdMob: show interstitial") ? "AdMob" : log.Contains("Unity Ads: show defaultVideoAndPictureZone") ? "Unity" : log.Contains("AdMob: interstitial loaded") ? "loaded" : "none").ToArray();
		Assert.Equal(new[] { "AdMob", "Unity", "Unity", "AdMob", "loaded", "Unity", "Unity", "AdMob" }, shown);
		ObscuredPrefs.SetBool("noAds", true);
		// With noAds set, "show int" shows nothing.
		Assert.DoesNotContain("show", AdsAction("show int"));
	}
}
