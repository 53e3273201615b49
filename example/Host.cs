// The host's part that Unity and the phone would do: runs the frames, and turns the console's
// commands into touches, tilt, buttons and the editor's tools.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	static readonly List<Touch> fingers = new List<Touch>();

	// Starts the game afresh at a level, with nothing touched; numbers that the game draws repeat
	// from run to run.
	public static void Start(int level)
	{
		UnityEngine.Random.seed = 1;
		Application.isPlaying = true;
		Time.timeScale = 1;
		Input.acceleration = Vector3.zero;
		Input.heldButtons.Clear();
		fingers.Clear();
		Engine.LevelBuilder = Levels.Build;
		Engine.LoadLevel(level);
	}

	// One frame with the fingers as they are; a finger that began is still next frame, and one that
	// ended is gone.
	public static void Frame()
	{
		Input.touches = fingers.ToArray();
		Engine.Frame();
		fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
		for (int i = 0; i < fingers.Count; i++)
			fingers[i] = new Touch { position = fingers[i].position, phase = TouchPhase.Stationary };
	}

	// A command; what follows a # is a comment.
	public static void Command(string line)
	{
		string[] w = line.Split('#')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "wait":
				for (int i = (int)Math.Round(Number(w[1]) / 0.02f); i > 0 && Application.isPlaying; i--) Frame();
				break;
			case "press":
				fingers.Add(new Touch { position = new Vector2(Number(w[1]), Number(w[2])), phase = TouchPhase.Began });
				break;
			case "release":
				if (fingers.Count > 0) fingers[fingers.Count - 1] = new Touch { position = fingers[fingers.Count - 1].position, phase = TouchPhase.Ended };
				break;
			case "tap":
				Command("press " + w[1] + " " + w[2]);
				Frame();
				Command("release");
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(w[1]), 0, 0);
				break;
			case "handbrake":
				if (w[1] == "on") Input.heldButtons.Add("handbrake");
				else Input.heldButtons.Remove("handbrake");
				break;
			case "scroll":
				UnityEngine.Object.FindObjectsOfType<Scrollbar>()[0].value = Number(w[1]);
				break;
			case "click":
				GameObject.Find(w[1]).GetComponent<Button>().onClick.Invoke();
				break;
			case "road":
				UnityEngine.Object.FindObjectsOfType<roadBuilder>()[0].build(int.Parse(w[1]));
				break;
			case "gizmos":
				Engine.DrawGizmos();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The screen as text.
	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel);
		foreach (var t in UnityEngine.Object.FindObjectsOfType<GUIText>())
			if (t.enabled) Console.WriteLine("text {0}: {1}", t.name, t.text.Replace("\n", " / "));
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>())
			if (t.enabled) Console.WriteLine("text {0}: {1}", t.name, t.text.Replace("\n", " / "));
		foreach (var t in UnityEngine.Object.FindObjectsOfType<GUITexture>())
			if (t.enabled) Console.WriteLine("texture {0} {1} {2}", t.name, t.GetScreenRect(), t.texture == null ? "none" : t.texture.name);
		foreach (var c in UnityEngine.Object.FindObjectsOfType<carController>())
			Console.WriteLine("car {0} {1} at {2} speed {3} laps {4}", c.name, c.carname, c.transform.position, c.mySpeed, c.laps);
		foreach (var c in UnityEngine.Object.FindObjectsOfType<AICar>())
			Console.WriteLine("car {0} {1} at {2} speed {3} laps {4}", c.name, c.carName, c.transform.position, c.mySpeed, c.laps);
	}
}
