using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a level as the game would reach it and plays it with the console's commands.
public abstract class Play
{
	protected static void Start(int level, int flag = 3, int difficulty = 2)
	{
		// Cleared first so nothing saved by an earlier test leaks in; flag and difficulty are then
		// set as the menus would.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("flag", flag);
		PlayerPrefs.SetInt("Difficulty", difficulty);
		Host.Start(level);
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Host.Command(command);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	protected static carController Player { get { return Find<carController>("car_BMW"); } }

	// Moves a car into a place and runs a frame, so that its triggers fire there.
	protected static void Put(Component car, Vector3 position)
	{
		car.transform.position = position;
		// One 0.02-second frame.
		Do("wait 0.02");
	}
}
