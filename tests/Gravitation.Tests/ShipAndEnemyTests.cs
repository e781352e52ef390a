using System.Linq;
using UnityEngine;
using Xunit;

namespace Gravitation.Tests
{
	public class ShipAndEnemyTests
	{
		[Theory]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(4)]
		public void TheShipsOfThePlayersInTheGameAreActive(int numPlayers)
		{
			using (Game game = Game.InLevel(GameMode.Dogfight, numPlayers, numPlayers))
			{
				ShipManager shipManager = Game.Find<GameEngine>().shipManager;
				Assert.Equal(numPlayers, shipManager.numActiveShips);
				Assert.Equal(shipManager.shipArray.Take(numPlayers), shipManager.activeShips);
				Assert.All(shipManager.shipArray.Skip(numPlayers), ship => Assert.False(ship.gameObject.activeSelf));
			}
		}

		[Fact]
		public void TheCollisionMaskFollowsTheSpritesPixelsAndIsGoneWhileExploding()
		{
			using (Game game = Game.InLevel(GameMode.Dogfight, 2, 2))
			{
				Ship ship = Game.Ship(0);
				Ship other = Game.Ship(1);
				Sprite sprite = Game.Find<GameEngine>().shipManager.spritesAlive[5];
				for (int v = 0; v < 15; v++)
				{
					for (int u = 10; u < 15; u++)
					{
						sprite.texture.SetPixel(u, v, Color.clear);
					}
				}
				ship.angle = 5;
				bool[] mask = ship.GetCollisionMap();
				Assert.True(mask[9 + 7 * 15]);
				Assert.False(mask[10 + 7 * 15]);
				other.x = ship.x + 10;
				other.y = ship.y;
				other.angle = 6;
				Assert.False(ship.HitTest(other));
				other.x = ship.x + 9;
				Assert.True(ship.HitTest(other));
				other.Explode();
				Assert.Null(other.GetCollisionMap());
				Assert.False(ship.HitTest(other));
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ShipsThatTouchExplodeWhenCollisionsAreOn(bool shipCollisionsOn)
		{
			using (Game game = Game.InLevel(GameMode.Dogfight, 2, 2, false, gameData => gameData.gameSetupFrontEnd.shipCollisionsOn = shipCollisionsOn))
			{
				Ship other = Game.Ship(1);
				other.px = Game.Ship(0).px + (14 << 12);
				other.py = Game.Ship(0).py;
				game.Run("wait 1");
				Assert.Equal(!shipCollisionsOn, Game.Ship(0).alive);
				Assert.Equal(!shipCollisionsOn, other.alive);
			}
		}

		[Theory]
		[InlineData(EnemiesSetting.Off, 0)]
		[InlineData(EnemiesSetting.TurretsOnly, 1)]
		[InlineData(EnemiesSetting.All, 4)]
		public void TheEnemiesSettingLeavesItsEnemiesAlsoAfterARestart(EnemiesSetting enemiesSetting, int numEnemies)
		{
			using (Game game = Game.InLevel(GameMode.Race, 1, 0, false, gameData => gameData.gameSetupFrontEnd.enemiesSetting = enemiesSetting))
			{
				Enemy[] enemies = Game.Find<GameEngine>().enemyManager.enemies;
				Assert.Equal(numEnemies, enemies.Count(enemy => enemy.gameObject.activeSelf));
				Assert.True(numEnemies != 1 || enemies.Single(enemy => enemy.gameObject.activeSelf).enemyType == Enemy.EnemyType.Turret);
				Game.Find<GameEngine>().RestartGame();
				game.Run("wait 1");
				Assert.Equal(numEnemies, enemies.Count(enemy => enemy.gameObject.activeSelf));
			}
		}
	}
}
