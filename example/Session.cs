// The example's session: it starts the game at the title screen, runs frames on the stand-in
// engine, feeds it the typed commands, and prints what happens and what is on screen.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Gravitation.Example
{
	public class Session
	{
		readonly TextWriter output;
		AudioClip playingMusic;

		public Session(TextWriter output, bool touchDevice = false, int seed = 1)
		{
			this.output = output;
			Host.Reset();
			Host.SetTouchDevice(touchDevice);
			UnityEngine.Random.InitState(seed);
			Scenes.RegisterAll();
			Host.SceneLoaded += name => output.WriteLine("scene " + name);
			Host.Audio += Audio;
			Host.LoadScene("TitleScreen");
		}

		public bool quit
		{
			get { return Host.quitRequested; }
		}

		void Audio(AudioSource source, string what, AudioClip clip)
		{
			bool music = Scenes.musicClips.Contains(clip.name);
			if (!music)
			{
				if (what == "play" || what == "oneshot")
				{
					output.WriteLine("sound " + clip.name);
				}
			}
			else if (what == "play")
			{
				playingMusic = clip;
				output.WriteLine("music " + clip.name);
			}
			else if (what != "oneshot" && clip == playingMusic)
			{
				playingMusic = null;
				output.WriteLine("music stop");
			}
		}

		void Frames(int count)
		{
			for (int i = 0; i < count && !quit; i++)
			{
				Host.RunFrame();
				if (quit)
				{
					output.WriteLine("quit");
				}
			}
		}

		static int ScreenY(float y)
		{
			return (int)(Screen.height - y);
		}

		// runs one command line; false when it is not understood
		public bool Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				return true;
			}
			try
			{
				switch (words[0])
				{
					case "wait":
						Frames(int.Parse(words[1]));
						return true;
					case "key":
					case "hold":
						KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
						Host.SetKey(key, true);
						Frames((words[0] == "hold") ? int.Parse(words[2]) : 1);
						Host.SetKey(key, false);
						Frames(1);
						return true;
					case "type":
						foreach (char c in line.Trim().Substring(4).TrimStart())
						{
							Host.TypeText(c.ToString());
							Frames(1);
						}
						return true;
					case "click":
						Host.SetMouse(float.Parse(words[1], CultureInfo.InvariantCulture), ScreenY(float.Parse(words[2], CultureInfo.InvariantCulture)), true);
						Frames(1);
						Host.SetMouse(Input.mousePosition.x, Input.mousePosition.y, false);
						Frames(1);
						return true;
					case "touch":
						Touch(At(words, 1), At(words, 1), (words.Length > 3) ? int.Parse(words[3]) : 1);
						return true;
					case "drag":
						Touch(At(words, 1), At(words, 3), 10);
						return true;
					case "pinch":
						Pinch(At(words, 1), At(words, 3), At(words, 5));
						return true;
					case "pads":
						Host.ConnectPads(int.Parse(words[1]));
						return true;
					case "pad":
						Pad(int.Parse(words[1]) - 1, (InputManager.Button)Enum.Parse(typeof(InputManager.Button), words[2], true), (words.Length > 3) ? int.Parse(words[3]) : 1);
						return true;
					case "screen":
						output.Write(ScreenText());
						return true;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
			{
			}
			output.WriteLine("unknown command: " + line.Trim());
			return false;
		}

		// a finger down at one point for some frames, moving to the other, then lifted
		void Touch(Vector2 from, Vector2 to, int frames)
		{
			for (int i = 0; i <= frames && !quit; i++)
			{
				Vector2 at = from + (to - from) * ((float)i / frames);
				TouchPhase phase = (i == 0) ? TouchPhase.Began : ((i == frames) ? TouchPhase.Ended : ((from.x == to.x && from.y == to.y) ? TouchPhase.Stationary : TouchPhase.Moved));
				Host.SetTouches(new Touch { fingerId = 0, position = at, phase = phase });
				Frames(1);
			}
			Host.SetTouches();
		}

		// a screen point from two words, X and Y from the top left
		static Vector2 At(string[] words, int index)
		{
			return new Vector2(float.Parse(words[index], CultureInfo.InvariantCulture), ScreenY(float.Parse(words[index + 1], CultureInfo.InvariantCulture)));
		}

		// finger 1 held at one point while finger 2 goes down at another and moves to a third
		// over 10 frames, then both lifted
		void Pinch(Vector2 held, Vector2 from, Vector2 to)
		{
			Host.SetTouches(new Touch { fingerId = 0, position = held, phase = TouchPhase.Began });
			Frames(1);
			for (int i = 0; i <= 10; i++)
			{
				Host.SetTouches(new Touch { fingerId = 0, position = held, phase = TouchPhase.Stationary },
					new Touch { fingerId = 1, position = from + (to - from) * (i / 10f), phase = (i == 0) ? TouchPhase.Began : TouchPhase.Moved });
				Frames(1);
			}
			Host.SetTouches(new Touch { fingerId = 0, position = held, phase = TouchPhase.Ended }, new Touch { fingerId = 1, position = to, phase = TouchPhase.Ended });
			Frames(1);
			Host.SetTouches();
		}

		// a gamepad as InputManager reads it: buttons by number, stick directions on axes 0 to 3
		void Pad(int pad, InputManager.Button button, int frames)
		{
			int axis = -1;
			float value = 0f;
			if (button >= InputManager.Button.LSUp)
			{
				int s = button - InputManager.Button.LSUp;
				axis = ((s < 4) ? 0 : 2) + (((s % 4) < 2) ? 1 : 0);
				value = ((s % 2) == 0) ? -1f : 1f;
				Host.SetPadAxis(pad, axis, value);
			}
			else
			{
				Host.SetPadButton(pad, (int)button, true);
			}
			Frames(frames);
			if (axis >= 0)
			{
				Host.SetPadAxis(pad, axis, 0f);
			}
			else
			{
				Host.SetPadButton(pad, (int)button, false);
			}
			Frames(1);
		}

		// the frame, the scene, the GUI drawn, and the texts, times and sprites that show
		public string ScreenText()
		{
			StringBuilder text = new StringBuilder();
			text.Append("frame ").Append(Time.frameCount).Append(" scene ").Append(Host.sceneName).Append('\n');
			foreach (GUIControl control in Host.guiControls)
			{
				text.Append(control.isButton ? "button \"" : "label \"").Append(Escape(control.text)).Append("\" ").Append(control.rect);
				if (control.controlName != null && control.controlName == Host.focusedControl)
				{
					text.Append(" focused");
				}
				text.Append('\n');
			}
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				PixelText pixelText = go.GetComponent<PixelText>();
				TimeOSD timeOSD = go.GetComponent<TimeOSD>();
				SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
				if (pixelText != null && pixelText.text.Length > 0)
				{
					text.Append("text ").Append(Path(go)).Append(" \"").Append(Escape(pixelText.text)).Append("\" ").Append(go.transform.position).Append('\n');
				}
				else if (timeOSD != null && timeOSD.text.Length > 0)
				{
					text.Append("time ").Append(Path(go)).Append(' ').Append(timeOSD.text).Append(' ').Append(go.transform.position).Append('\n');
				}
				else if (sr != null && sr.sprite != null && !InText(go))
				{
					text.Append("sprite ").Append(Path(go)).Append(' ').Append(sr.sprite.name).Append(' ').Append(go.transform.position).Append('\n');
				}
			}
			return text.ToString();
		}

		static string Escape(string s)
		{
			return s.Replace("\n", "\\n");
		}

		static string Path(GameObject go)
		{
			Transform parent = go.transform.parent;
			return (parent == null) ? go.name : Path(parent.gameObject) + "/" + go.name;
		}

		// the glyphs of a text are shown as its text
		static bool InText(GameObject go)
		{
			Transform parent = go.transform.parent;
			return parent != null && (parent.GetComponent<PixelText>() != null || parent.GetComponent<TimeOSD>() != null);
		}
	}
}
