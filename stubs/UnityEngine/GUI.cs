// Stand-in for Unity's engine: the immediate-mode GUI. Labels and buttons are recorded for
// the host each frame; a button is pressed by a host click or tap that began on it (as it was
// drawn then and is drawn in that frame) and ended inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIControl
	{
		public bool isButton;
		public Rect rect;
		public string text;
		public string controlName;
	}

	public static class GUI
	{
		internal static readonly List<GUIControl> drawn = new List<GUIControl>();
		internal static string focusedControl;
		static string nextControlName;
		static GUIControl pressedOn;	// the button shown under a press that begins this frame
		static GUIControl hotControl;	// that button, if it is drawn again in the frame the press begins

		public static GUISkin skin { get; set; }

		public static void Label(Rect position, string text)
		{
			Record(false, position, text);
		}

		public static bool Button(Rect position, string text)
		{
			Record(true, position, text);
			if (pressedOn != null && pressedOn.rect.Equals(position) && pressedOn.text == text)
			{
				hotControl = pressedOn;
			}
			return Host.ClickAt(out Vector2 point) && position.Contains(point)
				&& hotControl != null && hotControl.rect.Equals(position) && hotControl.text == text;
		}

		public static void SetNextControlName(string name)
		{
			nextControlName = name;
		}

		public static void FocusControl(string name)
		{
			focusedControl = name;
		}

		static void Record(bool isButton, Rect rect, string text)
		{
			drawn.Add(new GUIControl { isButton = isButton, rect = rect, text = text, controlName = nextControlName });
			nextControlName = null;
		}

		internal static void BeginFrame()
		{
			pressedOn = null;
			if (Host.ClickAt(out Vector2 pressed, true))
			{
				pressedOn = drawn.Find(control => control.isButton && control.rect.Contains(pressed));
				hotControl = null;
			}
			drawn.Clear();
			focusedControl = null;
			nextControlName = null;
		}
	}
}
