using System.Linq;
using UnityEngine;
using Xunit;

namespace Gravitation.Tests
{
	public class WeaponTests
	{
		static int ActiveBullets(string name)
		{
			return Host.SceneObjects().Count(go => go.name == name && go.activeSelf);
		}

		[Fact]
		public void PoolsRunOutAndOneShotAllowsOneBulletAtATime()
		{
			using (Game game = Game.InLevel(GameMode.Dogfight))
			{
				WeaponManager weaponManager = Game.Find<GameEngine>().weaponManager;
				game.Run("key J\nkey J\nwait 1");
				Assert.Equal(2, ActiveBullets("BulletP1"));
				Game.Ship(0).oneShot = true;
				game.Run("wait 200\nkey J\nkey J\nwait 1");
				Assert.Equal(1, ActiveBullets("BulletP1"));
				Assert.False(weaponManager.IsFirstBulletFreeForPlayer(Player.Index.Player1));
				for (Bullet bullet = weaponManager.GetFreeBulletForPlayer(Player.Index.Player1); bullet != null; bullet = weaponManager.GetFreeBulletForPlayer(Player.Index.Player1))
				{
					bullet.Fire(200 << 12, 200 << 12, 0, 0);
				}
				Assert.Equal(weaponManager.numShotsPerPlayer, ActiveBullets("BulletP1"));
				Assert.NotNull(weaponManager.GetFreeBulletForPlayer(Player.Index.Player1, true));
			}
		}

		[Theory]
		[InlineData("tripleShot", "key J", 3, 0)]
		[InlineData("laserFire", "hold J 10", 1, 10)]
		[InlineData("spiralFire", "hold J 10", 1, 10)]
		public void PowerUpsFireTheirShots(string powerUp, string fire, int shots, int rapidShots)
		{
			using (Game game = Game.InLevel(GameMode.Dogfight))
			{
				typeof(Ship).GetField(powerUp).SetValue(Game.Ship(0), true);
				game.Run(fire);
				Assert.Equal(shots + rapidShots, ActiveBullets("BulletP1"));
			}
		}

		[Fact]
		public void MinesAreDroppedWhileTheShipHasSome()
		{
			using (Game game = Game.InLevel(GameMode.Dogfight))
			{
				Game.Ship(0).mines = 2;
				game.Run("key K\nkey K\nkey K\nwait 1");
				Assert.Equal(2, Host.SceneObjects().Count(go => go.name == "MineP1" && go.activeSelf));
				Assert.Equal(0, Game.Ship(0).mines);
			}
		}

		[Fact]
		public void WithWeaponsOffARaceShipFiresNothing()
		{
			using (Game game = Game.InLevel(GameMode.Race, 1, 0, false, gameData => gameData.gameSetupFrontEnd.weaponsOn = false))
			{
				game.Run("wait 150\nkey J\nkey LeftControl\nwait 1");
				Assert.Equal(0, ActiveBullets("BulletP1"));
			}
		}

		[Fact]
		public void BulletsEndAtTheEndOfTheirLifeOrOnTheTerrain()
		{
			using (Game game = Game.InLevel(GameMode.Dogfight))
			{
				WeaponManager weaponManager = Game.Find<GameEngine>().weaponManager;
				Bullet still = weaponManager.GetFreeBulletForPlayer(Player.Index.Player1);
				still.Fire(200 << 12, 200 << 12, 0, 0);
				Bullet toWall = weaponManager.GetFreeBulletForPlayer(Player.Index.Player1);
				toWall.Fire(460 << 12, 250 << 12, 4096, 0);
				game.Run("wait 20");
				Assert.False(toWall.gameObject.activeSelf);
				Assert.Equal(472, toWall.x);
				game.Run("wait " + (GameData.bulletLife - 21));
				Assert.True(still.gameObject.activeSelf);
				game.Run("wait 1");
				Assert.False(still.gameObject.activeSelf);
			}
		}

		[Fact]
		public void BulletsAndMinesHitShipsAndEnemies()
		{
			using (Game game = Game.InLevel(GameMode.Dogfight, 2, 2, false, gameData => gameData.gameSetupFrontEnd.enemiesSetting = EnemiesSetting.All))
			{
				GameEngine gameEngine = Game.Find<GameEngine>();
				WeaponManager weaponManager = gameEngine.weaponManager;
				Ship other = Game.Ship(1);
				Bullet own = weaponManager.GetFreeBulletForPlayer(Player.Index.Player2);
				own.Fire((other.x + 7) << 12, (other.y + 7) << 12, 0, 0);
				game.Run("wait 1");
				Assert.True(other.alive);
				Bullet shot = weaponManager.GetFreeBulletForPlayer(Player.Index.Player1);
				shot.Fire((other.x + 7) << 12, (other.y + 7) << 12, 0, 0);
				game.Run("wait 1");
				Assert.False(other.alive);
				Assert.False(shot.gameObject.activeSelf);

				Enemy ball = gameEngine.enemyManager.enemies.Single(enemy => enemy.enemyType == Enemy.EnemyType.SlowBall);
				for (int hit = 0; hit <= Enemy.maxHitsBody; hit++)
				{
					Assert.True(ball.alive);
					weaponManager.GetFreeBulletForPlayer(Player.Index.Player1).Fire(ball.px, ball.py, ball.vx, ball.vy);
					game.Run("wait 1");
				}
				Assert.False(ball.alive);

				Ship ship = Game.Ship(0);
				Mine mine = weaponManager.GetFreeMineForPlayer(Player.Index.Player2);
				mine.Place((ship.x + 6) << 12, (ship.y + 6) << 12);
				game.Run("wait 1");
				Assert.False(ship.alive);
				Assert.False(mine.gameObject.activeSelf);
			}
		}
	}
}
