/*
 * Plays the race level to its end and checks the place table and how the high score is saved. The
 * first test holds the gas under a growing tilt and polls the scene each second, for up to 60,
 * until it reports the race over; the second calls the scene's save method directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfRace : Play
{
	static float TotalTime(string car)
	{
		var ai = GameObject.Find(car).GetComponent<AICar>();
		return ai != null ? ai.totalTime : GameObject.Find(car).GetComponent<carController>().totalTime;
	}

	static string Clock(float t)
	{
		// Minutes, seconds and hundredths, each cut to an integer: 75.25 gives 1, 75 - 60 = 15 and
		// 25, so "01:15:25".
		return string.Format("{0:00}:{1:00}:{2:00}", (int)(t / 60), (int)(t - (int)(t / 60) * 60), (int)((t - (int)t) * 100));
	}

	[Fact]
	public void PlaceTableListsTheCarsByTimeAndTheMenuButtonSavesTheScore()
	{
		Start(3);
		var scenes = Find<scenesPlayer>("scenesPlayer");
		var ui = Find<UIController>("UIController");
		var places = Find<placesController>("placesController");
		Do("press 100 350", "tilt 0.05", "wait 6", "tilt 0.08", "wait 3", "tilt 0.15", "wait 3", "tilt 0.25");
		for (int i = 0; i < 60 && !scenes.endGame; i++)
		{
			Assert.False(ui.placeTable.enabled);
			Do("wait 1");
		}
		Do("release", "wait 0.02");
		Assert.True(ui.placeTable.enabled && ui.menu_Button.enabled && !ui.gasPedal.enabled);
		float[] times = places.placeList.Select(TotalTime).ToArray();
		Assert.Equal(times.OrderBy(t => t), times);
		var lines = new[] { ui.placeTable_line1, ui.placeTable_line2, ui.placeTable_line3, ui.placeTable_line4, ui.placeTable_line5, ui.placeTable_line6 };
		for (int i = 0; i < 6; i++)
		{
			var ai = GameObject.Find(places.placeList[i]).GetComponent<AICar>();
			Assert.StartsWith((ai != null ? ai.carName : Player.carname) + " ", lines[i].text);
			Assert.EndsWith(" " + Clock(times[i]), lines[i].text);
		}
		Assert.Equal("car_BMW", places.placeList[places.carPlace - 1]);

		Do("tap 1150 35", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
		// The score is a million divided by the player's time, cut to an integer: 40 seconds gives
		// 25000.
		Assert.Equal(((int)(1 / times[System.Array.IndexOf(places.placeList, "car_BMW")] * 1000000)).ToString(), PlayerPrefs.GetString("highScore"));
		Assert.NotEqual("", PlayerPrefs.GetString("date"));
	}

	[Fact]
	public void AScoreIsSavedOnlyWhenItBeatsTheSavedOne()
	{
		Start(3);
		Do("wait 0.02");
		var scenes = Find<scenesPlayer>("scenesPlayer");
		Assert.Equal("0", PlayerPrefs.GetString("highScore"));
		scenes.save("30000");
		scenes.save("29999");
		Assert.Equal("30000", PlayerPrefs.GetString("highScore"));
		string date = PlayerPrefs.GetString("date");
		PlayerPrefs.SetString("date", "then");
		// An equal score is not saved either: the date set just before is kept.
		scenes.save("30000");
		Assert.Equal("then", PlayerPrefs.GetString("date"));
		Assert.NotEqual("", date);

		Start(3);
		// Set before the first frame, a saved score survives that frame instead of being reset to
		// "0".
		PlayerPrefs.SetString("highScore", "500");
		Do("wait 0.02");
		Assert.Equal("500", PlayerPrefs.GetString("highScore"));
	}
}
