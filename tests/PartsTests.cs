using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	static Transform Camera => GameObject.FindGameObjectWithTag("MainCamera").transform;
	static GameObject Car => GameObject.FindGameObjectWithTag("car");

	void InLevel() => Run("frames 1", "click PLAY NOW", "click NEXT", "click CITY");

	[Fact]
	public void TheChaseCameraStandsBehindTheCarAndWidensItsViewWithSpeed()
	{
		InLevel();
		Run("frames 300");
		Assert.Equal(0f, Camera.position.x, 2);
		Assert.Equal(-10f, Camera.position.z, 2);
		Assert.Equal(1.5f + 5f, Camera.position.y, 1);
		Assert.Equal(50f, Find<CarCamera>().GetComponent<Camera>().fieldOfView, 2);

		Car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 25f);
		Run("frames 1");
		Assert.Equal(60f, Find<CarCamera>().GetComponent<Camera>().fieldOfView, 2);
		Car.GetComponent<Rigidbody>().velocity = new Vector3(10f, 0f, 60f);
		Run("frames 300");
		Assert.Equal(70f, Find<CarCamera>().GetComponent<Camera>().fieldOfView, 2);
		Assert.Equal(10f, Camera.eulerAngles.z, 1);
	}

	[Fact]
	public void ASwipeInTheTopRightTurnsTheCameraAndChangesItsHeight()
	{
		Run("frames 2");
		var camRot = GameObject.FindGameObjectWithTag("car").GetComponent<RCCCarControllerV2>().camRot.transform;
		var camera = Find<CarCamera>();
		Run("touch 200 600 10 5", "touch 1000 300 10 5");
		Assert.Equal(0f, camRot.eulerAngles.y, 2);
		Run("touch 1000 600 10 5");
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
		Assert.Contains("Pedal gas: input 0.06", Run("pointer down gas"));
		Assert.Contains("Pedal gas: input 0.60", Run("frames 9"));
		Assert.Contains("Pedal gas: input 1.00", Run("frames 20"));
		Assert.Contains("Pedal gas: input 0.94", Run("pointer up gas"));
		Assert.Contains("Pedal gas: input 0.00", Run("frames 20"));
	}

	[Fact]
	public void TheDashboardShowsRpmSpeedAndGearOrReverse()
	{
		InLevel();
		var inputs = Find<RCCDashboardInputs>();
		(inputs.RPM, inputs.KMH, inputs.Gear) = (2500.4f, 88.6f, 2f);
		string screen = Run("frames 1");
		Assert.Contains("Text RPM: 2500", screen);
		Assert.Contains("Text KMH: 89", screen);
		Assert.Contains("Text Gear: 3", screen);
		inputs.Gear = -1f;
		Assert.Contains("Text Gear: R", Run("frames 1"));
	}
}
