/*
 * Builds each scene from code. Register maps "load" to Menu and both level names to Level, and
 * Engine.LoadScene calls the builder after destroying every object not kept across loads. Add
 * fills empty public fields of a new script with default objects. Menu makes three cars and turns
 * them into prefabs for menuGUI. Level builds one car, announces it with "choseCar", and wires up
 * its pedals and dashboard.
 */
using System.Linq;
using System.Reflection;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scenes as the engine would load them: "load" (the menu), "map1" and "map2" (the levels).
/// What survives a level load is made once.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("load", Menu);
		Engine.RegisterScene("map1", Level);
		Engine.RegisterScene("map2", Level);
	}

	/// <summary> Adds a script with its public styles, events and sounds filled, as Unity's serialization fills them. </summary>
	static T Add<T>(GameObject g) where T : Component, new()
	{
		var c = g.AddComponent<T>();
		// Only fields that are still null are filled. A style takes its field's name, which
		// Session's click command and screen dump use to identify it.
		foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(c) == null))
			if (f.FieldType == typeof(GUIStyle))
				f.SetValue(c, new GUIStyle { name = f.Name, fontSize = 12 });
			else if (f.FieldType == typeof(UnityEvent))
				f.SetValue(c, new UnityEvent());
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, new AudioClip { name = f.Name });
		return c;
	}

	static GameObject Tagged(string name, string tag, Vector3 position = default)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = position;
		return g;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.transform.localPosition = localPosition;
		return g;
	}

	static void Lights(CarCamera camera)
	{
		camera.gameObject.AddComponent<BloomOptimized>();
		// Session.Screen finds this light by the "dl" tag.
		Tagged("Directional Light", "dl", new Vector3(0f, 10f, 0f)).AddComponent<Light>();
	}

	static CarCamera MainCamera()
	{
		var camera = Tagged("Main Camera", "MainCamera", new Vector3(0f, 3f, -10f));
		camera.AddComponent<Camera>();
		return Add<CarCamera>(camera);
	}

	static GameObject Car(string name, float maxspeed, float engineTorque, float brake)
	{
		var car = Tagged(name, "car");
		car.AddComponent<Rigidbody>();
		var controller = car.AddComponent<RCCCarControllerV2>();
		controller.maxspeed = maxspeed;
		controller.engineTorque = engineTorque;
		controller.brake = brake;
		controller.camRot = Child(car, "camRot", new Vector3(0f, 1f, 0f));
		controller.innerCamera = Child(car, "innerCamera", new Vector3(0f, 1.2f, 0.3f));
		// Disabled so that, of the two cameras, Session reports the main one.
		controller.innerCamera.AddComponent<Camera>().enabled = false;
		return car;
	}

	static void Menu()
	{
		Lights(MainCamera());
		var menu = Add<menuGUI>(new GameObject("menu"));
		// Engine.Prefab takes each car out of the scene, so its behaviours do not run until
		// menuGUI instantiates a copy.
		menu.cars = new[] { Car("car1", 45f, 1200f, 5000f), Car("car2", 55f, 1700f, 7000f), Car("car3", 70f, 2200f, 9000f) }.Select(Engine.Prefab).ToArray();
		menu.respawn = Tagged("respawn", "Respawn").transform;
		// These objects are made only when none exists yet, so returning to the menu does not
		// duplicate them.
		if (!Object.FindObjectOfType<AdsManager>())
			Add<AdsManager>(new GameObject("ads"));
		if (!Object.FindObjectOfType<Pusharing>())
			Add<Pusharing>(new GameObject("purchases"));
		new GameObject("games service").AddComponent<PlayGamesService>();
	}

	static Text Label(GameObject dashboard, string name) => Child(dashboard, name, Vector3.zero).AddComponent<Text>();

	static void Level()
	{
		var camera = MainCamera();
		Lights(camera);
		Add<MesManager>(new GameObject("overlay"));
		var car = Car("car", 60f, 1800f, 8000f);
		car.transform.position = new Vector3(0f, 0.5f, 0f);
		// Sent before the pedals and dashboard are attached. The overlay's behaviours, added
		// above, have already run OnEnable, because AddComponent enables a behaviour at once.
		Messenger<GameObject>.Broadcast("choseCar", car);
		Tagged("fpc", "fpc");
		var controller = car.GetComponent<RCCCarControllerV2>();
		// Session's pointer command finds the pedals by these object names.
		controller.gasPedal = Add<RCCUIController>(new GameObject("gas"));
		controller.brakePedal = Add<RCCUIController>(new GameObject("brake"));
		var dashboard = new GameObject("dashboard");
		controller.dashboard = dashboard.AddComponent<RCCDashboardInputs>();
		var display = dashboard.AddComponent<RCCUIDashboardDisplay>();
		display.RPMLabel = Label(dashboard, "RPM");
		display.KMHLabel = Label(dashboard, "KMH");
		display.GearLabel = Label(dashboard, "Gear");
		new GameObject("engine sound").AddComponent<AudioSource>();
	}
}
