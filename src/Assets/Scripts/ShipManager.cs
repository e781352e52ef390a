using System.Collections.Generic;
using UnityEngine;

// The four ships of the level, one a player, and the art and collision masks they share.

public class ShipManager : MonoBehaviour
{
	public Ship[] shipArray;				// in player order, tagged ShipP1..ShipP4
	public Sprite[] spritesAlive;			// 36 angles
	public Sprite[] spritesThrust;			// 36 angles
	public Sprite[] spritesExploding;

	public Ship[] activeShips = new Ship[0];
	public int numActiveShips;

	Dictionary<Sprite, bool[]> collisionMaps = new Dictionary<Sprite, bool[]>();

	// the ships of the players in this game
	public void RefreshActiveShipList()
	{
		List<Ship> ships = new List<Ship>();
		for (int i = 0; i < shipArray.Length; i++)
		{
			if (shipArray[i].gameObject.activeSelf)
			{
				ships.Add(shipArray[i]);
			}
		}
		activeShips = ships.ToArray();
		numActiveShips = activeShips.Length;
	}

	public void ManualFixedUpdate()
	{
		for (int i = 0; i < activeShips.Length; i++)
		{
			activeShips[i].ManualFixedUpdate();
		}
	}

	public void ResetToInitialStateForReplay()
	{
		for (int i = 0; i < activeShips.Length; i++)
		{
			activeShips[i].ResetToInitialStateForReplay();
		}
	}

	public void StopAllSounds()
	{
		for (int i = 0; i < activeShips.Length; i++)
		{
			activeShips[i].audioThrust.Stop();
		}
	}

	// the 15x15 mask of the ship's sprite at its angle, indexed u + v * 15 from its lower left;
	// none while it is exploding or gone
	public bool[] GetCollisionMap(Ship ship)
	{
		if (!ship.alive)
		{
			return null;
		}
		Sprite sprite = spritesAlive[ship.angle];
		bool[] collisionMap;
		if (!collisionMaps.TryGetValue(sprite, out collisionMap))
		{
			collisionMap = new bool[15 * 15];
			for (int v = 0; v < 15 && v < sprite.rect.height; v++)
			{
				for (int u = 0; u < 15 && u < sprite.rect.width; u++)
				{
					collisionMap[u + v * 15] = sprite.texture.GetPixel((int)sprite.rect.x + u, (int)sprite.rect.y + v).a > 0f;
				}
			}
			collisionMaps[sprite] = collisionMap;
		}
		return collisionMap;
	}

	public bool AShipHasAPositivePowerup()
	{
		for (int i = 0; i < activeShips.Length; i++)
		{
			Ship ship = activeShips[i];
			if (ship.spiralFire || ship.laserFire || ship.tripleShot || ship.backshot || ship.autoFire || ship.mines > 0 || ship.podInvulnerability > 0)
			{
				return true;
			}
		}
		return false;
	}

	public bool AShipNeedsRepairing()
	{
		for (int i = 0; i < activeShips.Length; i++)
		{
			if (activeShips[i].NeedsRepairing())
			{
				return true;
			}
		}
		return false;
	}
}
