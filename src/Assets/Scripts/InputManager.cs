using UnityEngine;

// Reads the keyboard, the gamepads and the touchscreen, and gives each player a device: with
// fewer gamepads than players in the front end's setup, player 1 gets the keyboard (the
// touchscreen on a touch device) and gamepads 1..N the next players; else gamepads 1..N go to
// the first N players, the next player gets the keyboard, and its keys also answer for player 1.
// Any others get none.

public class InputManager : MonoBehaviour
{
	public enum InputType
	{
		None,
		Invalid,
		Touchscreen,
		Keyboard,
		GamePad_Xbox,
		GamePad_PlayStation1or2,
		GamePad_PlayStation3or4,
		GamePad_OUYA,
		GamePad_iOS,
		GamePad_ClassicUSBGamepad,
		GamePad_USBGamepad,
		GamePad_8BitdoGamepad,
		Joystick0Style0
	}

	public enum Button
	{
		A,
		B,
		X,
		Y,
		LB,
		RB,
		LT,
		RT,
		Back,
		Start,
		DpadUp,
		DpadDown,
		DpadLeft,
		DpadRight,
		LSUp,
		LSDown,
		LSLeft,
		LSRight,
		RSUp,
		RSDown,
		RSLeft,
		RSRight
	}

	public enum Axis
	{
		LX,
		LY,
		RX,
		RY
	}

	public InputType firstGamePadInputType = InputType.None;
	public InputType platformGamePadInputType = InputType.GamePad_Xbox;
	public bool deviceSupportsTouch;
	public bool numGamepadsHasChangedThisFrame;
	public bool aPlayerIsUsingAGamePad;
	public bool aPlayerIsUsingTouchInput;
	public int numGamepadsConnected;
	public string[] inputTypeString = { "None", "Invalid", "Touch", "Keyboard", "Xbox", "PlayStation", "PlayStation", "OUYA", "iOS", "Classic USB", "USB Gamepad", "8Bitdo", "Joystick" };

	// the keys of a keyboard player, for the buttons that the ship and Match Four read
	static KeyCode[] keyboardKeys = {
		KeyCode.W,			// A: thrust
		KeyCode.None,		// B
		KeyCode.Q,			// X: air brake
		KeyCode.S,			// Y: reverse thrust
		KeyCode.None, KeyCode.None, KeyCode.None, KeyCode.None, KeyCode.None, KeyCode.None,
		KeyCode.J,			// DpadUp: fire
		KeyCode.K,			// DpadDown: second fire, mines
		KeyCode.A,			// DpadLeft: steer left
		KeyCode.D			// DpadRight: steer right
	};

	// parts of the names that gamepads report
	static string[] padNames = { "xbox", "playstation(r)2", "playstation(r)3", "ouya", "ios", "classic usb", "usb gamepad", "8bitdo" };

	const float stickThreshold = 0.5f;
	const int numSticks = Button.RSRight - Button.LSUp + 1;

	InputType[] padTypes = new InputType[Input.maxPads];
	int[] padOfPlayer = { -1, -1, -1, -1 };
	bool keyboardAlsoPlayer1;
	bool[,] stickHeld = new bool[Input.maxPads, numSticks];
	bool[,] stickHeldPrevious = new bool[Input.maxPads, numSticks];
	int frameRead = -1;

