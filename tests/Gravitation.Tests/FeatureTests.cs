using System.IO;
using UnityEngine;
using Xunit;

namespace Gravitation.Tests
{
	// one test for each thing the game offers a player, played from the example as a player would
	public class FeatureTests
	{
		[Fact]
		public void TitleScreenRunsToTheFrontEndOrIsSkipped()
		{
			using (Game game = new Game())
			{
				game.Run("wait 400");
				Assert.Equal("TitleScreen", Host.sceneName);
				game.Run("wait 120");
				Assert.Equal("FrontEnd", Host.sceneName);
			}
			using (Game game = new Game())
			{
				Host.ConnectPads(1);
				game.Run("wait 1\nkey Escape\nclick 640 360\npad 1 A\nwait 30");
				Assert.Contains("sound explode1", game.Printed());
				Assert.Equal("FrontEnd", Host.sceneName);
			}
		}

		[Fact]
		public void MainMenuOpensItsMenusByKeysAndClicksAndQuitsAfterConfirming()
		{
			using (Game game = new Game())
			{
				game.Run(Game.ToMainMenu);
				Assert.Contains("button \"Start Game\" (430, 174, 420, 60) focused", game.Screen());
				Assert.Contains("Super Grav", game.Screen());
				game.Run("click 640 276\nwait 1");
				Assert.Contains("button \"Records\" (430, 246, 420, 60) focused", game.Screen());
				game.Run("click 640 276\nwait 1");
				Assert.Contains("button \"Show Top 10\"", game.Screen());
				game.Run("key Escape\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey Return");
				Assert.Contains("button \"Cancel\"", game.Screen());
				game.Printed();
				game.Run("key DownArrow\nkey Return");
				Assert.True(game.session.quit);
				Assert.EndsWith("quit\n", game.Printed());
			}
		}

		[Fact]
		public void NewGameIsSetUpThroughTheMenusAndTheLevelLoadsWithIt()
		{
			using (Game game = new Game())
			{
				game.Run(Game.ToMainMenu + "\nkey Return\nkey Return\nkey E");
				for (int i = 0; i < 8; i++)
				{
					game.Run("key Backspace");
				}
				game.Run("type Ann\nkey Return\nkey C");
				Assert.Contains("gamerTagEditPixelText \"Ann\"", game.Screen());
				// characters typed within one frame all go in, in order, before the next one;
				// Escape while editing cancels the edit and stays in player setup
				game.Run("key E");
				Host.TypeText("xy");
				game.Run("wait 1\ntype z");
				Assert.Contains("gamerTagEditPixelText \"Annxyz\"", game.Screen());
				game.Run("key Escape\nwait 1");
				Assert.Contains("gamerTagEditPixelText \"Ann\"", game.Screen());
				Assert.Contains("helpText \"Player Setup\"", game.Screen());
				GameData gameData = GameData.Instance;
				Player player = GameData.players[0];
				game.Run("key Return\nkey DownArrow\nkey Return\nkey UpArrow\nkey UpArrow\nkey RightArrow\nkey DownArrow\nkey DownArrow\nkey Return\nkey DownArrow\nkey RightArrow\nkey UpArrow\nkey Return\nwait 2");

				Assert.Equal("Gravitation2", Host.sceneName);
				GameSetup setup = Game.Find<GameEngine>().gameSetup;
				Assert.Equal(GameMode.Dogfight, setup.gameMode);
				Assert.Equal(1, setup.levelIndex);
				Assert.Equal(EnemiesSetting.TurretsOnly, setup.enemiesSetting);
				Assert.True(setup.weaponsOn);
				Assert.Same(gameData, GameData.Instance);
				Assert.Same(player, GameData.players[0]);
				Assert.Equal("Ann", player.gamerTag);
				Assert.Equal(Player.PlayerColor.Cyan, player.playerColor);
				Assert.Equal("Ann", PlayerPrefs.GetString("Player1Name", null));
			}
		}

		[Fact]
		public void HandicapsChosenBeforeTheGameApplyToTheShip()
		{
			using (Game game = new Game())
			{
				game.Run(Game.ToMainMenu + "\nkey Return\nkey Return\nkey Return\nkey Return\nkey Return\nkey UpArrow\nkey Return\nkey UpArrow\nkey RightArrow\nkey UpArrow");
				Assert.Contains("PlayerHandicap1/srCrates[0]", game.Screen());
				game.Run("key Return\nkey Return\nwait 2");
				Assert.Equal(1, GameData.players[0].weightHandicap);
				Assert.True(Game.Ship(0).oneShot);
				Assert.False(Game.Ship(0).tripleShot);
			}
		}

