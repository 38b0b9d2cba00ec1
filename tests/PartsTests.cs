/*
 * Checks the driving parts of the level: the chase camera's position, field of view, roll and
 * height, swipe turning, the gas pedal's input ramp and the dashboard text. Each check runs frames
 * through Run and compares the result with values worked from the tested constants. The camera,
 * the car and the field of view are looked up again on each access through the static properties.
 */
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	static Transform Camera => GameObject.FindGameObjectWithTag("MainCamera").transform;
	static GameObject Car => GameObject.FindGameObjectWithTag("car");
	static float FieldOfView => Find<CarCamera>().GetComponent<Camera>().fieldOfView;

	/// <summary>
	/// Reaches the city level from the menu, the same way OverlayTests does.
	/// </summary>
	void InLevel() => Run("frames 1", "click PLAY NOW", "click NEXT", "click CITY");

	[Fact]
	public void TheChaseCameraFollowsTheDrivenCarAndWidensItsViewWithSpeed()
	{
		InLevel();
		Run("frames 300");
		Assert.Equal(0f, Camera.position.x, 2);
		Assert.Equal(-10f, Camera.position.z, 2);
		// At rest the camera sits 10 behind the car and 1.5 + 5 = 6.5 up, with a field of view of
		// 50.
		Assert.Equal(1.5f + 5f, Camera.position.y, 1);
		Assert.Equal(50f, FieldOfView, 2);

		Run("pointer down gas", "frames 150");
		Assert.True(Car.transform.position.z > 20f);
		Assert.Equal(Car.transform.position.z - 10f, Camera.position.z, 2);
		// The expected view is 50 + 20·(60/3.6)·3/150 ≈ 56.67.
		Assert.Equal(50f + 20f * 60f / 3.6f * 3f / 150f, FieldOfView, 2);
		Car.GetComponent<Rigidbody>().velocity = new Vector3(60f, 0f, 0f);
		Run("frames 300");
		// Setting the velocity to 60 sideways brings the view to its 70 cap and rolls the camera
		// 10 degrees.
		Assert.Equal(70f, FieldOfView, 2);
		Assert.Equal(10f, Camera.eulerAngles.z, 1);
	}

	[Fact]
	public void ASwipeInTheTopRightTurnsTheCameraAndChangesItsHeight()
	{
		Run("frames 2");
		var camRot = GameObject.FindGameObjectWithTag("car").GetComponent<RCCCarControllerV2>().camRot.transform;
		var camera = Find<CarCamera>();
		// Touches at (200,600) and (1000,300) leave camRot unturned. Only the one at (1000,600)
		// turns it.
		Run("touch 200 600 10 5", "touch 1000 300 10 5");
		Assert.Equal(0f, camRot.eulerAngles.y, 2);
		Run("touch 1000 600 10 5");
		// That swipe of 10 gives 10·15·0.02 = 3 degrees, so 357. The height drops by 5·0.02·2 =
		// 0.2, to 4.8.
		Assert.Equal(360f - 10f * 15f * 0.02f, camRot.eulerAngles.y, 2);
		Assert.Equal(5f - 5f * 0.02f * 2f, camera.height, 3);
		Run("frames 200");
		Assert.Equal(360f - 3f, Camera.eulerAngles.y, 1);
		Assert.Equal(1f + 4.8f, Camera.position.y, 1);
	}

	[Fact]
	public void TheCameraRisesNearTheGroundOrWithNothingUnderIt()
	{
		InLevel();
		var camera = Find<CarCamera>();
		Run("frames 2");
		float height = camera.height;
		// At y 0.5 the height rises by 8·0.02 = 0.16 in one frame. At y −2 it rises by 16·0.02 =
		// 0.32.
		Camera.position = new Vector3(0f, 0.5f, -10f);
		Run("frames 1");
		Assert.Equal(height + 8f * 0.02f, camera.height, 3);
		Camera.position = new Vector3(0f, -2f, -10f);
		Run("frames 1");
		Assert.Equal(height + 16f * 0.02f, camera.height, 3);
	}

	[Fact]
	public void ThePedalRampsUpWhileHeldAndDownAfter()
	{
		InLevel();
		// Input grows by 0.06 per frame, for example 0.60 after 10 frames, and stops at 1.00.
		// After release it falls by the same step to 0.00.
		Assert.Contains("Pedal gas: input 0.06", Run("pointer down gas"));
		Assert.Contains("Pedal gas: input 0.60", Run("frames 9"));
		Assert.Contains("Pedal gas: input 1.00", Run("frames 20"));
		Assert.Contains("Pedal gas: input 0.94", Run("pointer up gas"));
		Assert.Contains("Pedal gas: input 0.00", Run("frames 20"));
	}

	[Fact]
	public void TheDashboardShowsTheDrivenCarsRpmSpeedAndGearOrReverse()
	{
		InLevel();
		Assert.Contains("Text RPM: 800", Run("frames 1"));
		string driving = Run("pointer down gas", "frames 30");
		float kmh = Car.GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		Assert.Contains("Text KMH: " + kmh.ToString("0"), driving);
		// Speed text is rounded, while the gear is the truncated kmh/12 plus 1. For example, 25
		// km/h gives "25" and gear 3.
		Assert.Contains("Text Gear: " + ((int)(kmh / 12f) + 1), driving);
		string top = Run("frames 150");
		Assert.Contains("Text RPM: 7000", top);
		Assert.Contains("Text KMH: 60", top);
		Assert.Contains("Text Gear: 5", top);
		Assert.Contains("Text Gear: R", Run("pointer up gas", "pointer down brake", "frames 200"));
	}
}
