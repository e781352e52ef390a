using UnityEngine;

// One for each of the four players, made by GameData and kept for the whole run.

public class Player : MonoBehaviour
{
	public enum Index
	{
		Player1,
		Player2,
		Player3,
		Player4,
		Invalid
	}

	public enum PlayerColor
	{
		Red,
		Blue,
		Green,
		Yellow,
		Cyan,
		Magenta,
		Orange
	}

	static Color[] colors = {
		new Color(0.91f, 0.16f, 0.16f),		// Red
		new Color(0.25f, 0.45f, 1.0f),		// Blue
		new Color(0.46f, 0.78f, 0.16f),		// Green
		new Color(0.91f, 0.85f, 0.16f),		// Yellow
		new Color(0.19f, 0.75f, 0.75f),		// Cyan
		new Color(0.88f, 0.25f, 0.69f),		// Magenta
		new Color(0.91f, 0.46f, 0.16f)		// Orange
	};

	public Index index;
	public PlayerColor defaultPlayerColor;
	public PlayerColor playerColor;
	public Color color;
	public InputManager.InputType inputType;
	public bool inputAnalogActsAsDigital;
	public bool playing;
	public string defaultGamerTag;
	public string gamerTag;
	public GameResult gameResult;
	public bool newRaceRecord;

	// handicaps chosen in the front end
	public int handicapOptionWeightHandicap;
	public bool handicapOptionPowerupSpiralFire;
	public bool handicapOptionPowerupLaserFire;
	public bool handicapOptionPowerupTripleShot;
	public bool handicapOptionPowerupBackshot;
	public bool handicapOptionPowerupAutoFire;
	public bool handicapOptionPowerupMines;
	public bool handicapOptionPowerupOneShot;
	public bool handicapOptionPowerupReverseSteer;
	public bool handicapOptionPowerupReverseGravity;
	public bool handicapOptionPowerupHighGravity;

	// handicaps in force for this game
	public int weightHandicap;
	public bool spawnPowerupSpiralFire;
	public bool spawnPowerupLaserFire;
	public bool spawnPowerupTripleShot;
	public bool spawnPowerupBackshot;
	public bool spawnPowerupAutoFire;
	public bool spawnPowerupMines;
	public bool spawnPowerupOneShot;
	public bool spawnPowerupReverseSteer;
	public bool spawnPowerupReverseGravity;
	public bool spawnPowerupHighGravity;

	public int livesAtStart;
	public bool spiralFireAtStart;
	public bool laserFireAtStart;
	public bool tripleShotAtStart;
	public bool backshotAtStart;
	public bool autoFireAtStart;
	public int minesAtStart;
	public bool oneShotAtStart;
	public bool reverseSteerAtStart;
	public bool reverseGravityAtStart;
	public bool highGravityAtStart;

	public int livesAtEnd;
	public bool spiralFireAtEnd;
	public bool laserFireAtEnd;
	public bool tripleShotAtEnd;
	public bool backshotAtEnd;
	public bool autoFireAtEnd;
	public int minesAtEnd;
	public bool oneShotAtEnd;
	public bool reverseSteerAtEnd;
	public bool reverseGravityAtEnd;
	public bool highGravityAtEnd;

	public void RefreshColorFromPlayerColor()
	{
		color = colors[(int)playerColor];
	}

	// moves on to the next colour that no other player has
	public void ChangeToNextAvailableColor()
	{
		for (int step = 1; step < colors.Length; step++)
		{
			PlayerColor nextColor = (PlayerColor)(((int)playerColor + step) % colors.Length);
			bool taken = false;
			for (int p = 0; p < GameData.players.Length; p++)
			{
				if (GameData.players[p] != this && GameData.players[p].playerColor == nextColor)
				{
					taken = true;
				}
			}
			if (!taken)
			{
				playerColor = nextColor;
				break;
			}
		}
		RefreshColorFromPlayerColor();
	}

	public void ResetHandicapOptions()
	{
		handicapOptionWeightHandicap = 0;
		handicapOptionPowerupSpiralFire = false;
		handicapOptionPowerupLaserFire = false;
		handicapOptionPowerupTripleShot = false;
		handicapOptionPowerupBackshot = false;
		handicapOptionPowerupAutoFire = false;
		handicapOptionPowerupMines = false;
		handicapOptionPowerupOneShot = false;
		handicapOptionPowerupReverseSteer = false;
		handicapOptionPowerupReverseGravity = false;
		handicapOptionPowerupHighGravity = false;
	}
}