		[Fact]
		public void OptionsAreSavedAndReadBackByTheNextRun()
		{
			using (Game game = new Game())
			{
				game.Run(Game.ToMainMenu + "\nkey DownArrow\nkey DownArrow\nkey Return\nkey RightArrow\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey RightArrow\nkey DownArrow\nkey RightArrow");
				Assert.Contains("button \"Overscan: 1\"", game.Screen());
				Assert.Contains("edgeBorderSet/srEdges[0]", game.Screen());
				game.Run("key Escape\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey Return\nkey DownArrow\nkey Return");
				Assert.True(game.session.quit);
				game.NextRun().Run("wait 1");
				Assert.Equal(ReplaySaveSetting.Off, GameData.Instance.replaySaveSetting);
				Assert.Equal(6, GameData.Instance.lookAhead);
				Assert.Equal(1, GameData.Instance.overscanCompensation);
			}
		}

		[Fact]
		public void RaceCountsDownRunsThreeLapsThroughTheGatesAndEnds()
		{
			using (Game game = new Game())
			{
				game.Run(Game.StartOnePlayerRace);
				string countdown = game.Printed();
				Assert.Equal(4, countdown.Split("sound raceCountdownPip").Length - 1);
				Assert.Contains("sound raceCountdownGo", countdown);
				game.Run(Game.RaceFlight());
				string race = game.Printed();
				Assert.Equal(5, race.Split("sound audioGate\n").Length - 1);
				Assert.Contains("sound audioGateFinish", race);
				Assert.Contains("music resultsTrack", race);
				Assert.Equal(GameResult.First, GameData.players[0].gameResult);
				Assert.Equal(GameState.GameOver, Game.Find<GameEngine>().gameState);
				game.Run("wait 200");
				Assert.Contains("InGameOSD/srContinueText spriteNext", game.Screen());
				Assert.Contains("InGameOSD/srReplayButton spriteKeyboardR", game.Screen());
				game.Run("key Return\nwait 1");
				Assert.Equal("Gravitation2", Host.sceneName);
			}
		}

		[Fact]
		public void RaceRecordIsSavedShownInTheRecordsAndCleared()
		{
			using (Game game = new Game())
			{
				game.Run(Game.StartOnePlayerRace + "\n" + Game.RaceFlight());
				int raceTime = Game.Ship(0).raceTime;
				Assert.True(File.Exists(Path.Combine(game.dataPath, "Records.dat")));

				game.NextRun().Run(Game.ToMainMenu + "\nkey DownArrow\nkey Return");
				string time = (raceTime / 3600) + ":" + (raceTime / 60 % 60).ToString("00") + "." + (raceTime % 60 * 100 / 60).ToString("00");
				Assert.Contains("raceRecordTimeOSD " + time, game.Screen());
				Assert.Contains("raceRecordGamerTagPixelText \"Player 1\"", game.Screen());
				game.Run("key DownArrow\nkey Return");
				Assert.Contains("raceRecordTopTen/Entry1/time " + time, game.Screen());
				game.Run("key DownArrow\nkey Return\nkey DownArrow\nkey Return");
				Assert.Equal(int.MaxValue, GameData.Instance.GetRaceRecord(0, 0).raceTime);
				Assert.DoesNotContain("raceRecordTopTen/Entry1/time", game.Screen());
				game.Run("key Delete");
				Assert.Contains("button \"Clear ALL Race Records\"", game.Screen());
			}
		}

		[Fact]
		public void GameIsReplayedFromGameOverAndTheRecordReplayFromTheLevelMenu()
		{
			using (Game game = new Game())
			{
				game.Run(Game.StartOnePlayerRace + "\n" + Game.RaceFlight() + "\nwait 200\nkey R\nwait 300");
				ReplayManager replayManager = Game.Find<GameEngine>().replayManager;
				Assert.True(replayManager.ReplayIsRunning());
				Assert.False(replayManager.ReplayIsDemo());
				Assert.Equal(1, Game.Ship(0).lap);
				Assert.Contains("InGameOSD/srFastForwardButton spriteKeyboardSpace", game.Screen());
				game.Run("hold Space 300");
				Assert.Equal(GameState.GameOver, Game.Find<GameEngine>().gameState);
				Assert.True(File.Exists(Path.Combine(game.dataPath, "RaceGravitation1.rpl")));

				game.NextRun().Run(Game.ToMainMenu + "\nkey Return\nkey Return\nkey Return\nkey Return\nwait 1");
				Assert.Contains("viewReplayPixelText \"® View Replay\"", game.Screen());
				game.Run("key R\nwait 2");
				Assert.Equal("Gravitation1", Host.sceneName);
				Assert.True(Game.Find<GameEngine>().replayManager.ReplayIsRunning());
			}
		}

