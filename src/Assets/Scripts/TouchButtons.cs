using UnityEngine;

// A player's touch controls, placed at the lower left of the player's view. The layout is kept
// in PlayerPrefs by player and read back by the next run; while paused it can be changed.

public class TouchButtons : MonoBehaviour
{
	public TouchButton[] buttons;
	public Player.Index playerIndex;
	public float buttonSizeMin = 40f;		// screen pixels
	public float buttonSizeMax = 480f;
	public bool layoutWasChangedWhilePaused;

	bool layoutRead;

	// the default place of each function, as parts of the view, and its size as a part of the thrust button's
	static float[,] defaultLayout = {
		{ 0.10f, 0.15f, 0.8f },		// RotateLeft
		{ 0.25f, 0.15f, 0.8f },		// RotateRight
		{ 0.75f, 0.42f, 0.8f },		// Fire1
		{ 0.60f, 0.15f, 0.8f },		// Fire2
		{ 0.88f, 0.17f, 1.0f },		// Thrust
		{ 0.88f, 0.42f, 0.6f },		// ReverseThrust
		{ 0.10f, 0.42f, 0.6f },		// Airbrake
		{ 0.94f, 0.90f, 0.4f },		// Pause
		{ 0.06f, 0.90f, 0.4f },		// ViewRotate
		{ 0.50f, 0.90f, 0.4f },		// ResetToDefault
	};

	void Start()
	{
		SetVisibilityForPauseStateAndGameStateAndReplayState(false);
	}

	string PrefsKey(TouchButton button)
	{
		return "TouchButtonP" + ((int)playerIndex + 1) + button.buttonFunction;
	}

	public void ResetLayoutToDefaults()
	{
		Camera theCamera = GetComponentInParentCamera();
		float thrustDiameter = GameData.Instance.defaultThrustButtonDiameterForTouchInput * Screen.dpi;
		for (int i = 0; i < buttons.Length; i++)
		{
			int f = (int)buttons[i].buttonFunction;
			if (f < defaultLayout.GetLength(0))
			{
				buttons[i].layoutPosition = new Vector2(defaultLayout[f, 0] * theCamera.pixelWidth, defaultLayout[f, 1] * theCamera.pixelHeight);
				float size = Mathf.Clamp(defaultLayout[f, 2] * thrustDiameter, buttonSizeMin, buttonSizeMax);
				buttons[i].layoutSize = new Vector2(size, size);
			}
		}
		LayoutWasChangedWhilePaused();
	}

	Camera GetComponentInParentCamera()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			Camera theCamera = t.GetComponent<Camera>();
			if (theCamera != null)
			{
				return theCamera;
			}
		}
		return Camera.main;
	}

	void ReadLayoutFromPlayerPrefs()
	{
		layoutRead = true;
		ResetLayoutToDefaults();
		layoutWasChangedWhilePaused = false;
		for (int i = 0; i < buttons.Length; i++)
		{
			string key = PrefsKey(buttons[i]);
			if (PlayerPrefs.HasKey(key + "X"))
			{
				buttons[i].layoutPosition = new Vector2(PlayerPrefs.GetInt(key + "X"), PlayerPrefs.GetInt(key + "Y"));
				buttons[i].layoutSize = new Vector2(PlayerPrefs.GetInt(key + "W"), PlayerPrefs.GetInt(key + "H"));
			}
		}
	}

	public void StoreLayoutToPlayerPrefs(bool saveOut)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			string key = PrefsKey(buttons[i]);
			PlayerPrefs.SetInt(key + "X", (int)buttons[i].layoutPosition.x);
			PlayerPrefs.SetInt(key + "Y", (int)buttons[i].layoutPosition.y);
			PlayerPrefs.SetInt(key + "W", (int)buttons[i].layoutSize.x);
			PlayerPrefs.SetInt(key + "H", (int)buttons[i].layoutSize.y);
		}
		if (saveOut)
		{
			PlayerPrefs.Save();
		}
		layoutWasChangedWhilePaused = false;
	}

	public void LayoutWasChangedWhilePaused()
	{
		layoutWasChangedWhilePaused = true;
	}

	// places each button from the layout, in the view's world units
	public void UpdateButtonTransforms(GameCamera gameCamera)
	{
		if (!layoutRead)
		{
			ReadLayoutFromPlayerPrefs();
		}
		float scaleFactor = gameCamera.scaleFactorForTouchInput;
		for (int i = 0; i < buttons.Length; i++)
		{
			TouchButton button = buttons[i];
			button.transform.localPosition = new Vector3(button.layoutPosition.x * scaleFactor, button.layoutPosition.y * scaleFactor, button.transform.localPosition.z);
			button.scale = button.layoutSize * scaleFactor;
			button.transform.localScale = new Vector3(button.scale.x, button.scale.y, 1f);
		}
	}

	// while paused every button shows, to be moved and resized; otherwise the gameplay buttons
	// show while the game runs, and Pause always
	public void SetVisibilityForPauseStateAndGameStateAndReplayState(bool paused)
	{
		GameEngine gameEngine = FindObjectOfType(typeof(GameEngine)) as GameEngine;
		bool playing = !gameEngine.replayManager.ReplayIsRunning() && gameEngine.gameState < GameState.GameOver;
		for (int i = 0; i < buttons.Length; i++)
		{
			TouchButton.ButtonFunction function = buttons[i].buttonFunction;
			bool visible;
			if (function == TouchButton.ButtonFunction.Unused)
			{
				visible = false;
			}
			else if (paused || function == TouchButton.ButtonFunction.Pause)
			{
				visible = true;
			}
			else
			{
				visible = playing && function < TouchButton.ButtonFunction.Pause;
			}
			buttons[i].gameObject.SetActive(visible);
		}
	}
}
