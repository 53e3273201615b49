/*
 * Drives the menu levels through touches, scrollbar values and clicks on button handlers, checking
 * the level each one loads and the prefs it writes. The last two tests use the race level: one for
 * the road builder's console command, the other for the path gizmos, whose drawing calls are read
 * back as printed lines.
 */
using UnityEngine;
using Xunit;

public class Menus : Play
{
	[Fact]
	public void LogoLoadsTheStartScreenAfter3_5Seconds()
	{
		Start(0);
		var anim = Find<Animator>("LogoController");
		Do("wait 1");
		Assert.True(anim.GetBool("show"));
		// At 3.4 seconds the logo is already hidden, but the start screen loads only by 3.6.
		Do("wait 2.4");
		Assert.False(anim.GetBool("show"));
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void StartScreenButtonsLightUpUnderAFingerAndActWhenItLifts()
	{
		Start(1, difficulty: 0);
		// The difficulty is written while the finger is still down, before the release that loads
		// the level.
		Do("press 1100 60", "wait 0.02");
		Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
		Assert.Equal("startButtonOnMouse", Find<GUITexture>("startButton").texture.name);
		Assert.Equal("scoreTableIdle", Find<GUITexture>("scoreTableButton").texture.name);
		Do("release", "wait 0.02");
		Assert.Equal(2, Application.loadedLevel);

		Start(1, difficulty: 3);
		// This tap keeps the difficulty 3 set by Start and goes to level 4.
		Do("tap 860 60", "wait 0.02");
		Assert.Equal(3, PlayerPrefs.GetInt("Difficulty"));
		Assert.Equal(4, Application.loadedLevel);

		Start(1);
		Do("tap 600 60", "wait 0.02");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void MenusPickTheFlagAndDifficultyAndLoadTheLevels()
	{
		Start(2, flag: 0);
		string[] values = { "0.05", "0.2", "0.4", "0.6", "0.8", "1" };
		for (int flag = 1; flag <= 6; flag++)
		{
			// Each scrollbar value in turn must select the next flag, 0.05 giving 1 and 1 giving
			// 6.
			Do("scroll " + values[flag - 1], "wait 0.02");
			Assert.Equal(flag, PlayerPrefs.GetInt("flag"));
		}
		string[] buttons = { "EasyButtonPressed", "mediumButtonPressed", "HardButtonPressed" };
		for (int difficulty = 1; difficulty <= 3; difficulty++)
		{
			Do("click " + buttons[difficulty - 1]);
			Assert.Equal(difficulty, PlayerPrefs.GetInt("Difficulty"));
		}
		Do("click ContinueButtonPressed", "wait 0.02");
		Assert.Equal(3, Application.loadedLevel);

		foreach (var (level, button, next) in new[] { (2, "MenuButtonPressed", 1), (1, "StartRaceButtonPressed", 2), (1, "highScoreButtonPressed", 4) })
		{
			Start(level);
			Do("click " + button, "wait 0.02");
			Assert.Equal(next, Application.loadedLevel);
		}
		Start(1);
		Do("click ExitButtonPressed");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void HighScoreScreenShowsTheSavedScoreAndGoesBackToTheMenu()
	{
		Start(4);
		// Set after Start but before the first frame, the prefs are there when the screen reads
		// them.
		PlayerPrefs.SetString("date", "12/10/2026 10:00:00");
		PlayerPrefs.SetString("highScore", "27000");
		Do("wait 0.02");
		Assert.Equal("Date:  12/10/2026 10:00:00\n\n         Score:  27000", Find<GUIText>("scoreTable_line1").text);
		Assert.Equal("Date:  12/10/2026 10:00:00\n\nScore:  27000", Find<UnityEngine.UI.Text>("highScore").text);
		Do("press 1150 35", "wait 0.02");
		Assert.Equal("menu_Button_OnMouse", Find<GUITexture>("menu_Button").texture.name);
		Do("release", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);

		Start(4);
		Do("click MenuButtonPressed", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void RoadBuilderLaysPiecesEndToEndAndTakesTheLastAway()
	{
		Start(3);
		Do("road 1", "road 2", "road 3");
		Assert.Equal(3, GameObject.Find("roadBuilder").transform.childCount);
		Assert.Equal("(0.0, 0.0, 1000.0)", GameObject.Find("road_0").transform.position.ToString());
		// Pieces go end to end along z from 1000; the second starts 83 units further on.
		Assert.Equal("(0.0, 0.0, 1083.0)", GameObject.Find("road_1").transform.position.ToString());
		var left = GameObject.Find("road_2").transform;
		Assert.Equal("(5.6, 0.0, 1114.2)", left.position.ToString());
		Assert.Equal(30, left.eulerAngles.y, 3);
		Do("road 0");
		Assert.Null(GameObject.Find("road_2"));
		Assert.Equal(2, GameObject.Find("roadBuilder").transform.childCount);
		Do("road 1");
		// The new piece takes the removed one's spot and name, so where a piece goes comes from
		// the pieces before it, not from its own type.
		Assert.Equal("(5.6, 0.0, 1114.2)", GameObject.Find("road_2").transform.position.ToString());
	}

	[Fact]
	public void PathGizmosJoinConsecutivePointsWithASphereAtEach()
	{
		Start(3);
		// the gizmo pass's lines, with any error it prints among them
		System.Func<string[]> gizmos = () =>
		{
			var output = new System.IO.StringWriter();
			var console = System.Console.Out;
			var errors = System.Console.Error;
			// Both streams go to one writer and are put back before returning, so output after the
			// pass reaches the console again.
			System.Console.SetOut(output);
			System.Console.SetError(output);
			Do("gizmos");
			System.Console.SetOut(console);
			System.Console.SetError(errors);
			return output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
		};
		string[] lines = gizmos();
		Assert.Equal(36, lines.Length);
		string from = GameObject.Find("path1_1").transform.position.ToString(), to = GameObject.Find("path1_2").transform.position.ToString();
		// Trim drops surrounding whitespace, such as a carriage return that the split on '\n'
		// alone leaves behind.
		Assert.Equal("gizmo line " + from + " " + to + " " + Color.red, lines[0].Trim());
		Assert.Equal("gizmo sphere " + to + " 5 " + Color.red, lines[1].Trim());

		// a point not named after its path is left out, and a path of one point draws nothing
		GameObject.Find("path1_5").name = "point";
		new GameObject("path3_1").transform.parent = new GameObject("path3").AddComponent<pathDrawer>().transform;
		Assert.Equal(32, gizmos().Length);
	}
}
