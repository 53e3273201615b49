/*
 * Checks the race level as it runs: the three-second countdown, the player's car under the pedals,
 * tilt and handbrake, the AI cars' flags, path and obstacle avoidance, checkpoint and lap counting
 * with its HUD, the camera and the pause menu. Touches at fixed screen points stand for the
 * on-screen pedals and buttons, and the waits are timed against the countdown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Race : Play
{
	[Fact]
	public void CountdownStartsTheRaceClockAndTheAIGetsTheOtherFlags()
	{
		Start(3, flag: 3);
		var scenes = Find<scenesPlayer>("scenesPlayer");
		Do("wait 2.9");
		Assert.False(scenes.start);
		Assert.Equal(0, scenes.raceTimer);
		Do("wait 1.1");
		Assert.True(scenes.start);
		// Not started at 2.9 seconds, started by 4 with the race timer about one second in: the
		// race starts at 3.
		Assert.InRange(scenes.raceTimer, 0.97f, 1.03f);
		Assert.Equal(new[] { 1, 2, 4, 5, 6 }, scenes.flags);
	}

	[Fact]
	public void PlayerCarDrivesWithThePedalsTiltAndHandbrake()
	{
		Start(3);
		var car = Player;
		var ui = Find<UIController>("UIController");
		Do("press 100 350", "wait 6");
		Assert.InRange(car.mySpeed, 20, 40);
		Assert.Equal(car.mySpeed.ToString(), ui.text.text);
		Assert.Same(car.backLightIdleMat, car.backLightOBJ_L.renderer.material);
		float heading = car.transform.eulerAngles.y;
		Do("tilt 0.5", "wait 0.5");
		Assert.True(car.FL.steerAngle > 0);
		Assert.True(car.transform.eulerAngles.y > heading + 5);
		Do("tilt 0", "handbrake on", "wait 0.1");
		Assert.Equal(0.3f, car.BL.sidewaysFriction.stiffness);
		Assert.Same(car.backLightReversMat, car.backLightOBJ_R.renderer.material);
		Do("handbrake off", "release", "press 100 150", "wait 0.1");
		Assert.Equal(1, car.BL.sidewaysFriction.stiffness);
		Assert.Same(car.backLightReversMat, car.backLightOBJ_L.renderer.material);
		Assert.False(ui.Revers.enabled);
		Do("wait 8");
		// The press at y 150 drives backwards: the speed turns negative, and the HUD shows its
		// absolute value with the Revers sign on.
		Assert.True(car.mySpeed < 0);
		Assert.True(ui.Revers.enabled);
		Assert.Equal((-car.mySpeed).ToString(), ui.text.text);
		Do("release", "wait 3");
		Assert.Equal(0, car.mySpeed);
		Do("press 100 150", "wait 0.1", "release", "wait 0.06");
		// A short press and release from standstill leaves speed -1 and the back brakes at 500.
		Assert.Equal(-1, car.mySpeed);
		Assert.Equal(500, car.BL.brakeTorque);
	}

	[Fact]
	public void AICarsTakeTheirFlagsAndDriveThePathAtTheGreenLight()
	{
		Start(3, flag: 3, difficulty: 3);
		var ai = Find<AICar>("car_AI_1");
		Do("wait 2.9");
		// Difficulty 3 gives a top torque of 35; before the green light the AI cars hold their
		// brakes at 10.
		Assert.Equal(35, ai.maxTorque);
		Assert.Equal(0, ai.mySpeed);
		Assert.Equal(10, ai.BL.brakeTorque);
		Assert.Equal("Israel", ai.carName);
		// The flag's texture goes onto the material field the car has, whatever flag that field is
		// named for.
		Assert.Same(ai.IsraelTexture, ai.FranceMat.mainTexture);
		var last = Find<AICar>("car_AI_5");
		Assert.Equal("Germany", last.carName);
		Assert.Same(last.GermanyTexture, last.ArgentinaMat.mainTexture);
		Do("wait 1");
		Assert.True(ai.mySpeed > 0);
		Do("wait 10");
		Assert.True(ai.currentTarget > 2);
		// About 11 seconds after the green light, the car is past its second path target and
		// within 30 units of the track radius.
		Assert.InRange(ai.transform.position.magnitude, Levels.TrackRadius - 30, Levels.TrackRadius + 30);
	}

	[Fact]
	public void AICarBrakesAndSteersForABoxInFrontButNotForAGiftCube()
	{
		Start(3);
		var ai = Find<AICar>("car_AI_1");
		Do("wait 3");
		var box = new GameObject("box");
		box.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
		box.transform.position = ai.transform.position + ai.transform.forward * 12;
		Do("wait 0.02");
		// A 3 by 3 by 1 box 12 units ahead makes the AI car brake at 10 and steer to -25 in the
		// next frame.
		Assert.Equal(10, ai.BL.brakeTorque);
		Assert.Equal(-25, ai.FL.steerAngle);
		box.tag = "giftcube";
		Do("wait 0.04");
		// Tagged as a gift cube the same box is ignored: the brake comes off and the steering
		// swings positive.
		Assert.Equal(0, ai.BL.brakeTorque);
		Assert.True(ai.FL.steerAngle > 0);
	}

	[Fact]
	public void LapsCountThroughTheCheckpointsInOrderWithLapTimesAndPlaces()
	{
		Start(3);
		var car = Player;
		var places = Find<placesController>("placesController");
		Do("wait 0.02");
		Find<AICar>("car_AI_1").transform.position = At("car_AI_2");
		Do("wait 0.04");
		Assert.Equal(6, places.placeList.Distinct().Count());
		Do("wait 3.44");
		Assert.Equal(6, places.carPlace);
		Put(car, At("check_3"));
		Put(car, At("check_4"));
		// Out-of-order checkpoints don't count: after check_3 and check_4 the count is still 1,
		// until check_2.
		Assert.Equal(1, car.currentCheckpoint);
		Put(car, At("check_2"));
		Assert.Equal(2, car.currentCheckpoint);
		Assert.Equal(1, places.carPlace);
		Put(car, At("check_3"));
		Put(car, At("check_4"));
		Assert.Equal(2, car.laps);
		Assert.Equal(0, car.currentCheckpoint);
		float first = car.lapTime;
		// The green light came at 3 seconds, so the 3.5 seconds of waits and five Put frames of
		// 0.02 leave about 0.6.
		Assert.InRange(first, 0.5f, 0.6f);
		Do("wait 1");
		string[] lap = { "check_1", "check_2", "check_3", "check_4" };
		foreach (var check in lap) Put(car, At(check));
		Assert.Equal(3, car.laps);
		// The 1-second wait and four frames make about 1.08 for this lap.
		Assert.InRange(car.lapTime, 1.05f, 1.15f);
		Assert.Equal(car.lapTime - first, car.PMTimeLap, 4);
		Assert.Equal(first + car.lapTime, car.raceTime, 4);

		var ui = Find<UIController>("UIController");
		Assert.True(ui.lapTime.enabled && ui.PMTimeLap.enabled);
		Assert.Equal("00:01:" + ui.lapTime.text.Substring(6), ui.lapTime.text);
		Assert.StartsWith("+00:00:", ui.PMTimeLap.text);
		Assert.Equal(Color.red, ui.PMTimeLap.color);
		foreach (var check in lap) Put(car, At(check));
		// The quicker lap after the slower one flips the sign to minus and the color to green.
		Assert.StartsWith("-00:00:9", ui.PMTimeLap.text);
		Assert.Equal(Color.green, ui.PMTimeLap.color);
		// Past the third lap the lap, place and speed texts are hidden; the lap times follow 3.1
		// seconds later.
		Assert.False(ui.lap.enabled || ui.place.enabled || ui.text.enabled);
		Do("wait 3.1");
		Assert.False(ui.lapTime.enabled || ui.PMTimeLap.enabled);
	}

	[Fact]
	public void HudShowsPlaceLapsTrafficLightPickUpAndStuckWarning()
	{
		Start(3);
		var ui = Find<UIController>("UIController");
		string[] lights = { "traficLight_Red", "traficLight_Orange", "traficLight_Green" };
		foreach (var light in lights)
		{
			// Checking at 0.9 seconds into each second sees red, orange, then green by 2.9, and no
			// light by 3.5.
			Do("wait 0.9");
			Assert.True(ui.traficLight.enabled);
			Assert.Equal(light, ui.traficLight.texture.name);
			Do("wait 0.1");
		}
		Do("wait 0.5");
		Assert.False(ui.traficLight.enabled);
		Assert.Equal("6/6", ui.place.text);
		Assert.Equal("laps: 1/3", ui.lap.text);
		Assert.False(ui.gifts.enabled);
		Assert.False(ui.worning.enabled);
		Player.giftNum = 2;
		Do("wait 1");
		Assert.True(ui.gifts.enabled);
		Assert.Same(ui.sheild, ui.gifts.texture);
		Assert.True(ui.worning.enabled);
		Assert.Equal("warning 5", ui.worning.text);
	}

	[Fact]
	public void CameraFollowsBehindThePlayerThenShowsTheOverview()
	{
		Start(3);
		var camera = GameObject.Find("Main Camera");
		var car = Player.transform;
		Do("press 100 350", "wait 8");
		Vector3 back = camera.transform.position - car.position;
		// After 8 seconds the camera trails 20 units behind on the ground plane and 9 to 10.5
		// above.
		Assert.Equal(20, new Vector3(back.x, 0, back.z).magnitude, 1);
		Assert.True(Vector3.Dot(back, car.forward) < -19);
		Assert.InRange(back.y, 9, 10.5f);
		Assert.Equal(90, camera.GetComponent<Camera>().fieldOfView);
		Player.laps = 4;
		Do("wait 0.02");
		Assert.Equal("(150.0, 60.0, 370.0)", camera.transform.position.ToString());
		Assert.Equal(60, camera.GetComponent<Camera>().fieldOfView);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartOrLeave()
	{
		Start(3);
		var pause = Find<PauseGame>("PauseGame");
		Do("wait 1", "tap 37 680", "wait 0.02");
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.blackScreen.enabled && pause.resume_Button.enabled && pause.restart_Button.enabled && pause.menu_Button.enabled);
		float timer = Find<scenesPlayer>("scenesPlayer").timer;
		Do("press 640 495", "wait 1");
		Assert.Equal(timer, Find<scenesPlayer>("scenesPlayer").timer);
		// The press only shows the hover texture; resuming waits for the release.
		Assert.Same(pause.Resume_Button_OnMouse, pause.resume_Button.texture);
		Do("release", "wait 0.02");
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.blackScreen.enabled || pause.resume_Button.enabled);
		// The button at y 415 loads level 2 and the one at 335 loads level 1, with the time scale
		// back at 1.
		Do("tap 37 680", "wait 0.02", "tap 640 415", "wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);

		Start(3);
		Do("tap 37 680", "wait 0.02", "tap 640 335", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
	}
}
