using UnityEngine;

// A shot of a ship or an enemy. Positions are in sub-pixels, 4096 a pixel.

public class Bullet : MonoBehaviour
{
	public int x, y;
	public int px, py;
	public int vx, vy;

	GameData gameData;
	GameEngine gameEngine;
	int life;

	void Awake()
	{
		gameData = GameData.Instance;
		gameEngine = FindObjectOfType(typeof(GameEngine)) as GameEngine;
	}

	void Update()
	{
		if (gameData.smoothScroll && gameData.pixelScalePlayer > 1)
		{
			transform.position = new Vector3(px / 4096.0f, py / 4096.0f, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(x, y, transform.position.z);
		}
	}

	public void Fire(int px, int py, int vx, int vy)
	{
		this.px = px;
		this.py = py;
		this.vx = vx;
		this.vy = vy;
		x = (px + 2047) >> 12;
		y = (py + 2047) >> 12;
		life = GameData.bulletLife;
		transform.position = new Vector3(x, y, transform.position.z);
		gameObject.SetActive(true);
	}

	// flies on, and ends at the end of its life, on the terrain or off the map
	public void ManualFixedUpdate()
	{
		px += vx;
		py += vy;
		x = (px + 2047) >> 12;
		y = (py + 2047) >> 12;
		Map map = gameEngine.map;
		if (--life <= 0 || x < 0 || y < 0 || x >= map.width || y >= map.height || map.HitTest(this))
		{
			Deactivate();
		}
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
}
