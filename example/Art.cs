// The example's placeholder art and object helpers: blank sprites and silent clips named after
// the fields that hold them, and children holding renderers, texts and times.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Gravitation.Example
{
	public static class Art
	{
		static Sprite[] fontCharacters;
		static Sprite[] fontButtons;

		// a blank placeholder: a solid rectangle of its size
		public static Sprite Blank(string name, int width, int height)
		{
			Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0f, 0f, width, height), Vector2.zero);
			sprite.name = name;
			return sprite;
		}

		public static Sprite[] Blanks(string name, int count, int width, int height)
		{
			Sprite[] sprites = new Sprite[count];
			for (int i = 0; i < count; i++)
			{
				sprites[i] = Blank(name + "[" + i + "]", width, height);
			}
			return sprites;
		}

		public static AudioClip Clip(string name, float seconds = 0.5f)
		{
			return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		}

		public static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
			}
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		public static T Add<T>(GameObject parent, string name, float x = 0f, float y = 0f) where T : Component
		{
			T component = Child(parent, name, x, y).AddComponent<T>();
			Setup(component);
			return component;
		}

		public static SpriteRenderer Renderer(GameObject parent, string name, Sprite sprite, float x = 0f, float y = 0f)
		{
			SpriteRenderer sr = Add<SpriteRenderer>(parent, name, x, y);
			sr.sprite = sprite;
			return sr;
		}

		public static AudioSource Audio(GameObject go, string clipName = null, bool loop = false, float seconds = 0.5f)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = (clipName != null) ? Clip(clipName, seconds) : null;
			source.loop = loop;
			return source;
		}

		// texts and times get the pixel font and digits
		static void Setup(Component component)
		{
			if (component is PixelText text)
			{
				if (fontCharacters == null)
				{
					fontCharacters = new Sprite['~' - ' ' + 1];
					for (int i = 0; i < fontCharacters.Length; i++)
					{
						fontCharacters[i] = Blank("font[" + (char)(' ' + i) + "]", 5, 7);
					}
					fontButtons = Blanks("fontButtons", PixelText.buttonGlyphs.Length, 9, 9);
				}
				text.characterSprites = fontCharacters;
				text.buttonSprites = fontButtons;
			}
			else if (component is TimeOSD time)
			{
				time.spritesDigit = Blanks("spritesDigit", 10, 5, 7);
				time.spriteColon = Blank("spriteColon", 1, 7);
				time.spritePoint = Blank("spritePoint", 1, 1);
			}
		}

		// placeholders for the public fields of a script that the scene leaves unset, each named
		// after its field: sprites, clips, and children holding objects, renderers, texts and times;
		// arrays take their lengths from counts, children their parents from parents, and sprites
		// their sizes from sizes (a renderer named there shows a sprite of that size)
		public static void Fill(Component script, Dictionary<string, int> counts = null, Dictionary<string, (int, int)> sizes = null, Dictionary<string, string> parents = null)
		{
			GameObject owner = script.gameObject;
			FieldInfo[] fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
			Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
			// objects first, so that other children can go under them
			foreach (FieldInfo field in fields.OrderBy(f => f.FieldType == typeof(GameObject) ? 0 : 1))
			{
				if (field.GetValue(script) is object value && !(value is Array array && array.Length == 0))
				{
					continue;
				}
				string name = field.Name;
				int count = (counts != null && counts.TryGetValue(name, out int n)) ? n : 0;
				(int, int) size = (sizes != null && sizes.TryGetValue(name, out (int, int) s)) ? s : (8, 8);
				GameObject parent = (parents != null && parents.TryGetValue(name, out string p)) ? made[p] : owner;
				Type type = field.FieldType;
				object filled = null;
				if (type == typeof(Sprite))
				{
					filled = Blank(name, size.Item1, size.Item2);
				}
				else if (type == typeof(Sprite[]))
				{
					filled = Blanks(name, count, size.Item1, size.Item2);
				}
				else if (type == typeof(AudioClip))
				{
					filled = Clip(name);
				}
				else if (type == typeof(AudioClip[]))
				{
					AudioClip[] clips = new AudioClip[count];
					for (int i = 0; i < count; i++)
					{
						clips[i] = Clip(name + "[" + i + "]");
					}
					filled = clips;
				}
				else if (type == typeof(GameObject))
				{
					made[name] = Child(parent, name);
					filled = made[name];
				}
				else if (type == typeof(SpriteRenderer[]))
				{
					SpriteRenderer[] renderers = new SpriteRenderer[count];
					for (int i = 0; i < count; i++)
					{
						renderers[i] = Add<SpriteRenderer>(parent, name + "[" + i + "]");
						renderers[i].sprite = (sizes != null && sizes.ContainsKey(name)) ? Blank(name + "[" + i + "]", size.Item1, size.Item2) : null;
					}
					filled = renderers;
				}
				else if (type == typeof(SpriteRenderer) || type == typeof(PixelText) || type == typeof(TimeOSD) || type == typeof(ScoreOSD))
				{
					Component child = Child(parent, name).AddComponent(type);
					Setup(child);
					if (child is SpriteRenderer sr && sizes != null && sizes.ContainsKey(name))
					{
						sr.sprite = Blank(name, size.Item1, size.Item2);
					}
					made[name] = child.gameObject;
					filled = child;
				}
				if (filled != null)
				{
					field.SetValue(script, filled);
				}
			}
		}
	}
}
