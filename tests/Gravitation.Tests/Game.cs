using System;
using System.IO;
using Gravitation.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gravitation.Tests
{
	// the game as the example starts it, with its own data folder; a new Game on the same
	// folder is the next run of the program
	public sealed class Game : IDisposable
	{
		public readonly string dataPath;
		public readonly StringWriter output = new StringWriter();
		public readonly Session session;

		public Game(string dataPath = null, bool touch = false)
		{
			this.dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "gravitation-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GRAVITATION_DATA_PATH", this.dataPath);
			session = new Session(output, touch);
		}

		public Game Run(string commands)
		{
			foreach (string line in commands.Split('\n'))
			{
				Assert.True(session.Execute(line), line);
			}
			return this;
		}

		public string Screen()
		{
			return session.ScreenText();
		}

		// what was printed since the last call
		public string Printed()
		{
			string text = output.ToString();
			output.GetStringBuilder().Clear();
			return text;
		}

		// the next run of the program, keeping the saved files
		public Game NextRun(bool touch = false)
		{
			return new Game(dataPath, touch);
		}

		public void Dispose()
		{
			if (Directory.Exists(dataPath))
			{
				Directory.Delete(dataPath, true);
			}
		}

		public static T Find<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		// title screen to the main menu
		public const string ToMainMenu = "wait 1\nkey Return\nkey Return\nkey Return\nwait 40";

		// main menu through a game's setup for one player, to its start
		public const string StartOnePlayerRace = ToMainMenu + "\nkey Return\nkey Return\nkey Return\nkey Return\nkey Return\nkey Return\nwait 1";
	}
}
