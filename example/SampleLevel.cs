// The sample level that stands for every GravitationN scene: a walled room drawn in code with a
// floor under the start points, a ledge holding a persistent pod, two gates up a shaft in the
// middle, and a bay on the right with one enemy of each type. Art is blank placeholders.
using System.Collections.Generic;
using UnityEngine;

namespace Gravitation.Example
{
	public static class SampleLevel
	{
		public const int width = 480;
		public const int height = 320;
		public const int floor = 8;
		public static readonly int[] startPointsX = { 205, 225, 245, 265 };
		public static readonly int[] gateHeights = { 100, 220 };
		public const int gateLeft = 150;
		public const int gateRight = 320;
		public static readonly Vector2[] shipPositions = { new Vector2(40, floor), new Vector2(100, floor), new Vector2(300, floor), new Vector2(360, floor) };

		// walls, floor and ceiling, the wall of the enemies' bay, and a ledge
		public static bool IsSolid(int x, int y)
		{
			return x < 8 || x >= width - 8 || y < floor || y >= height - 8
				|| (x >= 392 && x < 400 && y < 200)
				|| (x >= 60 && x < 140 && y >= 100 && y < 108);
		}

		public static void Build()
		{
			BuildMap();
			BuildShips();
			BuildEnemies();
			BuildPods();
			BuildGameEngine();
		}

		static void BuildMap()
		{
			Texture2D terrain = new Texture2D(width, height);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					if (!IsSolid(x, y))
					{
						terrain.SetPixel(x, y, Color.clear);
					}
				}
			}
			Sprite terrainSprite = Sprite.Create(terrain, new Rect(0f, 0f, width, height), Vector2.zero);
			terrainSprite.name = "terrain";

			GameObject mapGO = new GameObject("Map");
			Map map = mapGO.AddComponent<Map>();
			map.srTerrain = Art.Renderer(mapGO, "srTerrain", terrainSprite);
			map.raceStartPoints = new GameObject[startPointsX.Length];
			for (int i = 0; i < startPointsX.Length; i++)
			{
				map.raceStartPoints[i] = Art.Child(mapGO, "RaceStartPoint" + (i + 1), startPointsX[i], floor);
			}

