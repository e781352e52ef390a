using UnityEngine;
using Xunit;

namespace Gravitation.Tests
{
	public class CameraTests
	{
		[Theory]
		[InlineData(1, false, 0f, 0f, 1f, 1f)]
		[InlineData(2, false, 0.5f, 0f, 0.5f, 1f)]
		[InlineData(3, false, 2f / 3f, 0f, 1f / 3f, 1f)]
		[InlineData(2, true, 0f, 0f, 1f, 0.5f)]
		public void TheLastPlayersViewTakesItsPartOfTheScreen(int numPlayers, bool portrait, float x, float y, float width, float height)
		{
			using (Game game = Game.InLevel(GameMode.Race, numPlayers, numPlayers, false, gameData => Host.SetScreen(portrait ? 720 : 1280, portrait ? 1280 : 720)))
			{
				GameCamera[] cameras = Game.Find<GameEngine>().cameraManager.activeGameCameras;
				Assert.Equal(numPlayers, cameras.Length);
				Rect rect = cameras[numPlayers - 1].theCamera.rect;
				Assert.Equal(new[] { x, y, width, height }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => System.Math.Abs(a - b) < 0.001f);
			}
		}

		[Fact]
		public void ASavedViewRotationTurnsThatPlayersViewAndOSD()
		{
			using (Game game = Game.InLevel(GameMode.Race, 2, 2, false, gameData => gameData.snapRotations2P[1] = GameCamera.SnapRotation.Rotated180))
			{
				game.Run("wait 1");
				GameCamera[] cameras = Game.Find<GameEngine>().cameraManager.activeGameCameras;
				Assert.Equal(GameCamera.SnapRotation.Normal, cameras[0].snapRotation);
				Assert.Equal(180f, cameras[1].transform.localEulerAngles.z);
				Assert.Equal(180f, cameras[1].GetComponentsInChildren<PlayerOSD>()[0].transform.localRotation.eulerAngles.z);
			}
		}

		[Theory]
		[InlineData(0, 8, 8, 213.33f, 120f)]
		[InlineData(0, 457, 297, 266.67f, 200f)]
		[InlineData(4, 8, 8, 209.33f, 116f)]
		public void TheViewStaysOverTheMapBesideItsEdges(int overscan, int shipX, int shipY, float cameraX, float cameraY)
		{
			using (Game game = Game.InLevel(GameMode.Race, 1, 0, false, gameData => gameData.overscanCompensation = overscan))
			{
				Ship ship = Game.Ship(0);
				ship.px = shipX << 12;
				ship.py = shipY << 12;
				game.Run("wait 1");
				Vector3 position = Game.Find<GameEngine>().cameraManager.activeGameCameras[0].transform.position;
				Assert.Equal(cameraX, position.x, 0.01f);
				Assert.Equal(cameraY, position.y, 0.01f);
			}
		}

		[Theory]
		[InlineData(0)]
		[InlineData(10)]
		public void LookAheadLeadsTheShipInItsDirectionOfFlight(int lookAhead)
		{
			using (Game game = Game.InLevel(GameMode.Race, 1, 0, false, gameData => gameData.lookAhead = lookAhead))
			{
				game.Run("wait 150\nhold W 90");
				Ship ship = Game.Ship(0);
				float lead = Game.Find<GameEngine>().cameraManager.activeGameCameras[0].transform.position.y - (ship.py / 4096f + 7.5f);
				Assert.Equal(lookAhead > 0, lead > 20f);
				Assert.Equal(lookAhead == 0, System.Math.Abs(lead) < 0.01f);
			}
		}
	}
}
