using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartShowsTheStartScreenInEnglishWithTheStoredBalance()
	{
		ObscuredPrefs.SetInt("Many", 12345);
		string screen = Run("frames 2");
		Assert.Contains("Button \"PLAY NOW\" [stlStart]", screen);
		Assert.Contains("Button \"BONUS GAME\"", screen);
		Assert.Contains("Box \"DAILY BONUS\"", screen);
		Assert.Contains("Box \"12345\" [stlMany]", screen);
		Assert.Equal("en", ObscuredPrefs.GetString("lang"));
		Assert.Equal(1, ObscuredPrefs.GetInt("startGame"));
		Assert.True(ObscuredPrefs.GetBool("carOpen1"));
		Assert.Equal("car1(Clone)", GameObject.FindGameObjectWithTag("car").name);
		Assert.True(Field<AudioSource>(Find<SmartLocalization.menuGUI>(), "musicSound").isPlaying);
	}
}
