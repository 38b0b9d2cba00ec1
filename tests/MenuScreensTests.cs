/*
 * Drives the menu screens through Session commands and checks both the printed screen and the
 * values left in ObscuredPrefs. The screens covered are settings, the coin shop and cloud load,
 * the daily bonus, the exit and rating dialogs, the developer page, and Escape navigation. Each
 * test starts from empty prefs, so any prefs written before the first "frames" command act as a
 * saved game. Restart builds a new Session on the same prefs, and the bonus and exit tests use it
 * to stand for a later visit.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using SmartLocalization;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuScreensTests : GameTest
{
	static menuGUI Menu => Find<menuGUI>();

	/// <summary>
	/// Writes the last-visit time in the same format that the bonus test parses back, plus the
	/// bonus day counter. An hoursAgo of 30 puts the visit inside the 24 to 48 hour window, and 50
	/// puts it past 48 hours.
	/// </summary>
	static void LastVisit(double hoursAgo, int day)
	{
		ObscuredPrefs.SetString("time", DateTime.Now.AddHours(-hoursAgo).ToString("yyyy-M-dd HH:mm:ss"));
		ObscuredPrefs.SetInt("countBonusDaily", day);
	}

	[Fact]
	public void SettingsBackStoresAndAppliesTogglesControlAndQuality()
	{
		// Empty prefs make this the first start, so the toggles below begin from their default
		// states.
		Run("frames 1", "click stlSetting");
		// Clicks the four toggle rows at these heights. By the asserts below, this leaves music
		// and sound off, shadows on and bloom off, and the row at 424 is the shadows toggle.
		foreach (float y in new[] { 136f, 280f, 424f, 568f })
			ClickAt(546f, y);
		Assert.False(Field<AudioSource>(Menu, "musicSound").isPlaying);
		// The control button cycles through three labels. Four clicks from ARROWS land one step
		// past the start, with TILT showing, and the asserts read that state back as typeControl
		// 2.
		Assert.Contains("Button \"TILT\"", Run("click ARROWS"));
		Run("click TILT");
		Assert.Contains("Button \"ARROWS\"", Run("click WHEEL"));
		Run("click ARROWS");
		// The stored quality index and the engine's quality level differ: after MEDIUM the stored
		// value is 3, but QualitySettings reports level 5.
		Assert.Contains("Button \"HIGH\"", Run("click MEDIUM"));
		Assert.Contains("Button \"PLAY NOW\"", Run("click BACK"));

		Assert.False(ObscuredPrefs.GetBool("music"));
		Assert.False(ObscuredPrefs.GetBool("sound"));
		Assert.True(ObscuredPrefs.GetBool("shadows"));
		Assert.False(ObscuredPrefs.GetBool("bloom"));
		Assert.Equal(2, ObscuredPrefs.GetInt("typeControl"));
		Assert.Equal(3, ObscuredPrefs.GetInt("quality"));
		// These checks show that BACK applies the settings to the scene as well as storing them:
		// light shadows, the bloom effect and muting on every AudioSource.
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Equal(LightShadows.Hard, GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().shadows);
		Assert.False(Find<BloomOptimized>().enabled);
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => Assert.True(a.mute));

		// Escape must store and apply a settings change in the same way as BACK. Here the shadows
		// toggle is flipped back off.
		Run("click stlSetting");
		ClickAt(546f, 424f);
		Run("key Escape");
		Assert.False(ObscuredPrefs.GetBool("shadows"));
		Assert.Equal(LightShadows.None, GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().shadows);
	}

	[Fact]
	public void SettingsOpenTheCoinShopAndLoadFromTheCloudOnceSignedIn()
	{
		Run("frames 1", "click stlSetting");
		Assert.Contains("Box \"All cars\"", Run("click stlBuyMany"));
		Assert.Contains("Box \"SETTINGS\"", Run("click stlBuyManyBack"));
		Assert.Contains("Games service: cloud load", Run("click LOAD"));
	}

	[Fact]
	public void DailyBonusPaysEachDayBetween24And48HoursAndRestartsAfter48()
	{
		// Coins and tickets paid on days 1 to 3. After day d the balances are the sums of the
		// first d entries; after day 3 that is 2000+4000+7000 = 13000 coins and 0+1+2 = 3 tickets.
		int[] coins = { 2000, 4000, 7000 }, tickets = { 0, 1, 2 };
		ObscuredPrefs.SetInt("Many", 0);
		ObscuredPrefs.SetInt("ticket", 0);
		LastVisit(30, 1);
		Assert.Contains("Button \"\" [stlWowDaily]", Run("frames 2"));
		string screen = Run("click DAILY BONUS");
		Assert.Contains("Box \"DAY 1\"", screen);
		Assert.Contains("Box \"4000\" [stlBonusMany]", screen);
		Assert.Contains("Box \"2 TICKETS\"", screen);
		for (int day = 1; day <= 3; day++)
		{
			LastVisit(30, day);
			Restart();
			Run("click DAILY BONUS");
			Assert.Contains("Box \"7000\" [stlBonusMany]", Run("click GET BONUS"));
			Assert.Equal(coins.Take(day).Sum(), ObscuredPrefs.GetInt("Many"));
			Assert.Equal(tickets.Take(day).Sum(), ObscuredPrefs.GetInt("ticket"));
			Assert.Equal(day + 1, ObscuredPrefs.GetInt("countBonusDaily"));
			// After a claim the stored time is expected to lie about six hours before now, so the
			// next visit is measured from that point.
			Assert.InRange((DateTime.Now - DateTime.ParseExact(ObscuredPrefs.GetString("time"), "yyyy-M-dd HH:mm:ss", null)).TotalHours, 5.9, 6.1);
		}
		// Once all three days are claimed, the screen shows no GET BONUS button.
		Assert.DoesNotContain("GET BONUS", Run("frames 1"));

		// A last visit more than 48 hours ago resets the bonus to day 1, with the counter at 1 and
		// a fresh countdown starting at 23:59.
		LastVisit(50, 3);
		Restart();
		string restarted = Run("click DAILY BONUS");
		Assert.Contains("Box \"DAY 1\"", restarted);
		Assert.Contains("Box \"23:59:", restarted);
		Assert.Equal(1, ObscuredPrefs.GetInt("countBonusDaily"));
	}

	[Fact]
	public void ExitDialogNoReturnsAndYesQuitsWithinFourStarts()
	{
		Run("frames 1");
		string dialog = Run("key Escape");
		Assert.Contains("Box \"Do you really want to quit the game?\"", dialog);
		Assert.Contains("Button \"PLAY NOW\"", Run("click NO"));
		Run("key Escape");
		Assert.Contains("-- the game quit", Run("click YES"));
	}

	[Fact]
	public void AfterFourStartsExitAsksWhetherThePlayerLikesTheGame()
	{
		// The start counted by "frames 1" raises this to 5, which crosses the four-start
		// threshold.
		ObscuredPrefs.SetInt("startGame", 4);
		Run("frames 1", "key Escape");
		Assert.Contains("Box \"DO YOU LIKE THE GAME?\"", Run("click YES"));
		Assert.Contains("-- the game quit", Run("click NO"));
		Assert.False(ObscuredPrefs.GetBool("AnswerLikeGame"));

		// After the like question has been answered NO, a later start quits straight from the exit
		// dialog without asking again.
		Restart();
		Run("key Escape");
		Assert.Contains("-- the game quit", Run("click YES"));
	}

	[Fact]
	public void LikingTheGameOpensTheRateDialogWhoseAnswerIsStoredBeforeQuitting()
	{
		ObscuredPrefs.SetInt("startGame", 4);
		Run("frames 1", "key Escape", "click YES");
		Assert.Contains("Rate dialog: RATE THE GAME", Run("click YES"));
		Assert.True(ObscuredPrefs.GetBool("AnswerLikeGame"));
		// REMIND and DECLINED both end in a quit, but they store opposite values in
		// AnswerRateGame.
		Assert.Contains("-- the game quit", Run("answer REMIND"));
		Assert.True(ObscuredPrefs.GetBool("AnswerRateGame"));

		Restart();
		Run("key Escape", "click YES", "click YES", "answer DECLINED");
		Assert.False(ObscuredPrefs.GetBool("AnswerRateGame"));
	}

	[Fact]
	public void OurGamesOpensTheDevelopersPage()
	{
		Assert.Contains("Open page https://play.google.com/store/apps/developer?id=Example+Studio", Run("frames 1", "click OUR GAMES"));
	}

	[Fact]
	public void EscapeStepsBackOnEveryMenuScreen()
	{
		// Each pair opens a screen and expects Escape to bring back the start screen with PLAY
		// NOW. The final pair opens the exit dialog with Escape and closes it with Escape.
		Run("frames 1");
		(string open, string back)[] steps =
		{
			("click stlSetting", "PLAY NOW"), ("click BONUS GAME", "PLAY NOW"), ("click DAILY BONUS", "PLAY NOW"),
			("click stlBuyMany", "PLAY NOW"), ("click PLAY NOW", "PLAY NOW"), ("key Escape", "PLAY NOW"),
		};
		foreach (var (open, back) in steps)
		{
			Run(open);
			Assert.Contains("\"" + back + "\"", Run("key Escape"));
		}
		// Escape from level selection goes back to the showroom, and so does Escape from the coin
		// shop when it was opened from the showroom. In neither case does it return to the start
		// screen.
		Run("click PLAY NOW", "click NEXT");
		Assert.Contains("Button \"UPGRADE\"", Run("key Escape"));
		Run("click stlBuyMany");
		Assert.Contains("Button \"UPGRADE\"", Run("key Escape"));
	}
}