		[Fact]
		public void DemoIsViewedFromTheLevelMenuAndPlaysInTheAttractMode()
		{
			using (Game game = new Game())
			{
				game.Run(Game.ToMainMenu + "\nkey Return\nkey Return\nkey Return\nkey Return\nwait 1");
				Assert.Contains("viewDemoPixelText \"∂ View Demo\"", game.Screen());
				game.Run("key E\nwait 2");
				Assert.True(Game.Find<GameEngine>().replayManager.ReplayIsDemo());
				game.Run("wait 1900");
				Assert.Equal(GameResult.First, GameData.players[0].gameResult);
				Assert.Equal("FrontEnd", Host.sceneName);
			}
			using (Game game = new Game())
			{
				game.Run(Game.ToMainMenu + "\nwait 610");
				Assert.Equal("Gravitation1", Host.sceneName);
				Assert.True(Game.Find<GameEngine>().replayManager.ReplayIsDemo());
			}
		}

		[Fact]
		public void DogfightShotExplodesTheOtherShipAndTheLastStandingWins()
		{
			using (Game game = new Game())
			{
				Host.ConnectPads(2);
				game.Run(Game.ToMainMenu + "\nkey Return\nkey DownArrow\nkey Return\npad 1 A\npad 2 A\nkey DownArrow\nkey Return\nkey UpArrow");
				for (int i = 0; i < 5; i++)
				{
					game.Run("key LeftArrow");
				}
				game.Run("key DownArrow\nkey Return\nkey Return\nwait 5\npad 1 A 12\npad 1 DpadRight 20\npad 1 DpadUp\npad 1 DpadUp\nwait 40");
				Assert.Contains("sound audioExplosion", game.Printed());
				Assert.False(Game.Ship(1).alive);
				game.Run("wait 200");
				Assert.Equal(0, Game.Ship(1).lives);
				Assert.Equal(GameResult.Second, GameData.players[1].gameResult);
				Assert.Equal(GameResult.First, GameData.players[0].gameResult);
			}
		}

		[Fact]
		public void PodHunterCountsCollectedPodsDownToTheTarget()
		{
			using (Game game = Game.InLevel(GameMode.PodHunter, 1, 0, false, gameData => gameData.gameSetupFrontEnd.numPodsToCollect = 1))
			{
				Assert.Contains("hunterOSD/srHunterPods/srHunterPods1 spritesTinyDigit[1]", game.Screen());
				game.Run("wait 180");
				Pod pod = Game.Find<GameEngine>().podManager.randomPod;
				Assert.Equal(PodState.Active, pod.podState);
				pod.x = Game.Ship(0).x;
				pod.y = Game.Ship(0).y;
				game.Run("wait 2");
				Assert.Contains("sound audioPickup", game.Printed());
				Assert.Equal(0, Game.Ship(0).numPodsStillToCollect);
				Assert.Equal(GameResult.First, GameData.players[0].gameResult);
				Assert.Equal(GameState.GameOver, Game.Find<GameEngine>().gameState);
			}
			// with pods off the pods to hunt are blank
			using (Game game = Game.InLevel(GameMode.PodHunter, 1, 0, false, gameData => gameData.gameSetupFrontEnd.podsOn = false))
			{
				game.Run("wait 180");
				Assert.Equal(PodType.Blank, Game.Find<GameEngine>().podManager.randomPod.podType);
				Assert.Contains("PodManager/RandomPod podSprites[16]", game.Screen());
			}
		}

		[Fact]
		public void EnemiesFireAndRoamAsTheEnemiesSettingAllows()
		{
			using (Game game = Game.InLevel(GameMode.Race, 1, 0, false, gameData => gameData.gameSetupFrontEnd.enemiesSetting = EnemiesSetting.All))
			{
				Enemy[] enemies = Game.Find<GameEngine>().enemyManager.enemies;
				int ballX = enemies[1].px;
				game.Run("wait 30");
				Assert.Contains("WeaponManager/BulletEnemy bullet", game.Screen());
				Assert.NotEqual(ballX, enemies[1].px);
				Assert.All(enemies, enemy => Assert.True(enemy.gameObject.activeSelf));
			}
		}

