/*
 * Checks the start screen, the language choice and the car showroom by running Session commands.
 * The results are read from the printed text, from Engine.Drawn (the GUI items drawn in the last
 * frame, with their style, text and rect) and from scene objects and ObscuredPrefs. The helper
 * properties find the shown car by its tag and pick drawn items by style. This lets a test click
 * the language button whatever language its label is in, and measure the stat bars by width.
 */
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static menuGUI Menu => Find<menuGUI>();
	static GameObject ShownCar => GameObject.FindGameObjectWithTag("car");
	/// <summary>
	/// Reads the label currently drawn on the language button, so each click still hits that button
	/// after the label has changed language.
	/// </summary>
	static string LanguageButton => Engine.Drawn.First(i => i.Style == "stlButtonChoseSet").Text;
	/// <summary>
	/// Widths of the stat bars in the order they are drawn. The upgrade test reads the first one as
	/// speed, and 216 is the width of a full bar.
	/// </summary>
	static float[] Bars => Engine.Drawn.Where(i => i.Style == "stlJelPar").Select(i => i.Rect.width).ToArray();

	[Fact]
	public void StartShowsTheStartScreenInEnglishWithTheStoredBalance()
	{
		ObscuredPrefs.SetInt("Many", 12345);
		string screen = Run("frames 2");
		Assert.Contains("Button \"PLAY NOW\" [stlStart]", screen);
		Assert.Contains("Button \"BONUS GAME\"", screen);
		Assert.Contains("Box \"DAILY BONUS\"", screen);
		// The balance written before the first frame is shown unchanged on the start screen.
		Assert.Contains("Box \"12345\" [stlMany]", screen);
		// The en-US culture set by GameTest is stored as "en" on the first start. That start also
		// sets startGame to 1 and opens car1.
		Assert.Equal("en", ObscuredPrefs.GetString("lang"));
		Assert.Equal(1, ObscuredPrefs.GetInt("startGame"));
		Assert.True(ObscuredPrefs.GetBool("carOpen1"));
		Assert.Equal("car1(Clone)", ShownCar.name);
		Assert.True(Field<AudioSource>(Menu, "musicSound").isPlaying);
	}

	[Fact]
	public void FirstStartUnderARussianSystemSpeaksRussianAndStoresIt()
	{
		// The culture is changed after GameTest's constructor has built the Session but before any
		// frame has run.
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		Assert.Contains("Button \"ИГРАТЬ\"", Run("frames 1"));
		Assert.Equal("ru", ObscuredPrefs.GetString("lang"));
	}

	[Fact]
	public void SettingsLanguageStepsThroughSevenLanguagesAndBackStoresTheChoice()
	{
		Run("frames 1", "click stlSetting");
		// Clicks the language button seven times, each time reading the music label drawn in the
		// new language. The last label returns to English, so seven languages make a full cycle.
		string[] names = Enumerable.Range(0, 7).Select(_ => Run("click " + LanguageButton))
			.Select(_ => Engine.Drawn.First(i => i.Style == "stlSettingSmallName").Text).ToArray();
		Assert.Equal(new[] { "МУЗЫКА", "MUSIK", "音楽", "MUSICA", "MUSIK", "MUSIQUE", "MUSIC" }, names);
		// One more click selects the first language of the cycle again. BACK, pressed with its
		// label in that language, stores "ru".
		Run("click " + LanguageButton, "click НАЗАД");
		Assert.Equal("ru", ObscuredPrefs.GetString("lang"));
	}

	[Fact]
	public void ShowroomFlipsCarsBothWaysWithWrapAndTheCameraFollowsTheShownCar()
	{
		Run("frames 1", "click PLAY NOW");
		// Bar widths for car1. Stepping left from car1 wraps to car3, whose three bars are all
		// full at 216 and whose price is 60000.
		Assert.Equal(new[] { 139f, 118f, 120f }, Bars.Select(w => (float)System.Math.Round(w)));
		Run("click stlLeftButton");
		Assert.Equal("car3(Clone)", ShownCar.name);
		Assert.Equal(new[] { 216f, 216f, 216f }, Bars.Select(w => (float)System.Math.Round(w)));
		Assert.Contains("Box \"PRICE: 60000\"", Run("frames 1"));
		Assert.Same(ShownCar.transform, Find<CarCamera>().playerCar);
		// Stepping right goes back to car1 and then on to car2, which is locked with these prefs.
		// The camera's target follows the shown car at each step.
		Run("click stlRightButton");
		Assert.Equal("car1(Clone)", ShownCar.name);
		Run("click stlRightButton");
		Assert.Equal("car2(Clone)", ShownCar.name);
		Assert.True(ShownCar.GetComponent<RCCCarControllerV2>().shownLocked);
		Assert.Same(ShownCar.transform, Find<CarCamera>().playerCar);

		// CAMERA swaps between the follow camera and the shown car's inner camera, and a second
		// click swaps back.
		Run("click CAMERA");
		Assert.False(Find<CarCamera>().GetComponent<Camera>().enabled);
		Assert.True(ShownCar.GetComponent<RCCCarControllerV2>().innerCamera.GetComponent<Camera>().enabled);
		Run("click CAMERA");
		Assert.True(Find<CarCamera>().GetComponent<Camera>().enabled);

		// Leaving the showroom brings car1 back into view, even though the locked car2 was on
		// display.
		Assert.Contains("Button \"PLAY NOW\"", Run("click BACK"));
		Assert.Equal("car1(Clone)", ShownCar.name);
	}

	[Fact]
	public void BuyingALockedCarOpensItAndTakesItsPrice()
	{
		ObscuredPrefs.SetInt("Many", 50000);
		Run("frames 1", "click PLAY NOW", "click stlRightButton");
		// Buying car2 takes 50000 down to 10000, so car2 is priced at 40000. It also opens car2,
		// selects it and brings the NEXT button back.
		Assert.Contains("Box \"10000\" [stlMany]", Run("click BUY"));
		Assert.True(ObscuredPrefs.GetBool("carOpen2"));
		Assert.Equal(2, ObscuredPrefs.GetInt("selectedCar"));
		Assert.Equal(10000, ObscuredPrefs.GetInt("Many"));
		Assert.Contains("Button \"NEXT\"", Run("frames 1"));
	}

	[Fact]
	public void TooFewCoinsForACarOpensTheDialogWhoseYesOpensTheCoinShop()
	{
		ObscuredPrefs.SetInt("Many", 100);
		Run("frames 1", "click PLAY NOW", "click stlRightButton");
		Assert.Contains("Box \"NOT ENOUGH COINS\"", Run("click BUY"));
		// NO closes the dialog and leaves the car locked. YES opens the coin shop without a NEXT
		// button, and the shop's back button returns to the showroom.
		Assert.DoesNotContain("NOT ENOUGH COINS", Run("click NO"));
		Assert.False(ObscuredPrefs.GetBool("carOpen2"));
		Run("click BUY");
		string shop = Run("click YES");
		Assert.Contains("Box \"All cars\"", shop);
		Assert.DoesNotContain("Button \"NEXT\"", shop);
		Assert.Contains("Button \"BUY\"", Run("click stlBuyManyBack"));
	}

	[Fact]
	public void UpgradesCostLevelPlusOneThousandAreSavedPerCarAndStopAtMax()
	{
		// An upgrade at level L costs (L+1)*1000. Speed on car1 goes 1000, 2000, 3000, which
		// spends all 6000, and at level 3 the button reads SPEED MAX.
		ObscuredPrefs.SetInt("Many", 6000);
		ObscuredPrefs.SetBool("carOpen2", true);
		Run("frames 1", "click PLAY NOW");
		string upgrades = Run("click UPGRADE");
		Assert.Contains("Box \"SPEED +10%\"", upgrades);
		Assert.Contains("Box \"BODY\"", upgrades);
		Assert.Contains("Box \"BRAKES +10% \"", upgrades);
		Assert.Contains("Box \"POWER +10% \"", upgrades);
		Run("click SPEED +10%");
		Assert.Equal(5000, ObscuredPrefs.GetInt("Many"));
		Assert.Equal(1, ObscuredPrefs.GetInt("carSpeed1"));
		// One speed level scales the base speed of 45 by 1.1 against a maximum of 70. For example,
		// 45*1.1/70*216 gives about 152.74 pixels.
		Assert.Equal(45f * 1.1f / 70f * 216f, Bars[0], 2);
		Run("click SPEED +10%", "click SPEED +10%");
		Assert.Equal(0, ObscuredPrefs.GetInt("Many"));
		Assert.Contains("Box \"SPEED MAX\"", Run("click SPEED +10%"));
		// With 0 coins, BODY at level 0 needs 1000, so the dialog opens and carKorpus1 stays at 0.
		Assert.Contains("Box \"NOT ENOUGH COINS\"", Run("click BODY"));
		Assert.Equal(0, ObscuredPrefs.GetInt("carKorpus1"));
		ObscuredPrefs.SetInt("Many", 1000);
		// Levels are kept per car. Car2 starts at level 0 and costs 1000, while car1 keeps its
		// speed level of 3.
		Run("click NO", "click stlRightButton", "click UPGRADE", "click SPEED +10%");
		Assert.Equal((0, 1, 3), (ObscuredPrefs.GetInt("Many"), ObscuredPrefs.GetInt("carSpeed2"), ObscuredPrefs.GetInt("carSpeed1")));
	}

	[Fact]
	public void ALevelButtonShowsTheLoadingScreenAndLoadsTheLevel()
	{
		Run("frames 1", "click PLAY NOW");
		Assert.Contains("Button \"CITY\"", Run("click NEXT"));
		// The map button draws the loading box and switches to scene map2. After the switch, the
		// level's MesManager exists and the menu's menuGUI is gone.
		string loading = Run("click stlMap2Img");
		Assert.Contains("Box \"LOADING...\"", loading);
		Assert.Contains("-- loading scene map2", loading);
		Assert.Contains("== scene map2", loading);
		Assert.Equal("map2", Application.loadedLevelName);
		Assert.NotNull(Find<MesManager>());
		Assert.Null(Find<menuGUI>());
	}
}
