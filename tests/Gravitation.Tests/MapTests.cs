using Gravitation.Example;
using Xunit;

namespace Gravitation.Tests
{
	// the sample level: walls 8 pixels thick all round, the floor below y 8
	public class MapTests
	{
		[Theory]
		[InlineData(225, 30, false, false)]
		[InlineData(225, 8, false, true)]
		[InlineData(225, 7, true, false)]
		[InlineData(8, 100, false, true)]
		[InlineData(9, 100, false, false)]
		[InlineData(7, 100, true, false)]
		public void ShipsHitTheTerrainThatTheirMaskOverlapsAndCanLandOnWhatTheyTouch(int x, int y, bool hit, bool canLand)
		{
			using (Game game = Game.InLevel(GameMode.Race))
			{
				Ship ship = Game.Ship(0);
				ship.x = x;
				ship.y = y;
				Map map = Game.Find<GameEngine>().map;
				Assert.Equal(hit, map.HitTest(ship));
				Assert.Equal(canLand, map.CanLandTest(ship));
			}
		}

		[Fact]
		public void PodsArePlacedOnlyClearOfTheTerrain()
		{
			using (Game game = Game.InLevel(GameMode.PodHunter))
			{
				Pod pod = Game.Find<GameEngine>().podManager.randomPod;
				int placed = 0;
				for (int i = 0; i < 300; i++)
				{
					if (pod.Place())
					{
						placed++;
						for (int v = 0; v < 9; v++)
						{
							for (int u = 0; u < 9; u++)
							{
								Assert.False(SampleLevel.IsSolid(pod.x + u, pod.y + v));
							}
						}
					}
				}
				Assert.InRange(placed, 100, 299);
			}
		}

		[Fact]
		public void GatesCountOnlyInTheirOrder()
		{
			using (Game game = new Game())
			{
				game.Run(Game.StartOnePlayerRace + "\nhold W 90\nwait 100");
				Ship ship = Game.Ship(0);
				Assert.Equal(2, ship.lap);
				Assert.Equal(0, ship.gateIndex);
				Assert.Contains("Map/GateFlashP1/srPostLeft spritesNormal[0] (153.5, 103.5)", game.Screen().Replace("spritesLit", "spritesNormal"));
				game.Run("wait 230");
				Assert.True(ship.y < SampleLevel.gateHeights[0]);
				Assert.Equal(2, ship.lap);
				Assert.Equal(1, ship.gateIndex);
			}
		}
	}
}