	static InputManager _instance;
	public static InputManager Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(InputManager)) as InputManager;
				if (!_instance)
				{
					var container = new GameObject();
					container.name = "InputManager";
					_instance = container.AddComponent(typeof(InputManager)) as InputManager;
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		ReadDevices();
	}

	void Update()
	{
		ReadDevices();
	}

	// once a frame: the connected pads, their sticks, and the device of each player
	void ReadDevices()
	{
		if (frameRead == Time.frameCount)
		{
			return;
		}
		frameRead = Time.frameCount;

		string[] names = Input.GetJoystickNames();
		numGamepadsHasChangedThisFrame = names.Length != numGamepadsConnected;
		numGamepadsConnected = names.Length;
		for (int pad = 0; pad < Input.maxPads; pad++)
		{
			padTypes[pad] = (pad < names.Length) ? TypeOfPad(names[pad]) : InputType.None;
			for (int s = 0; s < numSticks; s++)
			{
				stickHeldPrevious[pad, s] = stickHeld[pad, s];
				stickHeld[pad, s] = pad < names.Length && StickValue(pad, Button.LSUp + s) > stickThreshold;
			}
		}
		firstGamePadInputType = padTypes[0];
		deviceSupportsTouch = Input.touchSupported;

		aPlayerIsUsingAGamePad = false;
		aPlayerIsUsingTouchInput = false;
		keyboardAlsoPlayer1 = false;
		if (GameData.players != null)
		{
			int nextPad = 0;
			bool keyboardFirst = numGamepadsConnected < GameData.Instance.gameSetupFrontEnd.numPlayers;
			bool keyboardGiven = false;
			for (int p = 0; p < GameData.players.Length; p++)
			{
				Player player = GameData.players[p];
				padOfPlayer[p] = -1;
				if (nextPad < numGamepadsConnected && (keyboardGiven || !keyboardFirst))
				{
					padOfPlayer[p] = nextPad;
					player.inputType = padTypes[nextPad++];
					aPlayerIsUsingAGamePad = true;
				}
				else if (!keyboardGiven)
				{
					player.inputType = deviceSupportsTouch ? InputType.Touchscreen : InputType.Keyboard;
					aPlayerIsUsingTouchInput = deviceSupportsTouch;
					keyboardAlsoPlayer1 = p > 0 && !deviceSupportsTouch;
					keyboardGiven = true;
				}
				else
				{
					player.inputType = InputType.None;
				}
			}
		}
	}

	static InputType TypeOfPad(string name)
	{
		string lower = name.ToLowerInvariant();
		for (int i = 0; i < padNames.Length; i++)
		{
			if (lower.Contains(padNames[i]))
			{
				return InputType.GamePad_Xbox + i;
			}
		}
		return InputType.Joystick0Style0;
	}

	// how far a stick is pushed in the direction of a stick button; Y axes point down
	static float StickValue(int pad, Button button)
	{
		int s = button - Button.LSUp;
		int axisIndex = ((s < 4) ? (int)Axis.LX : (int)Axis.RX) + (((s % 4) < 2) ? 1 : 0);
		float axis = Input.GetAxisRaw("joystick " + (pad + 1) + " axis " + axisIndex);
		return ((s % 2) == 0) ? -axis : axis;
	}

	bool PadButton(int pad, Button button, int state)
	{
		if (button >= Button.LSUp)
		{
			int s = button - Button.LSUp;
			bool held = stickHeld[pad, s];
			bool heldBefore = stickHeldPrevious[pad, s];
			return (state == 0) ? held : ((state == 1) ? (held && !heldBefore) : (!held && heldBefore));
		}
		string name = "joystick " + (pad + 1) + " button " + (int)button;
		return (state == 0) ? Input.GetKey(name) : ((state == 1) ? Input.GetKeyDown(name) : Input.GetKeyUp(name));
	}

	// state 0: held, 1: pressed this frame, 2: released this frame
	bool ReadButton(Button button, Player.Index playerIndex, int state)
	{
		ReadDevices();
		if (playerIndex == Player.Index.Invalid)
		{
			for (int pad = 0; pad < numGamepadsConnected; pad++)
			{
				if (PadButton(pad, button, state))
				{
					return true;
				}
			}
			return false;
		}
		int playerPad = padOfPlayer[(int)playerIndex];
		if (playerPad >= 0 && PadButton(playerPad, button, state))
		{
			return true;
		}
		bool keyboardPlayer = GameData.players != null && (GameData.players[(int)playerIndex].inputType == InputType.Keyboard || (playerIndex == Player.Index.Player1 && keyboardAlsoPlayer1));
		if (keyboardPlayer && (int)button < keyboardKeys.Length && keyboardKeys[(int)button] != KeyCode.None)
		{
			KeyCode key = keyboardKeys[(int)button];
			return (state == 0) ? Input.GetKey(key) : ((state == 1) ? Input.GetKeyDown(key) : Input.GetKeyUp(key));
		}
		return false;
	}

	public bool GetButton(Button button, Player.Index playerIndex)
	{
		return ReadButton(button, playerIndex, 0);
	}

	public bool GetButtonDown(Button button, Player.Index playerIndex = Player.Index.Invalid)
	{
		return ReadButton(button, playerIndex, 1);
	}

	public bool GetButtonUp(Button button, Player.Index playerIndex)
	{
		return ReadButton(button, playerIndex, 2);
	}

	// the stick of the player's gamepad, -1 to 1; Y axes point down
	public float GetAxis(Axis axis, Player.Index playerIndex)
	{
		ReadDevices();
		int pad = (playerIndex == Player.Index.Invalid) ? 0 : padOfPlayer[(int)playerIndex];
		if (pad < 0 || pad >= numGamepadsConnected)
		{
			return 0f;
		}
		return Input.GetAxisRaw("joystick " + (pad + 1) + " axis " + (int)axis);
	}
}
