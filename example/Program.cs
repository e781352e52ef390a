// The start: the host's part for Gravitation. It starts the game at the title screen and runs
// the commands typed at standard input, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

namespace Gravitation.Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			bool touch = Array.IndexOf(args, "--touch") >= 0;
			Console.Error.WriteLine("Gravitation " + GameData.versionString + " - commands: wait N, key K, hold K N, type TEXT, click X Y, touch X Y [N], drag X1 Y1 X2 Y2, pinch X1 Y1 X2 Y2 X3 Y3, pads N, pad P B [N], screen");
			Session session = new Session(Console.Out, touch);
			string line;
			while (!session.quit && (line = Console.ReadLine()) != null)
			{
				session.Execute(line);
			}
			// closing the program saves the preferences, as Unity does
			if (!session.quit)
			{
				PlayerPrefs.Save();
			}
			return 0;
		}
	}
}