		[Fact]
		public void ShipBouncesLandsCrashesAndRespawns()
		{
			using (Game game = new Game())
			{
				game.Run(Game.StartOnePlayerRace + "\nhold W 40\nwait 500");
				Assert.Contains("sound audioLandOrBounce", game.Printed());
				Assert.True(Game.Ship(0).landed);
				Assert.Equal(SampleLevelFloor, Game.Ship(0).y);
				game.Run("hold W 200");
				Assert.Contains("sound audioExplosion", game.Printed());
				Assert.False(Game.Ship(0).alive);
				game.Run("wait 200");
				Assert.True(Game.Ship(0).alive);
				Assert.Equal(2, Game.Ship(0).lap);
			}
		}

		const int SampleLevelFloor = Gravitation.Example.SampleLevel.floor;

		[Fact]
		public void PauseMenuResumesRestartsAndQuitsToTheFrontEnd()
		{
			using (Game game = new Game())
			{
				game.Run(Game.StartOnePlayerRace + "\nhold W 30\nkey Escape");
				Assert.Contains("label \"Level 1\\nPAUSED\"", game.Screen());
				int frame = Game.Find<GameEngine>().frame;
				game.Run("wait 10");
				Assert.Equal(frame, Game.Find<GameEngine>().frame);
				game.Run("key DownArrow\nkey DownArrow\nkey Return\nwait 1");
				Assert.False(Game.Find<GameEngine>().paused);
				Assert.True(Game.Find<GameEngine>().frame < 5);
				game.Run("key Escape\nkey UpArrow\nkey Return\nwait 1");
				Assert.Equal("FrontEnd", Host.sceneName);
			}
		}

		[Fact]
		public void SplitScreenGivesEachPlayerAViewOfItsOwnShip()
		{
			using (Game game = Game.InLevel(GameMode.Race, 4, 4))
			{
				CameraManager cameraManager = Game.Find<GameEngine>().cameraManager;
				Assert.Equal(4, cameraManager.activeGameCameras.Length);
				Assert.Equal(new Rect(0.5f, 0.5f, 0.5f, 0.5f), cameraManager.activeGameCameras[1].theCamera.rect);
				Assert.Equal(new Rect(0f, 0f, 0.5f, 0.5f), cameraManager.activeGameCameras[2].theCamera.rect);
				string screen = game.Screen();
				Assert.Contains("InGameOSD/splitLine[1]", screen);
				Assert.Contains("GameCamera4/PlayerOSD/raceOSD/raceTimeOSD", screen);
				game.Run("wait 150\npad 2 A 60");
				Assert.True(Game.Ship(1).y > Game.Ship(0).y + 20);
				Assert.True(cameraManager.activeGameCameras[1].transform.position.y > cameraManager.activeGameCameras[0].transform.position.y);

				// paused, player 1 near the right of its view's top edge, player 2 above and far to the left:
				// the marker slides back to the right edge, which the line to player 2 crosses first
				game.Run("pad 1 Start");
				cameraManager.activeGameCameras[0].transform.position = new Vector3(205.33f, 160f, 0f);
				Game.Ship(0).px = 299 << 12;
				Game.Ship(0).py = 210 << 12;
				Game.Ship(1).px = 200 << 12;
				Game.Ship(1).py = 300 << 12;
				game.Run("wait 1");
				Transform marker = cameraManager.activeGameCameras[0].GetComponentsInChildren<PlayerOSD>()[0].srEdgeMarkerShip[0].transform;
				Assert.Equal(270f, marker.localEulerAngles.z);
				Assert.Equal(8f, marker.localPosition.x);

				// from three views to two, the split line goes back to the middle
				cameraManager.ActivateGameCameras(3);
				game.Run("wait 1");
				cameraManager.ActivateGameCameras(2);
				game.Run("wait 1");
				Assert.Equal(0f, Game.Find<InGameOSD>().splitLine[0].transform.localPosition.x);
			}
		}

		[Fact]
		public void TouchButtonsFlyTheShipAndTheirLayoutIsChangedWhilePaused()
		{
			using (Game game = Game.InLevel(GameMode.Race, 1, 0, true))
			{
				game.Run("wait 150\ntouch 1126 598 30");
				Assert.True(Game.Ship(0).y > 12);
				game.Run("touch 1216 72");
				Assert.True(Game.Find<GameEngine>().paused);
				TouchButtons touchButtons = Game.Find<TouchButtons>();
				Vector2 before = touchButtons.buttons[(int)TouchButton.ButtonFunction.Thrust].layoutPosition;
				game.Run("drag 1126 598 1000 500\npinch 1012 560 1012 360 1012 260\ntouch 1216 72");
				Assert.False(Game.Find<GameEngine>().paused);
				TouchButton thrust = touchButtons.buttons[(int)TouchButton.ButtonFunction.Thrust];
				Vector2 after = thrust.layoutPosition;
				Assert.True(after.x < before.x - 100 && after.y > before.y + 80);
				// the pinch made it half as big again: a touch outside its old edge now thrusts
				Assert.True(thrust.layoutSize.x > 380);
				game.Printed();
				game.Run("touch 840 485 30");
				Assert.Contains("sound audioThrust", game.Printed());

				Game.InLevel(GameMode.Race, 1, 0, true, null, game.dataPath).Run("wait 1");
				TouchButton thrustNextRun = Game.Find<TouchButtons>().buttons[(int)TouchButton.ButtonFunction.Thrust];
				Assert.True(Vector2.Distance(after, thrustNextRun.layoutPosition) < 1.5f);
				Assert.True(Vector2.Distance(thrust.layoutSize, thrustNextRun.layoutSize) < 1.5f);
			}
		}

