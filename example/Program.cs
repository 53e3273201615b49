// The start: plays the game from level 0, a command a line from standard input (see README.md),
// until the input ends or the game quits.
using System;
using UnityEngine;

Host.Start(0);
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
	try
	{
		Host.Command(line);
	}
	catch (Exception e)
	{
		Console.WriteLine("cannot do '{0}': {1}", line.Trim(), e.Message);
	}
}
