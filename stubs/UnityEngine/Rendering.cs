// Stand-in for Unity's engine: textures, sprites, renderers, cameras and the screen.
// Nothing is drawn: the host reads which renderers are visible and what they show.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		Color[] pixels;

		public int width { get; }
		public int height { get; }

		// a new texture is opaque white, so a blank placeholder is a solid rectangle
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Color GetPixel(int x, int y)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
			{
				return Color.clear;
			}
			return pixels == null ? Color.white : pixels[x + y * width];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (pixels == null)
			{
				pixels = new Color[width * height];
				for (int i = 0; i < pixels.Length; i++)
				{
					pixels[i] = Color.white;
				}
			}
			if (x >= 0 && y >= 0 && x < width && y < height)
			{
				pixels[x + y * width] = color;
			}
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Renderer : Component
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class GUISkin : Object
	{
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; }

		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
				{
					if (go.tag == "MainCamera" && go.inScene && go.activeInHierarchy)
					{
						Camera camera = go.GetComponent<Camera>();
						if (camera != null)
						{
							return camera;
						}
					}
				}
				return null;
			}
		}

		public int pixelWidth
		{
			get { return (int)(Screen.width * rect.width); }
		}

		public int pixelHeight
		{
			get { return (int)(Screen.height * rect.height); }
		}

		public float aspect
		{
			get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3((position.x - rect.x * Screen.width) / pixelWidth, (position.y - rect.y * Screen.height) / pixelHeight, 0f);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 viewport = ScreenToViewportPoint(position);
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (viewport.x - 0.5f) * 2f * orthographicSize * aspect, centre.y + (viewport.y - 0.5f) * 2f * orthographicSize, 0f);
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi { get; internal set; } = 96f;
		public static int sleepTimeout { get; set; }

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
