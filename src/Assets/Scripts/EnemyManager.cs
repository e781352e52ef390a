using UnityEngine;

// The enemies of the level, and the art and timings they share.

public class EnemyManager : MonoBehaviour
{
	public Enemy[] enemies;
	public int damageFlashTime = 6;
	public bool hasPlayedTurretFireAudioThisFrame;
	public Sprite[] spritesExploding;
	public Sprite[] spritesArms;			// by Enemy.ArmSide

	// each enemy's index is its place in the level, as the replay events name it
	void Awake()
	{
		enemies = GetComponentsInChildren<Enemy>(true);
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].enemyIndex = i;
		}
	}

	public void ManualFixedUpdate()
	{
		hasPlayedTurretFireAudioThisFrame = false;
		for (int i = 0; i < enemies.Length; i++)
		{
			if (enemies[i].gameObject.activeSelf)
			{
				enemies[i].ManualFixedUpdate();
			}
		}
	}

	// enemies that the game setup leaves out of the level stay out
	public void ResetToInitialStateForReplay()
	{
		for (int i = 0; i < enemies.Length; i++)
		{
			if (enemies[i].presentInMap)
			{
				enemies[i].ResetToInitialStateForReplay();
			}
		}
	}
}
