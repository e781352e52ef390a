using Xunit;

namespace Gravitation.Tests
{
	public class PodTests
	{
		// a pod collected by the first ship: harmful ones go to the other ship
		[Theory]
		[InlineData(PodType.TripleShot, false, true)]
		[InlineData(PodType.ReverseSteer, true, false)]
		[InlineData(PodType.ClearPowerups, true, false)]
		[InlineData(PodType.LoseALife, true, false)]
		[InlineData(PodType.ExtraLife, false, true)]
		public void APodTakesEffectOnTheCollectorOrFliesToTheOtherShip(PodType podType, bool onOther, bool onSelf)
		{
			using (Game game = Game.InLevel(GameMode.Dogfight, 2, 2))
			{
				Ship ship = Game.Ship(0);
				Ship other = Game.Ship(1);
				other.tripleShot = true;
				int otherLives = other.lives;
				int lives = ship.lives;
				Pod pod = Game.Find<GameEngine>().podManager.randomPod;
				pod.PlaceForReplay(new ReplayManager.PodSpawnEventData { podType = podType, life = 600, px = ship.x, py = ship.y, negativeWillApplyToSelf = false });
				game.Run("wait 1");
				bool otherAffected = other.reverseSteer || !other.tripleShot || other.lives < otherLives;
				bool selfAffected = ship.tripleShot || ship.lives > lives;
				Assert.Equal(onOther, otherAffected);
				Assert.Equal(onSelf, selfAffected);
				Assert.Equal(onOther ? PodState.SeekingShip : PodState.Inactive, pod.podState);
			}
		}
	}
}
