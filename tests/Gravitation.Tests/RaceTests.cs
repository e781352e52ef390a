using Xunit;

namespace Gravitation.Tests
{
	public class RaceTests
	{
		// the frame the race clock started, with thrust held from some frames before the "Go"
		static int LaunchFrame(int framesEarly)
		{
			using (Game game = Game.InLevel(GameMode.Race))
			{
				game.Run("wait " + (148 - framesEarly) + "\nhold W " + (framesEarly + 80));
				Assert.False(Game.Ship(0).landed);
				GameEngine gameEngine = Game.Find<GameEngine>();
				return gameEngine.frame - gameEngine.raceTime;
			}
		}

		// thrust held before the "Go" holds the ship on the ground for as long after it
		[Fact]
		public void AJumpStartDelaysTheLaunch()
		{
			Assert.InRange(LaunchFrame(40) - LaunchFrame(0), 38, 42);
		}
	}
}
