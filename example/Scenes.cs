// The host's part of the scenes: for each scene name that the game loads, the objects that the
// Unity scene would hold, with the fields that the scene would set. Art is blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Gravitation.Example
{
	public static class Scenes
	{
		// clips that are music rather than sound effects
		public static readonly HashSet<string> musicClips = new HashSet<string> {
			"audioTitleMusic", "audioRecordsMusic", "audioCreditsMusic", "resultsTrack", "matchFourMusic",
			"ambientTracks[0]", "ambientTracks[1]", "actionTracks[0]", "actionTracks[1]"
		};

		public static void RegisterAll()
		{
			Host.RegisterScene("TitleScreen", BuildTitleScreen);
			Host.RegisterScene("FrontEnd", BuildFrontEnd);
			Host.RegisterScene("MatchFour", BuildMatchFour);
			for (int level = 1; level <= GameData.numLevelsTotal; level++)
			{
				Host.RegisterScene(GameData.levelSetLevelPrefix + level, SampleLevel.Build);
			}
		}

		public static GameObject MainCamera()
		{
			GameObject go = new GameObject("Main Camera");
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
			return go;
		}

		static void BuildTitleScreen()
		{
			GameObject cameraGO = MainCamera();
			TitleScreen titleScreen = cameraGO.AddComponent<TitleScreen>();
			titleScreen.spriteLandscape = Art.Blank("spriteLandscape", 200, 40);
			titleScreen.spritePortrait = Art.Blank("spritePortrait", 120, 60);
			titleScreen.title = Art.Renderer(null, "title", titleScreen.spriteLandscape);
			titleScreen.explode1 = Art.Audio(new GameObject("explode1"), "explode1");
			titleScreen.explode2 = Art.Audio(new GameObject("explode2"), "explode2");
		}

		static void BuildFrontEnd()
		{
			GameObject cameraGO = MainCamera();
			Art.Audio(cameraGO, null, true);
			FrontEndGUI gui = cameraGO.AddComponent<FrontEndGUI>();
			gui.audioTitleMusic = Art.Clip("audioTitleMusic", 120f);
			gui.audioRecordsMusic = Art.Clip("audioRecordsMusic", 120f);
			gui.audioCreditsMusic = Art.Clip("audioCreditsMusic", 120f);
			gui.colGravitationBigMaps = new Color[GameData.numLevelsTotal - GameData.numLevelsBeforeUnlock];
			for (int i = 0; i < gui.colGravitationBigMaps.Length; i++)
			{
				gui.colGravitationBigMaps[i] = Color.white;
			}

			// the records of a level: the best, and the top ten
			gui.raceRecordTopTen = Art.Add<RaceRecordTopTen>(cameraGO, "raceRecordTopTen", -20f, 40f);
			for (int i = 0; i < GameData.numEntriesPerRecord; i++)
			{
				GameObject entry = Art.Child(gui.raceRecordTopTen.gameObject, "Entry" + (i + 1), 0f, -10f * i);
				Art.Add<TimeOSD>(entry, "time");
				Art.Add<PixelText>(entry, "gamerTag", 50f, 0f);
			}

			gui.helpView = Art.Add<HelpView>(cameraGO, "helpView");
			Art.Fill(gui.helpView, null, null, new Dictionary<string, string> {
				{ "srHelpButtonA", "goGamePad" }, { "srHelpButtonB", "goGamePad" }, { "srHelpButtonX", "goGamePad" }, { "srHelpButtonY", "goGamePad" }
			});

			gui.playerSetup = new PlayerSetup[GameData.maxPlayers];
			gui.playerHandicap = new PlayerHandicap[GameData.maxPlayers];
			for (int i = 0; i < GameData.maxPlayers; i++)
			{
				gui.playerSetup[i] = Art.Add<PlayerSetup>(cameraGO, "PlayerSetup" + (i + 1));
				gui.playerSetup[i].playerIndex = (Player.Index)i;
				Art.Fill(gui.playerSetup[i], new Dictionary<string, int> { { "srBoxLines", 4 }, { "srBases", 4 } }, new Dictionary<string, (int, int)> { { "srShip", (15, 15) }, { "srCursor", (1, 7) }, { "srBoxLines", (1, 1) } });
				gui.playerSetup[i].gamerTagEditPixelText.maxChars = 16;
				Place(gui.playerSetup[i].gamerTagEditPixelText, -44f, 12f);
				Place(gui.playerSetup[i].srShip, -8f, -4f);
				Place(gui.playerSetup[i].srChangeShipButton, -44f, -14f);
				Place(gui.playerSetup[i].changeShipPixelText, -34f, -17f);
				Place(gui.playerSetup[i].srEditNameButton, -44f, -26f);
				Place(gui.playerSetup[i].editNamePixelText, -34f, -29f);
				Place(gui.playerSetup[i].srOkButton, 24f, -26f);
				Place(gui.playerSetup[i].okPixelText, 34f, -29f);
				gui.playerSetup[i].okPixelText.SetText("OK");
				gui.playerSetup[i].gameObject.SetActive(false);

				gui.playerHandicap[i] = Art.Add<PlayerHandicap>(cameraGO, "PlayerHandicap" + (i + 1));
				gui.playerHandicap[i].playerIndex = (Player.Index)i;
				Art.Fill(gui.playerHandicap[i], new Dictionary<string, int> { { "srBoxLines", 4 }, { "srCrates", GameData.maxWeightHandicap }, { "srPowerups", 8 }, { "srPowerupSwitch", 8 } },
					new Dictionary<string, (int, int)> { { "srShip", (15, 15) }, { "srCursor", (1, 7) }, { "srCrates", (7, 4) }, { "srPowerups", (9, 9) }, { "srPowerupSwitch", (11, 16) } });
				for (int j = 0; j < 8; j++)
				{
					Place(gui.playerHandicap[i].srPowerupSwitch[j], -44f + 12f * j + (j >= 4 ? 12f : 0f), 0f);
					Place(gui.playerHandicap[i].srPowerups[j], -44f + 12f * j + (j >= 4 ? 12f : 0f), -11f);
				}
				for (int j = 0; j < GameData.maxWeightHandicap; j++)
				{
					Place(gui.playerHandicap[i].srCrates[j], 4f, 2f + 5f * j);
				}
				Place(gui.playerHandicap[i].gamerTagPixelText, -44f, 22f);
				Place(gui.playerHandicap[i].srResetButton, -44f, -26f);
				Place(gui.playerHandicap[i].resetPixelText, -34f, -29f);
				Place(gui.playerHandicap[i].srOkButton, 24f, -26f);
				Place(gui.playerHandicap[i].okPixelText, 34f, -29f);
				gui.playerHandicap[i].resetPixelText.SetText("Reset");
				gui.playerHandicap[i].okPixelText.SetText("OK");
				gui.playerHandicap[i].gameObject.SetActive(false);
			}

			gui.edgeBorderSet = Art.Add<EdgeBorderSet>(cameraGO, "edgeBorderSet");
			gui.edgeBorderSet.srEdges = new SpriteRenderer[4];
			for (int i = 0; i < 4; i++)
			{
				gui.edgeBorderSet.srEdges[i] = Art.Renderer(gui.edgeBorderSet.gameObject, "srEdges[" + i + "]", Art.Blank("edge", 1, 1));
			}
			gui.edgeBorderSet.gameObject.SetActive(false);

			gui.demoReplaysPrefab = Host.CreatePrefab("DemoReplays").AddComponent<DemoReplays>();
			gui.demoReplaysPrefab.raceGravitationDemoReplays = LoadDemoReplays();

			Art.Fill(gui,
				new Dictionary<string, int> { { "gravitationMapThumbnails", GameData.numLevelsTotal }, { "gravitationMapRacingLines", GameData.numLevelsTotal } },
				new Dictionary<string, (int, int)> { { "srGravitationTitle", (200, 40) }, { "gravitationMapThumbnails", (64, 48) }, { "gravitationMapRacingLines", (64, 48) } },
				new Dictionary<string, string> {
					{ "srMapThumbnail", "goMapThumbnail" }, { "srMapThumbnailRacingLine", "goMapThumbnail" }, { "mapLockedPixelText", "goMapThumbnail" },
					{ "raceRecordTimeOSD", "goRaceRecord" }, { "raceRecordGamerTagPixelText", "goRaceRecord" },
					{ "viewReplayPixelText", "goViewReplayOrDemo" }, { "viewDemoPixelText", "goViewReplayOrDemo" }
				});
			gui.srGravitationTitle.sprite = Art.Blank("srGravitationTitle", 200, 40);
			gui.srLogo.sprite = Art.Blank("srLogo", 24, 12);
			Place(gui.goRaceRecord, 40f, 20f);
			Place(gui.raceRecordGamerTagPixelText, 0f, -12f);
			Place(gui.viewDemoPixelText, 0f, -12f);
			Art.Renderer(gui.goCredits, "srCredits", Art.Blank("srCredits", 160, 120));
		}

		// the demo replays shipped beside the game, one a level from level 1
		static TextAsset[] LoadDemoReplays()
		{
			List<TextAsset> demos = new List<TextAsset>();
			for (int level = 1; level <= GameData.numLevelsTotal; level++)
			{
				string path = Path.Combine(AppContext.BaseDirectory, "DemoReplays", "RaceGravitation" + level + ".bytes");
				if (!File.Exists(path))
				{
					break;
				}
				TextAsset demo = new TextAsset(File.ReadAllBytes(path));
				demo.name = "RaceGravitation" + level;
				demos.Add(demo);
			}
			return demos.ToArray();
		}

		static void BuildMatchFour()
		{
			MainCamera();
			GameObject boardGO = Art.Child(null, "Board", 0f, -40f);
			Board board = boardGO.AddComponent<Board>();
			board.width = 7;
			board.height = 6;
			Art.Audio(boardGO);
			Art.Audio(boardGO, "matchFourMusic", true, 120f);
			board.srHoleBottomLeft = Art.Renderer(boardGO, "srHoleBottomLeft", Art.Blank("srHoleBottomLeft", 16, 16), -48f, 0f);
			board.srLeverBar = Art.Renderer(boardGO, "srLeverBar", Art.Blank("srLeverBar", 1, 2), 0f, -14f);
			board.srLeverBar.transform.localScale = new Vector3(112f, 1f, 1f);
			board.srLeverTab = Art.Renderer(boardGO, "srLeverTab", Art.Blank("srLeverTab", 8, 4), 52f, -14f);
			board.prefabRedChip = Chip("RedChip");
			board.prefabYellowChip = Chip("YellowChip");
			Art.Fill(board, new Dictionary<string, int> { { "audioHits", 3 } });
			Place(board.textMain, -30f, 120f);
			Place(board.textP1, -80f, 108f);
			Place(board.textP2, -80f, 98f);
			Place(board.textHelp, -60f, -24f);
		}

		static GameObject Chip(string name)
		{
			GameObject chip = Host.CreatePrefab(name);
			chip.AddComponent<SpriteRenderer>().sprite = Art.Blank(name, 14, 14);
			return chip;
		}

		public static void Place(Component component, float x, float y)
		{
			Place(component.gameObject, x, y);
		}

		public static void Place(GameObject go, float x, float y)
		{
			go.transform.localPosition = new Vector3(x, y, 0f);
		}
	}
}
