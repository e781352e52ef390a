using UnityEngine;

// The level: its terrain (solid where the terrain sprite's pixels are opaque, one pixel a
// world unit from the origin), the race start points, the gates in race order, and one
// GateFlash a player that marks the gate that player must pass next.

public class Map : MonoBehaviour
{
	public SpriteRenderer srTerrain;
	public GameObject[] raceStartPoints;
	public Gate[] gates;
	public GateFlash[] gateFlashes;

	public int width;
	public int height;

	GameEngine gameEngine;
	bool[] solid;

	void Awake()
	{
		gameEngine = FindObjectOfType(typeof(GameEngine)) as GameEngine;

		Sprite terrain = srTerrain.sprite;
		width = (int)terrain.rect.width;
		height = (int)terrain.rect.height;
		solid = new bool[width * height];
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				solid[x + y * width] = terrain.texture.GetPixel((int)terrain.rect.x + x, (int)terrain.rect.y + y).a > 0f;
			}
		}
	}

	// outside the map there is no terrain
	bool IsSolid(int x, int y)
	{
		return x >= 0 && y >= 0 && x < width && y < height && solid[x + y * width];
	}

	bool BoxHitsTerrain(int left, int bottom, int boxWidth, int boxHeight)
	{
		for (int v = 0; v < boxHeight; v++)
		{
			for (int u = 0; u < boxWidth; u++)
			{
				if (IsSolid(left + u, bottom + v))
				{
					return true;
				}
			}
		}
		return false;
	}

	bool ShipHitsTerrain(Ship ship, int dx, int dy)
	{
		bool[] collisionMap = ship.GetCollisionMap();
		if (collisionMap == null)
		{
			return false;
		}
		for (int v = 0; v < 15; v++)
		{
			for (int u = 0; u < 15; u++)
			{
				if (collisionMap[u + v * 15] && IsSolid(ship.x + dx + u, ship.y + dy + v))
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool HitTest(Ship ship)
	{
		return ShipHitsTerrain(ship, 0, 0);
	}

	// the ship touches a surface next to it without overlapping the terrain
	public bool CanLandTest(Ship ship)
	{
		return !ShipHitsTerrain(ship, 0, 0) &&
			(ShipHitsTerrain(ship, 0, -1) || ShipHitsTerrain(ship, 0, 1) || ShipHitsTerrain(ship, -1, 0) || ShipHitsTerrain(ship, 1, 0));
	}

	public bool HitTest(Pod pod)
	{
		return BoxHitsTerrain(pod.x, pod.y, 9, 9);
	}

	// the enemy's body, moved by dx, dy
	public bool HitTest(Enemy enemy, int dx, int dy)
	{
		int extent = enemy.bodyExtent;
		return BoxHitsTerrain(enemy.x + dx - extent, enemy.y + dy - extent, 2 * extent + 1, 2 * extent + 1);
	}

	public bool HitTest(Bullet bullet)
	{
		return IsSolid(bullet.x, bullet.y);
	}

	// the next gate that ship must pass flashes for its player, none once it has finished
	public void SetFlashingGateForShip(Ship ship)
	{
		GateFlash gateFlash = gateFlashes[(int)ship.playerIndex];
		if (ship.HasFinished() || ship.gateIndex < 0 || ship.gateIndex >= gates.Length)
		{
			gateFlash.gameObject.SetActive(false);
			return;
		}
		Gate gate = gates[ship.gateIndex];
		gateFlash.gateIndex = gate.gateIndex;
		gateFlash.srPostLeft.transform.position = gate.srPostLeft.transform.position;
		gateFlash.srPostRight.transform.position = gate.srPostRight.transform.position;
		gateFlash.gameObject.SetActive(true);
	}

	// gates only in a race, and the enemies that the game setup asks for
	public void InitForCurrentGameSetup()
	{
		bool race = gameEngine.gameSetup.gameMode == GameMode.Race;
		for (int i = 0; i < gates.Length; i++)
		{
			gates[i].gameObject.SetActive(race);
		}
		for (int i = 0; i < gateFlashes.Length; i++)
		{
			if (!race || !GameData.players[i].playing)
			{
				gateFlashes[i].gameObject.SetActive(false);
			}
		}

		EnemiesSetting enemiesSetting = gameEngine.gameSetup.enemiesSetting;
		for (int i = 0; i < gameEngine.enemyManager.enemies.Length; i++)
		{
			Enemy enemy = gameEngine.enemyManager.enemies[i];
			if (enemiesSetting == EnemiesSetting.Off || (enemiesSetting == EnemiesSetting.TurretsOnly && enemy.enemyType != Enemy.EnemyType.Turret))
			{
				enemy.presentInMap = false;
				enemy.gameObject.SetActive(false);
			}
		}
	}
}
