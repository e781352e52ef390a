using System.Linq;
using UnityEngine;
using Xunit;

namespace Gravitation.Tests
{
	public class InputManagerTests
	{
		[Theory]
		[InlineData(1, 1, false, "GamePad_Xbox,Keyboard,None,None")]
		[InlineData(1, 2, false, "Keyboard,GamePad_Xbox,None,None")]
		[InlineData(1, 2, true, "Touchscreen,GamePad_Xbox,None,None")]
		public void PlayersGetThePadsInOrderThenTheKeyboardOrFirstTheKeyboardWhenPadsAreShort(int pads, int numPlayers, bool touch, string inputTypes)
		{
			using (Game game = new Game(null, touch))
			{
				Host.ConnectPads(pads);
				game.Run("wait 1");
				GameData.Instance.gameSetupFrontEnd.numPlayers = numPlayers;
				game.Run("wait 1");
				Assert.Equal(inputTypes, string.Join(",", GameData.players.Select(player => player.inputType)));
				Assert.Equal(pads > 0, InputManager.Instance.aPlayerIsUsingAGamePad);
			}
		}

		[Fact]
		public void APlayersButtonsAreItsOwnDevicesAndInvalidMeansAnyPad()
		{
			using (Game game = new Game())
			{
				Host.ConnectPads(2);
				game.Run("wait 1");
				InputManager inputManager = InputManager.Instance;
				Host.SetKey(KeyCode.W, true);
				Host.SetPadButton(1, (int)InputManager.Button.A, true);
				Host.RunFrame();
				Assert.True(inputManager.GetButton(InputManager.Button.A, Player.Index.Player3));
				// with a pad for each player the keyboard also answers for player 1, as Board reads a keyboard player
				Assert.True(inputManager.GetButton(InputManager.Button.A, Player.Index.Player1));
				Assert.False(inputManager.GetButton(InputManager.Button.A, Player.Index.Player4));
				Assert.True(inputManager.GetButtonDown(InputManager.Button.A, Player.Index.Player2));
				Assert.True(inputManager.GetButtonDown(InputManager.Button.A));
				Assert.False(inputManager.GetButton(InputManager.Button.Y, Player.Index.Player2));
				Host.RunFrame();
				Assert.True(inputManager.GetButton(InputManager.Button.A, Player.Index.Player2));
				Assert.False(inputManager.GetButtonDown(InputManager.Button.A, Player.Index.Player2));
				Host.SetKey(KeyCode.W, false);
				Host.RunFrame();
				Assert.True(inputManager.GetButtonUp(InputManager.Button.A, Player.Index.Player3));
				GameData.Instance.gameSetupFrontEnd.numPlayers = 3;
				Host.SetKey(KeyCode.W, true);
				Host.RunFrame();
				Assert.False(inputManager.GetButton(InputManager.Button.A, Player.Index.Player2));
			}
		}

		[Fact]
		public void AStickHeldDownMovesTheMenuOnce()
		{
			using (Game game = new Game())
			{
				Host.ConnectPads(1);
				game.Run(Game.ToMainMenu + "\npad 1 LSDown 20\nwait 1");
				Assert.Contains("button \"Records\" (430, 246, 420, 60) focused", game.Screen());
			}
		}
	}
}
