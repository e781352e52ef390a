using UnityEngine;

// The four player views, each with its PlayerOSD; a game uses one a player, splitting the
// screen side by side (or one above the other on a tall screen) for 2 and 3, in quarters for 4.

public class CameraManager : MonoBehaviour
{
	public GameCamera[] gameCameras;
	public GameCamera[] activeGameCameras = new GameCamera[0];

	GameData gameData;
	GameEngine gameEngine;

	void Awake()
	{
		gameData = GameData.Instance;
		gameEngine = FindObjectOfType(typeof(GameEngine)) as GameEngine;
	}

	public void ActivateGameCameras(int numPlayers)
	{
		bool portrait = (float)Screen.width / Screen.height < 1.2f;
		activeGameCameras = new GameCamera[numPlayers];
		for (int i = 0; i < gameCameras.Length; i++)
		{
			GameCamera gameCamera = gameCameras[i];
			bool active = i < numPlayers;
			gameCamera.gameObject.SetActive(active);
			if (!active)
			{
				continue;
			}
			activeGameCameras[i] = gameCamera;
			gameCamera.playerIndex = (Player.Index)i;
			gameCamera.snapRotation = GameCamera.SnapRotation.Normal;
			if (numPlayers == 2)
			{
				gameCamera.snapRotation = gameData.snapRotations2P[i];
			}
			else if (numPlayers == 3)
			{
				gameCamera.snapRotation = gameData.snapRotations3P[i];
			}
			else if (numPlayers == 4)
			{
				gameCamera.snapRotation = gameData.snapRotations4P[i];
			}
			gameCamera.theCamera.rect = ViewportOfPlayer(i, numPlayers, portrait);

			// the ship takes its touch buttons from this view's OSD
			gameEngine.shipManager.shipArray[i].playerOSD = gameCamera.GetComponentsInChildren<PlayerOSD>(true)[0];
			gameCamera.ResetToInitialStateForReplay();
		}
	}

	public static Rect ViewportOfPlayer(int i, int numPlayers, bool portrait)
	{
		if (numPlayers == 4)
		{
			return new Rect((i % 2) * 0.5f, (i < 2) ? 0.5f : 0f, 0.5f, 0.5f);
		}
		if (numPlayers > 1)
		{
			float part = 1f / numPlayers;
			return portrait ? new Rect(0f, 1f - (i + 1) * part, 1f, part) : new Rect(i * part, 0f, part, 1f);
		}
		return new Rect(0f, 0f, 1f, 1f);
	}

	public void ManualFixedUpdate()
	{
		for (int i = 0; i < activeGameCameras.Length; i++)
		{
			activeGameCameras[i].ManualFixedUpdate();
		}
	}

	public void RefreshForPauseStatus(bool paused)
	{
		for (int i = 0; i < activeGameCameras.Length; i++)
		{
			activeGameCameras[i].GetComponentsInChildren<PlayerOSD>(true)[0].RefreshTouchButtonsForPauseStateAndReplayState(paused);
		}
	}

	public void ResetToInitialStateForReplay()
	{
		for (int i = 0; i < activeGameCameras.Length; i++)
		{
			activeGameCameras[i].ResetToInitialStateForReplay();
		}
	}
}