		[Fact]
		public void MatchFourIsPlayedToAWinAndLeftForTheFrontEnd()
		{
			using (Game game = new Game())
			{
				Host.ConnectPads(1);
				game.Run(Game.ToMainMenu + "\nkey F4\nwait 2");
				Assert.Equal("MatchFour", Host.sceneName);
				game.Run("key Return\nwait 30\nkey K\nwait 30");
				for (int turn = 0; turn < 3; turn++)
				{
					game.Run("pad 1 DpadRight\npad 1 DpadDown\nwait 30\nkey A\nkey K\nwait 30");
				}
				string screen = game.Screen();
				Assert.Contains("textMain \"Player 2 WON!\"", screen);
				Assert.Contains("textP2 \"Player 2 wins: 1\"", screen);

				// the chip that fills the board and makes four in a row wins; it is not a draw
				game.Run("key Return\nwait 130");
				// red (keyboard) and yellow (pad 1) in turn: the moves right, over full columns, to each chip's column
				string rightPresses = "525263546655220246114235512032014203101100";
				for (int move = 0; move < rightPresses.Length; move++)
				{
					for (int i = 0; i < rightPresses[move] - '0'; i++)
					{
						game.Run((move % 2 == 0) ? "key D" : "pad 1 DpadRight");
					}
					game.Run(((move % 2 == 0) ? "key K" : "pad 1 DpadDown") + "\nwait 30");
				}
				Assert.Contains("textP2 \"Player 2 wins: 2\"", game.Screen());
				game.Run("pad 1 A\nwait 80\nkey Escape\nkey Escape\nwait 1");
				Assert.Equal("FrontEnd", Host.sceneName);

				// one player alone holding both shoulder buttons is not a pair for Match Four
				Host.ConnectPads(3);
				Host.SetPadButton(2, (int)InputManager.Button.LB, true);
				Host.SetPadButton(2, (int)InputManager.Button.RB, true);
				game.Run("wait 2");
				Assert.Equal("FrontEnd", Host.sceneName);
			}
		}

		[Fact]
		public void MusicFollowsTheMenusAndTheMusicSetting()
		{
			using (Game game = new Game())
			{
				game.Run(Game.ToMainMenu + "\nkey DownArrow\nkey Return\nkey Escape\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey Return");
				string menus = game.Printed();
				Assert.Contains("music audioTitleMusic\n", menus);
				Assert.Contains("music audioRecordsMusic\n", menus);
				Assert.Contains("music audioCreditsMusic\n", menus);
				game.Run("key Return\nkey F4\nwait 1\nkey M\nkey M\nkey Escape\nwait 1");
				Assert.Contains("music matchFourMusic", game.Printed());
				Assert.Equal(MusicSetting.All, GameData.Instance.musicSetting);
				game.Run("key UpArrow\nkey UpArrow\nkey UpArrow\nkey UpArrow\nkey Return\nkey Return\nkey Return\nkey Return\nkey Return\nkey Return\nwait 2");
				Assert.Matches("music (ambientTracks|actionTracks)\\[[01]\\]", game.Printed());
			}
		}

		[Fact]
		public void HelpShowsTheButtonsOfThePadInUseAndCreditsShow()
		{
			using (Game game = new Game())
			{
				Host.padName = "PLAYSTATION(R)3 Controller";
				Host.ConnectPads(1);
				game.Run(Game.ToMainMenu + "\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey Return\nwait 1");
				Assert.Contains("helpView/goGamePad/srHelpButtonA spritePlayStationCross", game.Screen());
				game.Run("key Return\nkey DownArrow\nkey Return\nwait 1");
				Assert.Contains("goCredits/srCredits", game.Screen());
				game.Run("click 640 492\nwait 1");
				Assert.Contains("button \"Credits\" (430, 462, 420, 60) focused", game.Screen());
			}
		}
	}
}
