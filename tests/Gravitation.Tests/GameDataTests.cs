using System.IO;
using Xunit;

namespace Gravitation.Tests
{
	// the records, players and options that GameData keeps, as the game creates it
	public class GameDataTests
	{
		static RaceRecord Record(int time, string tag)
		{
			return new RaceRecord { raceTime = time, gamerTag = tag };
		}

		[Fact]
		public void RecordsArePlacedInOrderAndShiftDown()
		{
			using (Game game = new Game())
			{
				GameData gameData = GameData.Instance;
				Assert.Equal(0, gameData.PostRaceRecord(2, Record(300, "A")));
				Assert.Equal(0, gameData.PostRaceRecord(2, Record(100, "B")));
				Assert.Equal(1, gameData.PostRaceRecord(2, Record(200, "C")));
				Assert.Equal(new[] { "B", "C", "A" }, new[] { gameData.GetRaceRecord(2, 0).gamerTag, gameData.GetRaceRecord(2, 1).gamerTag, gameData.GetRaceRecord(2, 2).gamerTag });
				for (int i = 0; i < 7; i++)
				{
					gameData.PostRaceRecord(2, Record(50 + i, "D" + i));
				}
				Assert.Equal(-1, gameData.PostRaceRecord(2, Record(400, "E")));
				Assert.Equal(300, gameData.GetRaceRecord(2, 9).raceTime);
			}
		}

		[Fact]
		public void OneEntryPerNameKeepsOnlyTheBestTimeOfAName()
		{
			using (Game game = new Game())
			{
				GameData gameData = GameData.Instance;
				gameData.oneRecordEntryPerGamerTag = true;
				gameData.PostRaceRecord(0, Record(300, "A"));
				gameData.PostRaceRecord(0, Record(400, "B"));
				Assert.Equal(-1, gameData.PostRaceRecord(0, Record(350, "A")));
				Assert.Equal(0, gameData.PostRaceRecord(0, Record(200, "A")));
				Assert.Equal("B", gameData.GetRaceRecord(0, 1).gamerTag);
				Assert.Equal(int.MaxValue, gameData.GetRaceRecord(0, 2).raceTime);
			}
		}

		[Fact]
		public void RecordsAreSavedAndLoadedByTheNextRunAndCanBeCleared()
		{
			using (Game game = new Game())
			{
				GameData.Instance.PostRaceRecord(4, Record(1234, "Ace"));
				GameData.Instance.PostRaceRecord(5, Record(999, "Bo"));
				GameData.Instance.SaveRecords();
				File.WriteAllText(Path.Combine(game.dataPath, "RaceGravitation5.rpl"), "replay");
				game.NextRun();
				Assert.True(File.Exists(Path.Combine(game.dataPath, "Records.dat")));
				Assert.Equal(1234, GameData.Instance.GetRaceRecord(4, 0).raceTime);
				Assert.Equal("Ace", GameData.Instance.GetRaceRecord(4, 0).gamerTag);
				Assert.True(GameData.Instance.raceGravitationReplayIsAvailable[4]);
				Assert.Equal("Ace", GameData.Instance.GetNextUsedGamerTag(null));

				GameData.Instance.ClearRecord(4);
				Assert.False(File.Exists(Path.Combine(game.dataPath, "RaceGravitation5.rpl")));
				game.NextRun();
				Assert.Equal(int.MaxValue, GameData.Instance.GetRaceRecord(4, 0).raceTime);
				Assert.Equal(999, GameData.Instance.GetRaceRecord(5, 0).raceTime);
				GameData.Instance.ClearAllRaceRecords();
				Assert.Equal(int.MaxValue, GameData.Instance.GetRaceRecord(5, 0).raceTime);
			}
		}

		[Fact]
		public void BeatingTheNineBogeyTimesUnlocksTheBonusLevelsForGood()
		{
			using (Game game = new Game())
			{
				GameData gameData = GameData.Instance;
				Assert.Equal(GameData.numLevelsBeforeUnlock, gameData.numLevelsAvailable);
				for (int level = 0; level < GameData.numLevelsBeforeUnlock; level++)
				{
					gameData.DoFirstNineTrackBogeyTimeCheckToUnlockBonusLevels();
					Assert.False(gameData.unlockedBonusLevels);
					gameData.PostRaceRecord(level, Record(GameData.raceGravitationDemoBogeyTimes[level] - 1, "Ace"));
				}
				gameData.DoFirstNineTrackBogeyTimeCheckToUnlockBonusLevels();
				Assert.Equal(GameData.numLevelsTotal, gameData.numLevelsAvailable);
				game.NextRun();
				Assert.Equal(GameData.numLevelsTotal, GameData.Instance.numLevelsAvailable);
			}
		}

		[Fact]
		public void GamerTagsColoursAndOptionsAreKeptIntoTheNextRun()
		{
			using (Game game = new Game())
			{
				GameData gameData = GameData.Instance;
				UnityEngine.PlayerPrefs.SetString("Player2Name", "Zed");
				GameData.players[0].ChangeToNextAvailableColor();
				Assert.Equal(Player.PlayerColor.Cyan, GameData.players[0].playerColor);
				GameData.Instance.SavePlayerColorsToPlayerPrefs(false);
				GameData.Instance.lookAhead = 9;
				GameData.Instance.SaveOptionsToPlayerPrefs(false);
				GameData.Instance.gameSetupFrontEnd.enemiesSetting = EnemiesSetting.TurretsOnly;
				GameData.Instance.SaveGameOptionsToPlayerPrefs(true);
				game.NextRun();
				Assert.Equal(9, GameData.Instance.lookAhead);
				Assert.Equal("Zed", GameData.players[1].gamerTag);
				Assert.Equal(Player.PlayerColor.Cyan, GameData.players[0].playerColor);
				Assert.Equal(EnemiesSetting.TurretsOnly, GameData.Instance.gameSetupFrontEnd.enemiesSetting);
			}
		}

		[Fact]
		public void UsedGamerTagsCycleFromTheCurrentOneOrItsStart()
		{
			using (Game game = new Game())
			{
				GameData gameData = GameData.Instance;
				gameData.AddUsedGamerTag("Ann");
				gameData.AddUsedGamerTag("Bob");
				Assert.False(gameData.AddUsedGamerTag("Ann"));
				gameData.AddUsedGamerTag("Cy");
				Assert.Equal("Bob", gameData.GetNextUsedGamerTag("Ann"));
				Assert.Equal("Ann", gameData.GetNextUsedGamerTag("Cy"));
				Assert.Equal("Bob", gameData.GetNextUsedGamerTag("Bo"));
				Assert.Equal("Ann", gameData.GetNextUsedGamerTag(""));
			}
		}
	}
}
