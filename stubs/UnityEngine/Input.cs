// Stand-in for Unity's engine: Input, fed by the host between frames.
// Keys, typed text, the mouse, touches and up to four gamepads ("joystick N button M", "joystick N axis M").
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Pause, Escape, Space, Delete,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public const int maxPads = 4;
		public const int buttonsPerPad = 20;
		public const int axesPerPad = 8;

		// what the host holds now, and what the frame saw
		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysFrame = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysPrevious = new HashSet<KeyCode>();
		internal static readonly bool[] mouseHeld = new bool[3];
		static readonly bool[] mouseFrame = new bool[3];
		static readonly bool[] mousePrevious = new bool[3];
		internal static readonly bool[,] padButtonsHeld = new bool[maxPads, buttonsPerPad];
		static readonly bool[,] padButtonsFrame = new bool[maxPads, buttonsPerPad];
		static readonly bool[,] padButtonsPrevious = new bool[maxPads, buttonsPerPad];
		internal static readonly float[,] padAxes = new float[maxPads, axesPerPad];
		internal static int padsConnected;
		internal static string typed = string.Empty;
		internal static readonly List<Touch> touchesHeld = new List<Touch>();
		static bool reset;

		public static Vector3 mousePosition { get; internal set; }
		public static bool mousePresent { get; internal set; } = true;
		public static bool touchSupported { get; internal set; }
		public static string inputString { get; private set; } = string.Empty;
		public static Touch[] touches { get; private set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		// takes what the host holds as this frame's input
		internal static void BeginFrame()
		{
			reset = false;
			keysPrevious = keysFrame;
			keysFrame = new HashSet<KeyCode>(keysHeld);
			for (int i = 0; i < 3; i++)
			{
				mousePrevious[i] = mouseFrame[i];
				mouseFrame[i] = mouseHeld[i];
			}
			for (int p = 0; p < maxPads; p++)
			{
				for (int b = 0; b < buttonsPerPad; b++)
				{
					padButtonsPrevious[p, b] = padButtonsFrame[p, b];
					padButtonsFrame[p, b] = padButtonsHeld[p, b] && p < padsConnected;
				}
			}
			inputString = typed;
			typed = string.Empty;
			touches = touchesHeld.ToArray();
		}

		public static bool GetKey(KeyCode key)
		{
			return !reset && keysFrame.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return !reset && keysFrame.Contains(key) && !keysPrevious.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !reset && !keysFrame.Contains(key) && keysPrevious.Contains(key);
		}

		// "joystick N button M", as Unity names gamepad buttons
		public static bool GetKey(string name)
		{
			return PadButton(name, out int p, out int b) && !reset && padButtonsFrame[p, b];
		}

		public static bool GetKeyDown(string name)
		{
			return PadButton(name, out int p, out int b) && !reset && padButtonsFrame[p, b] && !padButtonsPrevious[p, b];
		}

		public static bool GetKeyUp(string name)
		{
			return PadButton(name, out int p, out int b) && !reset && !padButtonsFrame[p, b] && padButtonsPrevious[p, b];
		}

		static bool PadButton(string name, out int pad, out int button)
		{
			pad = button = -1;
			string[] words = name.Split(' ');
			if (words.Length == 4 && words[0] == "joystick" && words[2] == "button" && int.TryParse(words[1], out pad) && int.TryParse(words[3], out button))
			{
				pad--;
				return pad >= 0 && pad < maxPads && button >= 0 && button < buttonsPerPad;
			}
			return false;
		}

		// "joystick N axis M"; Y axes point down, as on Unity's gamepads
		public static float GetAxisRaw(string axisName)
		{
			string[] words = axisName.Split(' ');
			if (!reset && words.Length == 4 && words[0] == "joystick" && words[2] == "axis" && int.TryParse(words[1], out int pad) && int.TryParse(words[3], out int axis))
			{
				pad--;
				if (pad >= 0 && pad < padsConnected && axis >= 0 && axis < axesPerPad)
				{
					return padAxes[pad, axis];
				}
			}
			return 0f;
		}

		public static string[] GetJoystickNames()
		{
			string[] names = new string[padsConnected];
			for (int p = 0; p < padsConnected; p++)
			{
				names[p] = Host.padName;
			}
			return names;
		}

		// the input buttons of the project's settings: Fire1 is Left Ctrl, Fire2 is Left Alt
		public static bool GetButton(string buttonName)
		{
			KeyCode key = ButtonKey(buttonName);
			return key != KeyCode.None && GetKey(key);
		}

		public static bool GetButtonDown(string buttonName)
		{
			KeyCode key = ButtonKey(buttonName);
			return key != KeyCode.None && GetKeyDown(key);
		}

		static KeyCode ButtonKey(string buttonName)
		{
			switch (buttonName)
			{
				case "Fire1": return KeyCode.LeftControl;
				case "Fire2": return KeyCode.LeftAlt;
				default: return KeyCode.None;
			}
		}

		public static bool GetMouseButton(int button)
		{
			return !reset && mouseFrame[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return !reset && mouseFrame[button] && !mousePrevious[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !reset && MouseReleased(button);
		}

		// the GUI's own events are not reset with the input axes
		internal static bool MouseReleased(int button)
		{
			return !mouseFrame[button] && mousePrevious[button];
		}

		internal static bool MousePressed(int button)
		{
			return mouseFrame[button] && !mousePrevious[button];
		}

		public static bool anyKeyDown
		{
			get
			{
				if (reset)
				{
					return false;
				}
				foreach (KeyCode key in keysFrame)
				{
					if (!keysPrevious.Contains(key))
					{
						return true;
					}
				}
				for (int p = 0; p < maxPads; p++)
				{
					for (int b = 0; b < buttonsPerPad; b++)
					{
						if (padButtonsFrame[p, b] && !padButtonsPrevious[p, b])
						{
							return true;
						}
					}
				}
				return inputString.Length > 0 || GetMouseButtonDown(0) || GetMouseButtonDown(1);
			}
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		// nothing reads as pressed for the rest of this frame
		public static void ResetInputAxes()
		{
			reset = true;
		}

		internal static void Clear()
		{
			keysHeld.Clear();
			keysFrame.Clear();
			keysPrevious.Clear();
			for (int i = 0; i < 3; i++)
			{
				mouseHeld[i] = mouseFrame[i] = mousePrevious[i] = false;
			}
			System.Array.Clear(padButtonsHeld, 0, padButtonsHeld.Length);
			System.Array.Clear(padButtonsFrame, 0, padButtonsFrame.Length);
			System.Array.Clear(padButtonsPrevious, 0, padButtonsPrevious.Length);
			System.Array.Clear(padAxes, 0, padAxes.Length);
			padsConnected = 0;
			typed = inputString = string.Empty;
			touchesHeld.Clear();
			touches = new Touch[0];
		}
	}
}
