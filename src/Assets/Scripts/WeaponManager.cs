using UnityEngine;

// The bullets and mines of a level, in pools: for each player a set of shots and a set for
// rapid fire (laser and spiral fire), a set for the enemies, and each player's mines.

public class WeaponManager : MonoBehaviour
{
	public Bullet prefabBullet;
	public Mine prefabMine;
	public int numShotsPerPlayer = 16;
	public int numRapidShotsPerPlayer = 32;
	public int numEnemyBullets = 64;

	GameEngine gameEngine;
	Bullet[][] playerBullets;
	Bullet[] enemyBullets;
	Mine[][] playerMines;

	void Awake()
	{
		gameEngine = FindObjectOfType(typeof(GameEngine)) as GameEngine;

		playerBullets = new Bullet[GameData.maxPlayers][];
		playerMines = new Mine[GameData.maxPlayers][];
		for (int p = 0; p < GameData.maxPlayers; p++)
		{
			playerBullets[p] = new Bullet[numShotsPerPlayer + numRapidShotsPerPlayer];
			for (int i = 0; i < playerBullets[p].Length; i++)
			{
				playerBullets[p][i] = NewBullet("BulletP" + (p + 1));
			}
			playerMines[p] = new Mine[GameData.maxMines];
			for (int i = 0; i < playerMines[p].Length; i++)
			{
				playerMines[p][i] = Instantiate(prefabMine);
				playerMines[p][i].name = "MineP" + (p + 1);
				playerMines[p][i].transform.parent = transform;
				playerMines[p][i].gameObject.SetActive(false);
			}
		}
		enemyBullets = new Bullet[numEnemyBullets];
		for (int i = 0; i < enemyBullets.Length; i++)
		{
			enemyBullets[i] = NewBullet("BulletEnemy");
		}
	}

	Bullet NewBullet(string bulletName)
	{
		Bullet bullet = Instantiate(prefabBullet);
		bullet.name = bulletName;
		bullet.transform.parent = transform;
		bullet.gameObject.SetActive(false);
		return bullet;
	}

	static T FirstFree<T>(T[] pool, int start, int end) where T : MonoBehaviour
	{
		for (int i = start; i < end; i++)
		{
			if (!pool[i].gameObject.activeSelf)
			{
				return pool[i];
			}
		}
		return null;
	}

	public bool WeaponsAreEnabledForCurrentGameMode()
	{
		return gameEngine.gameSetup.weaponsOn;
	}

	public Bullet GetFreeBulletForPlayer(Player.Index playerIndex, bool rapidFire = false)
	{
		Bullet[] pool = playerBullets[(int)playerIndex];
		return rapidFire ? FirstFree(pool, numShotsPerPlayer, pool.Length) : FirstFree(pool, 0, numShotsPerPlayer);
	}

	// with one shot, a ship may fire again only once its first bullet has ended
	public bool IsFirstBulletFreeForPlayer(Player.Index playerIndex)
	{
		return !playerBullets[(int)playerIndex][0].gameObject.activeSelf;
	}

	public Bullet GetFreeBulletForEnemy()
	{
		return FirstFree(enemyBullets, 0, enemyBullets.Length);
	}

	public Mine GetFreeMineForPlayer(Player.Index playerIndex)
	{
		Mine[] pool = playerMines[(int)playerIndex];
		return FirstFree(pool, 0, pool.Length);
	}

	public void ManualFixedUpdate()
	{
		for (int p = 0; p < playerBullets.Length; p++)
		{
			MoveBullets(playerBullets[p]);
		}
		MoveBullets(enemyBullets);
	}

	static void MoveBullets(Bullet[] pool)
	{
		for (int i = 0; i < pool.Length; i++)
		{
			if (pool[i].gameObject.activeSelf)
			{
				pool[i].ManualFixedUpdate();
			}
		}
	}

	public void ResetToInitialStateForReplay()
	{
		for (int p = 0; p < GameData.maxPlayers; p++)
		{
			for (int i = 0; i < playerBullets[p].Length; i++)
			{
				playerBullets[p][i].Deactivate();
			}
			for (int i = 0; i < playerMines[p].Length; i++)
			{
				playerMines[p][i].Explode();
			}
		}
		for (int i = 0; i < enemyBullets.Length; i++)
		{
			enemyBullets[i].Deactivate();
		}
	}

	// bullets and mines against the enemies; the enemy works out the hit and its effect
	public void DoCollisionTestsAgainstAllEnemies()
	{
		Enemy[] enemies = gameEngine.enemyManager.enemies;
		for (int e = 0; e < enemies.Length; e++)
		{
			Enemy enemy = enemies[e];
			for (int p = 0; p < playerBullets.Length; p++)
			{
				HitEnemy(enemy, playerBullets[p]);
				for (int i = 0; i < playerMines[p].Length; i++)
				{
					Mine mine = playerMines[p][i];
					if (mine.gameObject.activeSelf && enemy.gameObject.activeSelf && enemy.alive && enemy.HitTest(mine))
					{
						mine.Explode();
					}
				}
			}
			HitEnemy(enemy, enemyBullets);
		}
	}

	static void HitEnemy(Enemy enemy, Bullet[] pool)
	{
		for (int i = 0; i < pool.Length; i++)
		{
			if (pool[i].gameObject.activeSelf && enemy.gameObject.activeSelf && enemy.alive)
			{
				enemy.HitTest(pool[i]);
			}
		}
	}

	// the other ships' bullets, the enemies' bullets and any mine hitting this ship; each ends on the hit
	public bool DoCollisionTestsAgainst(Ship ship)
	{
		bool hit = false;
		for (int p = 0; p < playerBullets.Length; p++)
		{
			if (p != (int)ship.playerIndex && HitShip(ship, playerBullets[p]))
			{
				hit = true;
			}
			for (int i = 0; i < playerMines[p].Length; i++)
			{
				Mine mine = playerMines[p][i];
				if (mine.gameObject.activeSelf && ship.HitTest(mine))
				{
					mine.Explode();
					hit = true;
				}
			}
		}
		if (HitShip(ship, enemyBullets))
		{
			hit = true;
		}
		return hit;
	}

	static bool HitShip(Ship ship, Bullet[] pool)
	{
		bool hit = false;
		for (int i = 0; i < pool.Length; i++)
		{
			if (pool[i].gameObject.activeSelf && ship.HitTest(pool[i]))
			{
				pool[i].Deactivate();
				hit = true;
			}
		}
		return hit;
	}
}
