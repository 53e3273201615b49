// The scenes of the five levels, built in code as the Unity editor's scenes would hold them: the
// objects, their components, and the references and values that the inspector sets. Textures,
// materials and clips are blank placeholders named after their fields.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Levels
{
	// The track: a ring of this radius around the origin, driven clockwise seen from above.
	public const float TrackRadius = 200;
	const int PathPoints = 10;

	public static void Build(int level)
	{
		Console.WriteLine("level " + level);
		if (level == 0) Logo();
		if (level == 1) StartScreen();
		if (level == 2) Flags();
		if (level == 3) Race();
		if (level == 4) HighScore();
	}

	static void Logo()
	{
		var logo = new GameObject("LogoController").AddComponent<LogoController1>();
		logo.anim = logo.gameObject.AddComponent<Animator>();
		Inspect(logo);
	}

	static void StartScreen()
	{
		Inspect(new GameObject("StartUI").AddComponent<StartUI>());
		var nui = new GameObject("NUI").AddComponent<NUI>();
		Button(nui.ExitButtonPressed);
		Button(nui.highScoreButtonPressed);
		Button(nui.StartRaceButtonPressed);
	}

	static void Flags()
	{
		var nui = new GameObject("NUI").AddComponent<NUI>();
		nui.flagBar = new GameObject("flagBar").AddComponent<Scrollbar>();
		Button(nui.EasyButtonPressed);
		Button(nui.mediumButtonPressed);
		Button(nui.HardButtonPressed);
		Button(nui.ContinueButtonPressed);
		Button(nui.MenuButtonPressed);
	}

	static void HighScore()
	{
		Inspect(new GameObject("scoreTable").AddComponent<scoreTableUIController>());
		var nui = new GameObject("NUI").AddComponent<NUI>();
		nui.highScore = new GameObject("highScore").AddComponent<Text>();
		Button(nui.MenuButtonPressed);
	}

	static scenesPlayer scenes;
	static placesController places;
	static UIController ui;
	static GameObject checks, laser, skid;

	static void Race()
	{
		scenes = new GameObject("scenesPlayer").AddComponent<scenesPlayer>();
		var ground = new GameObject("ground") { tag = "ground" };
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.transform.localScale = new Vector3(2000, 1, 2000);
		ground.AddComponent<BoxCollider>();

		// two lines round the ring for the AI cars, of the same number of points
		for (int p = 1; p <= 2; p++)
		{
			var path = new GameObject("path" + p);
			path.AddComponent<pathDrawer>().pathcolor = p == 1 ? Color.red : Color.green;
			for (int i = 1; i <= PathPoints; i++)
				Child(path, "path" + p + "_" + i, OnRing(TrackRadius - 15 + 30 * (p - 1), -360f * (i - 1) / PathPoints, 0));
		}

		// a checkpoint across the ring on each axis; the cars start just past check_1
		checks = new GameObject("check");
		for (int i = 1; i <= 4; i++)
		{
			var check = Child(checks, "check_" + i, OnRing(TrackRadius, -90 * (i - 1), 2.5f));
			check.layer = 2;
			var box = check.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = i % 2 == 1 ? new Vector3(390, 6, 10) : new Vector3(10, 6, 390);
		}

		laser = new GameObject("laser") { tag = "shoot" };
		laser.AddComponent<laserShoot>();
		var laserBox = laser.AddComponent<BoxCollider>();
		laserBox.isTrigger = true;
		laserBox.size = new Vector3(0.5f, 0.5f, 4);
		Engine.Prefab(laser);
		skid = new GameObject("skidSound");
		skid.AddComponent<destroySkidSound>();
		skid.AddComponent<AudioSource>();
		Engine.Prefab(skid);

		places = new GameObject("placesController").AddComponent<placesController>();
		places.scenesPlayerScript = scenes;
		ui = new GameObject("UIController").AddComponent<UIController>();
		ui.scenesplayerScript = scenes;
		ui.placeControllerScript = places;
		Inspect(ui);
		ui.traficLight.gameObject.AddComponent<AudioSource>();

		// the grid: two columns, no two cars the same distance from check_1, the player last
		places.cars = new GameObject[6];
		for (int i = 0; i < 6; i++)
			places.cars[i] = Car(i == 0 ? "car_BMW" : "car_AI_" + (6 - i), TrackRadius + (i % 2 == 0 ? -4 : 4), -12 - 8 * i);
		var cars = places.cars;
		ui.carcontrollerScript = cars[0].GetComponent<carController>();

		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		var follow = camera.AddComponent<cameraController>();
		follow.car = cars[0].transform;
		follow.carcontrollerScript = cars[0].GetComponent<carController>();

		// the pause menu's insets are set for GUI textures at the screen's corner, its button's at the centre
		var pause = new GameObject("PauseGame").AddComponent<PauseGame>();
		Inspect(pause);
		foreach (var menu in new[] { pause.blackScreen, pause.resume_Button, pause.restart_Button, pause.menu_Button })
			menu.transform.position = Vector3.zero;

		// pick-ups on both lines
		for (int i = 0; i < 4; i++)
		{
			var gift = Child(null, "giftcube_" + (i + 1), OnRing(TrackRadius - 15 + 30 * (i % 2), -60 - 180 * (i / 2), 2.5f));
			gift.tag = "giftcube";
			gift.transform.localScale = new Vector3(3, 3, 3);
			gift.AddComponent<MeshRenderer>();
			gift.AddComponent<BoxCollider>().isTrigger = true;
			gift.AddComponent<gift_controller>();
		}
		for (int i = 0; i < 2; i++)
		{
			var arrow = Child(null, "speed arrow_" + (i + 1), OnRing(TrackRadius, -120 - 180 * i, 1));
			arrow.tag = "speed arrow";
			var box = arrow.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(40, 4, 40);
		}

		// the editor's road builder and its templates, away from the track
		new GameObject("roadBuilder").AddComponent<roadBuilder>().transform.position = new Vector3(0, 0, 1000);
		foreach (var template in new[] { "road_forword", "road_side_right", "road_side_left" })
			Child(null, template, new Vector3(0, -100, 0)).AddComponent<MeshRenderer>();
	}

	static GameObject Car(string name, float x, float z)
	{
		var car = new GameObject(name) { tag = "cars" };
		car.transform.position = new Vector3(x, 2.5f, z);
		car.transform.eulerAngles = new Vector3(0, 180, 0);
		car.AddComponent<Rigidbody>().mass = 20;
		car.AddComponent<BoxCollider>().size = new Vector3(4.4f, 2, 10);
		car.AddComponent<AudioSource>();
		bool player = name == "car_BMW";
		MonoBehaviour controller = player ? car.AddComponent<carController>() : car.AddComponent<AICar>();
		Set(controller, "scenesplayerScript", scenes);
		Set(controller, "checkGroup", checks.transform);
		Set(controller, "placeControllerScript", places);
		Inspect(controller);

		string[] wheels = { "FL", "FR", "BL", "BR" };
		for (int i = 0; i < 4; i++)
		{
			var local = new Vector3(i % 2 == 0 ? -2 : 2, -2, i < 2 ? 3.5f : -3.5f);
			var wheel = Child(car, wheels[i] + "_collider", local);
			Set(controller, wheels[i], wheel.AddComponent<WheelCollider>());
			wheel.AddComponent<skidingcontrol>().skidSound = skid;
			Set(controller, wheels[i] + "Transform", Child(car, wheels[i] + "_wheel", local).transform);
		}

		var shooter = Child(car, "shooter", new Vector3(0, 0, 6));
		shooter.AddComponent<AudioSource>();
		if (player) shooter.AddComponent<playerShooterController>().shoot = laser;
		else shooter.AddComponent<shooterComtroller>().shoot = laser;
		var shield = Child(car, "shield", Vector3.zero);
		shield.tag = "shield";
		shield.AddComponent<BoxCollider>().size = new Vector3(5.5f, 3, 12);
		Set(controller, "shooter", shooter);
		Set(controller, "shield", shield);
		Set(controller, "turbo", Child(car, "turbo", new Vector3(0, 0, -5.5f)));

		if (player)
		{
			var c = (carController)controller;
			c.uicontrollerScript = ui;
			c.backLightOBJ_L = Child(car, "backLight_L", new Vector3(-1.8f, 0, -5));
			c.backLightOBJ_R = Child(car, "backLight_R", new Vector3(1.8f, 0, -5));
			c.backLightOBJ_L.AddComponent<MeshRenderer>().material = c.backLightIdleMat;
			c.backLightOBJ_R.AddComponent<MeshRenderer>().material = c.backLightIdleMat;
		}
		else
		{
			var ai = (AICar)controller;
			ai.pathGroup = GameObject.Find("path" + (name[name.Length - 1] % 2 + 1)).transform;
			ai.backSensorStartPos = 5.3f;
		}
		return car;
	}

	// A point on a ring round the origin: angle 0 on the x axis, negative angles clockwise seen from above.
	public static Vector3 OnRing(float radius, float degrees, float y)
	{
		float a = degrees * Mathf.Deg2Rad;
		return new Vector3(radius * (float)Math.Cos(a), y, radius * (float)Math.Sin(a));
	}

	static GameObject Child(GameObject parent, string name, Vector3 position)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field).SetValue(target, value);
	}

	// A uGUI button named after the method that it calls.
	static void Button(UnityAction call)
	{
		new GameObject(call.Method.Name).AddComponent<Button>().onClick.AddListener(call);
	}

	// What the inspector sets: each empty GUI field gets its own object, at the screen's centre, and
	// each empty texture, material and clip field a placeholder named after it.
	static void Inspect(MonoBehaviour script)
	{
		foreach (var field in script.GetType().GetFields())
		{
			if (field.GetValue(script) != null) continue;
			Type type = field.FieldType;
			if (type == typeof(GUITexture) || type == typeof(GUIText))
			{
				var go = new GameObject(field.Name);
				go.transform.position = new Vector3(0.5f, 0.5f, 0);
				if (type == typeof(GUIText)) field.SetValue(script, go.AddComponent<GUIText>());
				else
				{
					var texture = go.AddComponent<GUITexture>();
					texture.texture = new Texture { name = field.Name };
					field.SetValue(script, texture);
				}
			}
			if (type == typeof(Texture) || type == typeof(Material) || type == typeof(AudioClip))
			{
				var asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = field.Name;
				field.SetValue(script, asset);
			}
		}
	}
}
