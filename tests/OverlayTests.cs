/*
 * Drives the in-level overlay through scripted input and broadcast messages, then checks the drawn
 * boxes and buttons, Time.timeScale, the stored prefs and the messages the overlay sends. Each
 * test first calls InLevel, which reaches level map1 from the menu with a chosen balance and only
 * then subscribes to the four job-begin messages. As a result, heard holds just the begins sent
 * after setup, in order. The covered flows are briefings, win and loss results with their videos,
 * the pause settings, the coin shop, entering a car and muting.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class OverlayTests : GameTest
{
	/// <summary>
	/// Filled by the listeners added in InLevel, one entry per begin message, in the order they
	/// arrive.
	/// </summary>
	readonly List<string> heard = new List<string>();

	/// <summary> Starts the game with the balance given and plays level map1; records the jobs' begin messages. </summary>
	string InLevel(int balance)
	{
		// The balance is written before the first frame so the menu and level read it on load.
		ObscuredPrefs.SetInt("Many", balance);
		Run("frames 1", "click PLAY NOW", "click NEXT", "click CITY");
		// Subscribed only after the level is showing, so any begin sent while loading is not
		// recorded.
		foreach (var job in new[] { "raceToPointBegin", "DeveleryBegin", "InstBegin", "TaxiBegin" })
			Messenger.AddListener(job, () => heard.Add(job));
		return Run("frames 1");
	}

	/// <summary>
	/// True when any AudioSource is playing the clip that MesManager holds as clickClip.
	/// </summary>
	static bool ClickSounds => UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(a => a.clip == Find<MesManager>().clickClip && a.isPlaying);

	[Fact]
	public void BriefingFreezesTimeShowsTheJobAndStartSendsItsBeginMessage()
	{
		InLevel(700);
		// Job 3's briefing pauses the game (timeScale 0) and shows its name, its text, a 3000
		// reward and the 700 balance.
		string briefing = Run("send beginJob 3");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Box \"COLLECTOR\" [stlNameJob]", briefing);
		Assert.Contains("Box \"Drive to the clients, collect the cash and bring it back safely.\"", briefing);
		Assert.Contains("Box \"REWARD: 3000\"", briefing);
		Assert.Contains("Box \"700\" [stlMany]", briefing);
		// START closes the briefing, restores timeScale 1 and sends InstBegin, the begin for job
		// 3.
		Assert.DoesNotContain("COLLECTOR", Run("click START"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "InstBegin" }, heard);

		Run("send beginJob 4");
		// BACK closes job 4's briefing without sending any begin, so heard still holds the single
		// InstBegin.
		Assert.DoesNotContain("TAXI", Run("click BACK"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "InstBegin" }, heard);
	}

	[Fact]
	public void AWinCreditsRewardAndBonusAndTheVideoDoublesThem()
	{
		InLevel(100);
		// A win with 512.9 gives 3000 + 512 = 3512, so the balance of 100 becomes 3612.
		string result = Run("send resultJob 512.9 true 0");
		Assert.Contains("Box \"JOB DONE\"", result);
		Assert.Contains("Box \"+3512\" [stlResultAllLight]", result);
		Assert.Equal(3612, ObscuredPrefs.GetInt("Many"));
		// Doubling shows 6000 + 1024 = 7024 and leaves 100 + 7024 = 7124, so a further 3512 is
		// added on top of the first credit.
		string doubled = Run("click X2 REWARD");
		Assert.Contains("Box \"+6000\" [stlResultLight]", doubled);
		Assert.Contains("Box \"+1024\" [stlResultLight]", doubled);
		Assert.Contains("Box \"+7024\" [stlResultAllLight]", doubled);
		Assert.Equal(7124, ObscuredPrefs.GetInt("Many"));
		Assert.DoesNotContain("JOB DONE", Run("click CONTINUE"));
	}

	[Fact]
	public void ALossShowsItsReasonPaysNothingAndItsVideoPays2000()
	{
		InLevel(100);
		Run("send beginJob 2", "click START");
		// Reason 1 shows "Time is up!", pays +0 and leaves the balance of 100 unchanged.
		string lost = Run("send resultJob 40 false 1");
		Assert.Contains("Box \"Time is up!\"", lost);
		Assert.Contains("Box \"+0\" [stlResultLight]", lost);
		Assert.Equal(100, ObscuredPrefs.GetInt("Many"));
		Run("click GET 2000");
		Assert.Equal(2100, ObscuredPrefs.GetInt("Many"));
		// RESTART sends job 2's DeveleryBegin a second time.
		Run("click RESTART");
		Assert.Equal(new[] { "DeveleryBegin", "DeveleryBegin" }, heard);

		// Reason 2 shows no RESTART, GET 2000 or REWARD button, while a later reason 1 shows
		// RESTART again.
		string runOver = Run("send resultJob 40 false 2");
		Assert.Contains("Box \"You ran over a person!\"", runOver);
		Assert.DoesNotContain("RESTART", runOver);
		Assert.DoesNotContain("GET 2000", runOver);
		Assert.DoesNotContain("REWARD", runOver);
		Assert.DoesNotContain("Time is up!", Run("click CONTINUE"));
		Assert.Contains("Button \"RESTART\"", Run("send resultJob 40 false 1"));
	}

	[Fact]
	public void PauseTogglesSettingsSendsTheControlAndBackStoresThem()
	{
		InLevel(0);
		var controls = new List<int>();
		Messenger<int>.AddListener("typeControl", controls.Add);
		Assert.Contains("Box \"MUSIC\" [stlNameSettings]", Run("send guipause true"));
		// Four clicks at x 546 toggle settings rows, which leaves music and sound off, shadows on
		// and bloom off once the stored values are checked.
		foreach (float y in new[] { 136f, 280f, 424f, 568f })
			ClickAt(546f, y);
		Run("click ARROWS");
		Assert.Equal(2, ObscuredPrefs.GetInt("typeControl"));
		Run("click TILT");
		// After ARROWS and then TILT, the typeControl listener has received 1 and then 2.
		Assert.Equal(new[] { 1, 2 }, controls);
		Assert.Contains("Button \"HIGH\"", Run("click MEDIUM"));
		// ENGLISH switches the labels to Russian and РУССКИЙ switches them back. The final ENGLISH
		// click leaves "ru" stored, and НАЗАД closes the panel.
		Assert.Contains("Box \"МУЗЫКА\"", Run("click ENGLISH"));
		Assert.Contains("Box \"MUSIC\"", Run("click РУССКИЙ"));
		Run("click ENGLISH");
		Assert.DoesNotContain("МУЗЫКА", Run("click НАЗАД"));

		Assert.Equal(1f, Time.timeScale);
		Assert.Equal((false, false, true, false), (ObscuredPrefs.GetBool("music"), ObscuredPrefs.GetBool("sound"), ObscuredPrefs.GetBool("shadows"), ObscuredPrefs.GetBool("bloom")));
		Assert.Equal(3, ObscuredPrefs.GetInt("quality"));
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Equal("ru", ObscuredPrefs.GetString("lang"));
		// The stored language survives a restart, so the menu opens with the Russian play button.
		Restart();
		Assert.Contains("Button \"ИГРАТЬ\"", Run("frames 1"));
	}

	[Fact]
	public void PauseRestartShowsAnInterstitialAndReloadsAndMenuGoesToTheMenu()
	{
		InLevel(0);
		string restarted = Run("send guipause true", "click RESTART");
		// A restart from pause leaves countAds at 3 and reloads map1.
		Assert.Equal(3, Field<int>(Find<AdsManager>(), "countAds"));
		Assert.Contains("-- loading scene map1", restarted);
		Assert.True(ObscuredPrefs.HasKey("quality"));
		string menu = Run("send guipause true", "click MENU");
		Assert.Contains("-- loading scene load", menu);
		Assert.Contains("Button \"PLAY NOW\"", Run("frames 1"));
		// After going back to the load scene there is still exactly one AdsManager and one
		// Pusharing.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<AdsManager>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Pusharing>());
	}

	[Fact]
	public void TheGameCoinShopOpensFromBriefingAndPauseAndSendsItsPacks()
	{
		InLevel(0);
		Run("send beginJob 1");
		string shop = Run("click stlBuyMany");
		foreach (var pack in new[] { "1,500,000", "500,000", "150,000", "75,000", "25,000" })
			Assert.Contains("Box \"" + pack + "\" [strNowPrice]", shop);
		Assert.DoesNotContain("FREE COINS", shop);
		Assert.False(ClickSounds);
		// A coin pack goes to the store, which answers unpaid, and the click plays the click
		// sound.
		Assert.Contains("Store: 75k unpaid", Run("click 75,000"));
		Assert.True(ClickSounds);
		Assert.Contains("Box \"RACE TO THE POINT\"", Run("click stlBackBuyMany"));
		// This finishes job 1 for 3000 and then reopens the shop from pause, where FREE COINS is
		// offered.
		Run("click START", "send resultJob 0 true 0", "click CONTINUE", "send guipause true", "click stlBuyMany");
		Run("click FREE COINS");
		Assert.Contains("rewardedVideoZone Finished", Run("click WATCH VIDEO"));
		// The job's 3000 plus the finished video's 2000.
		Assert.Equal(3000 + 2000, ObscuredPrefs.GetInt("Many"));
		Assert.Contains("Box \"MUSIC\"", Run("click stlBackBuyMany"));
	}

	[Fact]
	public void SitInCarSendsTheCarAndHidesTheWalkerButNotUnderPause()
	{
		InLevel(0);
		GameObject sat = null;
		Messenger<GameObject>.AddListener("sitInCar", car => sat = car);
		// Clicking the offered button broadcasts sitInCar with the object named car and removes
		// the object tagged fpc. Under pause the button is not offered.
		Assert.Contains("Button \"GET IN THE CAR\"", Run("send sitInCar? car true"));
		Run("click GET IN THE CAR");
		Assert.Equal("car", sat.name);
		Assert.Null(GameObject.FindGameObjectWithTag("fpc"));
		Assert.DoesNotContain("GET IN THE CAR", Run("send guipause true", "send sitInCar? car true"));
	}

	[Fact]
	public void MuteMutesAndUnmutesWhileTheSoundIsOn()
	{
		InLevel(0);
		var sources = UnityEngine.Object.FindObjectsOfType<AudioSource>();
		Run("send mute true");
		Assert.All(sources, a => Assert.True(a.mute));
		Run("send mute false");
		Assert.All(sources, a => Assert.False(a.mute));

		Run("send guipause true");
		// After this settings click, a later mute false leaves every source muted.
		ClickAt(546f, 280f);
		Run("click BACK", "send mute false");
		Assert.All(sources, a => Assert.True(a.mute));
	}
}
