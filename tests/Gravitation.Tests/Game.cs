using System;
using System.IO;
using System.Text;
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

		// from the main menu, a one player race on level 1 with the default setup, to the "Go"
		public const string StartOnePlayerRace = ToMainMenu + "\nkey Return\nkey Return\nkey Return\nkey Return\nkey Return\nkey Return\nwait 150";

		// three laps up and down the sample level's shaft from the "Go", then a soft landing
		public static string RaceFlight()
		{
			StringBuilder commands = new StringBuilder("hold W 90\nwait 314\nhold W 102\nwait 302\nhold W 102\nwait 322\nhold W 29");
			for (int i = 0; i < 20; i++)
			{
				commands.Append("\nwait 9\nhold W 3");
			}
			return commands.Append("\nwait 39").ToString();
		}

		// a level started as the front end starts it, with the setup changed as given
		public static Game InLevel(GameMode mode, int numPlayers = 1, int pads = 0, bool touch = false, Action<GameData> setup = null, string dataPath = null)
		{
			Game game = new Game(dataPath, touch);
			Host.ConnectPads(pads);
			game.Run("wait 1");
			GameData gameData = GameData.Instance;
			gameData.gameSetupFrontEnd.gameMode = mode;
			gameData.gameSetupFrontEnd.numPlayers = numPlayers;
			setup?.Invoke(gameData);
			gameData.LoadGameLevel(0);
			game.Run("wait 2");
			return game;
		}

		public static Ship Ship(int index)
		{
			return Find<GameEngine>().shipManager.shipArray[index];
		}
	}
}