			// a gate's line runs between its posts, 3.5 below and left of their positions
			Sprite spritePost = Art.Blank("gatePost", 7, 7);
			map.gates = new Gate[gateHeights.Length];
			for (int i = 0; i < gateHeights.Length; i++)
			{
				map.gates[i] = Art.Add<Gate>(mapGO, "Gate" + (i + 1));
				map.gates[i].gateIndex = i;
				map.gates[i].srPostLeft = Art.Renderer(map.gates[i].gameObject, "srPostLeft", spritePost, gateLeft + 3.5f, gateHeights[i] + 3.5f);
				map.gates[i].srPostRight = Art.Renderer(map.gates[i].gameObject, "srPostRight", spritePost, gateRight + 3.5f, gateHeights[i] + 3.5f);
			}
			map.gateFlashes = new GateFlash[GameData.maxPlayers];
			for (int i = 0; i < GameData.maxPlayers; i++)
			{
				GateFlash gateFlash = Art.Add<GateFlash>(mapGO, "GateFlashP" + (i + 1));
				gateFlash.gameObject.layer = 8 + i;
				gateFlash.srPostLeft = Art.Add<SpriteRenderer>(gateFlash.gameObject, "srPostLeft");
				gateFlash.srPostRight = Art.Add<SpriteRenderer>(gateFlash.gameObject, "srPostRight");
				gateFlash.spritesNormal = Art.Blanks("spritesNormal", gateHeights.Length, 7, 7);
				gateFlash.spritesLit = Art.Blanks("spritesLit", gateHeights.Length, 7, 7);
				map.gateFlashes[i] = gateFlash;
			}
		}

		static void BuildShips()
		{
			GameObject managerGO = new GameObject("ShipManager");
			ShipManager shipManager = managerGO.AddComponent<ShipManager>();
			shipManager.spritesAlive = Art.Blanks("spritesAlive", 36, 15, 15);
			shipManager.spritesThrust = Art.Blanks("spritesThrust", 36, 15, 15);
			shipManager.spritesExploding = Art.Blanks("spritesExploding", 8, 15, 15);
			shipManager.shipArray = new Ship[GameData.maxPlayers];
			for (int i = 0; i < GameData.maxPlayers; i++)
			{
				GameObject shipGO = Art.Child(managerGO, "Ship" + (i + 1), shipPositions[i].x, shipPositions[i].y);
				shipGO.tag = "ShipP" + (i + 1);
				Ship ship = shipGO.AddComponent<Ship>();
				ship.playerIndex = (Player.Index)i;
				ship.spriteRenderer = shipGO.AddComponent<SpriteRenderer>();
				ship.audioSource = Art.Audio(shipGO);
				ship.thrustRenderer = Art.Add<SpriteRenderer>(shipGO, "thrust");
				ship.audioThrust = Art.Audio(Art.Child(shipGO, "audioThrust"), "audioThrust", true);
				Art.Fill(ship);
				shipManager.shipArray[i] = ship;
			}
		}

		static void BuildEnemies()
		{
			GameObject managerGO = new GameObject("EnemyManager");
			EnemyManager enemyManager = managerGO.AddComponent<EnemyManager>();
			enemyManager.spritesExploding = Art.Blanks("spritesExploding", 8, 15, 15);
			enemyManager.spritesArms = Art.Blanks("spritesArms", 4, 4, 4);
			AddEnemy(managerGO, global::Enemy.EnemyType.QuadShield, 436, 260);
			AddEnemy(managerGO, global::Enemy.EnemyType.FastBall, 420, 120);
			AddEnemy(managerGO, global::Enemy.EnemyType.SlowBall, 452, 160);
			AddEnemy(managerGO, global::Enemy.EnemyType.Turret, 436, 20);
		}

		static void AddEnemy(GameObject managerGO, global::Enemy.EnemyType type, int x, int y)
		{
			GameObject enemyGO = Art.Child(managerGO, type.ToString(), x, y);
			global::Enemy enemy = enemyGO.AddComponent<global::Enemy>();
			enemy.enemyType = type;
			Art.Audio(enemyGO);
			int extent = (type == global::Enemy.EnemyType.QuadShield) ? 2 : 3;
			enemy.spriteBody = Art.Blank("spriteBody", 2 * extent + 1, 2 * extent + 1);
			enemy.srBody = Art.Add<SpriteRenderer>(enemyGO, "srBody", -extent, -extent);
			enemy.srArms = new SpriteRenderer[0];
			if (type == global::Enemy.EnemyType.QuadShield)
			{
				Vector2[] armPlaces = { new Vector2(-11, -1), new Vector2(4, -1), new Vector2(-1, 4), new Vector2(-1, -11) };
				enemy.srArms = new SpriteRenderer[armPlaces.Length];
				enemy.movingArms = new GameObject[armPlaces.Length];
				for (int i = 0; i < armPlaces.Length; i++)
				{
					enemy.srArms[i] = Art.Add<SpriteRenderer>(enemyGO, "srArms[" + i + "]", armPlaces[i].x, armPlaces[i].y);
					enemy.movingArms[i] = enemy.srArms[i].gameObject;
				}
			}
			Art.Fill(enemy);
		}

		static void BuildPods()
		{
			GameObject managerGO = new GameObject("PodManager");
			PodManager podManager = managerGO.AddComponent<PodManager>();
			Sprite[] podSprites = Art.Blanks("podSprites", (int)PodType.Invulnerability + 1, 9, 9);
			podManager.podPrefab = AddPod(Host.CreatePrefab("Pod"), podSprites);
			Pod persistentPod = AddPod(Art.Child(managerGO, "PersistentPod", 95, 108), podSprites);
			persistentPod.persistent = true;
			persistentPod.podType = PodType.Mines;
		}

		static Pod AddPod(GameObject podGO, Sprite[] podSprites)
		{
			Pod pod = podGO.AddComponent<Pod>();
			pod.podSprites = podSprites;
			pod.spriteRenderer = podGO.AddComponent<SpriteRenderer>();
			Art.Audio(podGO, "podSpawn");
			return pod;
		}

		static void BuildGameEngine()
		{
			GameObject engineGO = new GameObject("GameEngine");
			GameEngine gameEngine = engineGO.AddComponent<GameEngine>();
			Art.Audio(engineGO);
			gameEngine.raceCountdownPip = Art.Clip("raceCountdownPip");
			gameEngine.raceCountdownGo = Art.Clip("raceCountdownGo");

			GameObject audioGO = Host.CreatePrefab("AudioManager");
			Art.Audio(audioGO, null, true);
			gameEngine.prefabAudioManager = audioGO.AddComponent<AudioManager>();
			gameEngine.prefabAudioManager.ambientTracks = new[] { Art.Clip("ambientTracks[0]", 120f), Art.Clip("ambientTracks[1]", 120f) };
			gameEngine.prefabAudioManager.actionTracks = new[] { Art.Clip("actionTracks[0]", 120f), Art.Clip("actionTracks[1]", 120f) };
			gameEngine.prefabAudioManager.resultsTrack = Art.Clip("resultsTrack", 60f);

			gameEngine.prefabCameraManager = CameraManagerPrefab();

			WeaponManager weaponManager = Host.CreatePrefab("WeaponManager").AddComponent<WeaponManager>();
			GameObject bulletGO = Host.CreatePrefab("Bullet");
			bulletGO.AddComponent<SpriteRenderer>().sprite = Art.Blank("bullet", 1, 1);
			weaponManager.prefabBullet = bulletGO.AddComponent<Bullet>();
			GameObject mineGO = Host.CreatePrefab("Mine");
			mineGO.AddComponent<SpriteRenderer>().sprite = Art.Blank("mine", 3, 3);
			weaponManager.prefabMine = mineGO.AddComponent<Mine>();
			gameEngine.prefabWeaponManager = weaponManager;

			gameEngine.prefabReplayManager = Host.CreatePrefab("ReplayManager").AddComponent<ReplayManager>();

			GameObject osdGO = Host.CreatePrefab("InGameOSD");
			osdGO.tag = "MainCamera";
			osdGO.AddComponent<Camera>();
			Art.Audio(osdGO);
			InGameOSD inGameOSD = osdGO.AddComponent<InGameOSD>();
			inGameOSD.splitLine = new SpriteRenderer[2];
			for (int i = 0; i < 2; i++)
			{
				inGameOSD.splitLine[i] = Art.Renderer(osdGO, "splitLine[" + i + "]", Art.Blank("splitLine", 1, 1));
			}
			Art.Fill(inGameOSD, null, new Dictionary<string, (int, int)> { { "srReplay", (7, 7) }, { "srDemo", (7, 7) }, { "srFastForwardSymbol", (7, 7) }, { "srReplayText", (30, 7) }, { "srRestartText", (30, 7) } });
			gameEngine.prefabInGameOSD = inGameOSD;
		}

		static CameraManager CameraManagerPrefab()
		{
			GameObject managerGO = Host.CreatePrefab("CameraManager");
			CameraManager cameraManager = managerGO.AddComponent<CameraManager>();
			TouchButtons prefabTouchButtons = TouchButtonsPrefab();
			cameraManager.gameCameras = new GameCamera[GameData.maxPlayers];
			for (int i = 0; i < GameData.maxPlayers; i++)
			{
				GameObject cameraGO = Art.Child(managerGO, "GameCamera" + (i + 1));
				cameraGO.layer = 8 + i;
				cameraGO.AddComponent<Camera>();
				GameCamera gameCamera = cameraGO.AddComponent<GameCamera>();
				gameCamera.playerIndex = (Player.Index)i;
				cameraManager.gameCameras[i] = gameCamera;

				PlayerOSD playerOSD = Art.Add<PlayerOSD>(cameraGO, "PlayerOSD");
				playerOSD.prefabTouchButtons = prefabTouchButtons;
				Art.Fill(playerOSD,
					new Dictionary<string, int> {
						{ "spritesGameResult", 8 }, { "spritesGameResultBig", 8 }, { "spritesTinyDigit", 10 }, { "spritesRaceGate", gateHeights.Length },
						{ "spritesExtraLives", 8 }, { "spritesMineOSD", GameData.maxMines }, { "srEdgeMarkerShip", 3 } },
					new Dictionary<string, (int, int)> { { "srRaceLap", (12, 5) }, { "srHunterPods", (12, 5) }, { "srEdgeMarkerPod", (3, 3) }, { "srEdgeMarkerGate", (3, 3) }, { "srEdgeMarkerShip", (3, 3) }, { "srRaceNewRecord", (30, 5) } },
					new Dictionary<string, string> {
						{ "srFinished", "resultOSD" }, { "srGameResult", "resultOSD" },
						{ "srRaceGate", "raceOSD" }, { "srRaceLap", "raceOSD" }, { "srRaceLap0", "srRaceLap" }, { "srRaceLap1", "srRaceLap" }, { "raceTimeOSD", "raceOSD" }, { "srRaceNewRecord", "raceOSD" },
						{ "srExtraLives", "dogfightOSD" }, { "srHunterPods", "hunterOSD" }, { "srHunterPods0", "srHunterPods" }, { "srHunterPods1", "srHunterPods" }
					});
				playerOSD.srFinished.sprite = playerOSD.spriteFinished;
				Scenes.Place(playerOSD.raceOSD, -110f, -4f);
				Scenes.Place(playerOSD.srRaceLap, 14f, 0f);
				Scenes.Place(playerOSD.raceTimeOSD, 40f, 0f);
				Scenes.Place(playerOSD.srRaceNewRecord, 40f, -10f);
				Scenes.Place(playerOSD.dogfightOSD, -20f, -4f);
				Scenes.Place(playerOSD.hunterOSD, -20f, -4f);
				Scenes.Place(playerOSD.srMineOSD, -20f, -16f);
			}
			return cameraManager;
		}

		static TouchButtons TouchButtonsPrefab()
		{
			GameObject buttonsGO = Host.CreatePrefab("TouchButtons");
			TouchButtons touchButtons = buttonsGO.AddComponent<TouchButtons>();
			touchButtons.buttons = new TouchButton[(int)TouchButton.ButtonFunction.Unused];
			for (int i = 0; i < touchButtons.buttons.Length; i++)
			{
				TouchButton.ButtonFunction function = (TouchButton.ButtonFunction)i;
				TouchButton button = Art.Add<TouchButton>(buttonsGO, "TouchButton" + function);
				button.buttonFunction = function;
				button.spriteRenderer = button.gameObject.AddComponent<SpriteRenderer>();
				button.spriteRenderer.sprite = Art.Blank("TouchButton" + function, 1, 1);
				touchButtons.buttons[i] = button;
			}
			return touchButtons;
		}
	}
}
