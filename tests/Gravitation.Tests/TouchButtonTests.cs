using UnityEngine;
using Xunit;

namespace Gravitation.Tests
{
	public class TouchButtonTests
	{
		[Fact]
		public void AButtonIsHitUpToItsEdgesAndFurtherOnceScaledUp()
		{
			using (Game game = Game.InLevel(GameMode.Race, 1, 0, true))
			{
				TouchButton button = Game.Find<TouchButtons>().buttons[(int)TouchButton.ButtonFunction.Thrust];
				Vector2 centre = button.transform.position;
				Vector2 edge = centre + new Vector2(button.scale.x / 2f, button.scale.y / 2f);
				Vector2 beyond = edge + new Vector2(0.5f, 0f);
				Assert.True(button.IsWorldPositionOnButton(edge));
				Assert.False(button.IsWorldPositionOnButton(beyond));
				button.SetNewScale(button.scale * 2f, Game.Find<GameEngine>().cameraManager.activeGameCameras[0]);
				Assert.True(button.IsWorldPositionOnButton(beyond));
			}
		}

		[Fact]
		public void TheLayoutIsResetToTheDefaults()
		{
			using (Game game = Game.InLevel(GameMode.Race, 1, 0, true))
			{
				TouchButtons touchButtons = Game.Find<TouchButtons>();
				TouchButton button = touchButtons.buttons[(int)TouchButton.ButtonFunction.RotateLeft];
				Vector2 defaultPosition = button.layoutPosition;
				button.SetNewPosition((Vector2)button.transform.position + new Vector2(30f, 30f), Game.Find<GameEngine>().cameraManager.activeGameCameras[0]);
				Assert.Equal(defaultPosition.x + 90f, button.layoutPosition.x, 0.01f);
				touchButtons.ResetLayoutToDefaults();
				Assert.Equal(defaultPosition, button.layoutPosition);
				Assert.True(touchButtons.layoutWasChangedWhilePaused);
			}
		}
	}
}
