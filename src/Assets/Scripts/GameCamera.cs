using UnityEngine;

// A player's view: it follows the player's ship, ahead of its flight by the look-ahead option,
// at the player pixel scale, and stays over the map (past its edges by the overscan option).

public class GameCamera : MonoBehaviour
{
	public enum SnapRotation
	{
		Normal = 0,
		Unrotated = 0,
		Rotated90 = 1,
		Rotated180 = 2,
		Rotate270 = 3
	}

	public Player.Index playerIndex;
	public Camera theCamera;
	public SnapRotation snapRotation;
	public float scaleFactorForTouchInput = 1f;

	GameData gameData;
	GameEngine gameEngine;
	Vector2 lookAheadOffset;

	void Awake()
	{
		gameData = GameData.Instance;
		gameEngine = FindObjectOfType(typeof(GameEngine)) as GameEngine;
		theCamera = GetComponent<Camera>();
	}

	public void ResetToInitialStateForReplay()
	{
		lookAheadOffset = Vector2.zero;
		ManualFixedUpdate();
	}

	public void ManualFixedUpdate()
	{
		Ship ship = gameEngine.shipManager.shipArray[(int)playerIndex];
		Map map = gameEngine.map;

		theCamera.orthographicSize = theCamera.pixelHeight / (2f * gameData.pixelScalePlayer);
		scaleFactorForTouchInput = 1f / gameData.pixelScalePlayer;
		Vector3 angles = transform.localEulerAngles;
		angles.z = (int)snapRotation * 90;
		transform.localEulerAngles = angles;

		// lead the ship by where it will be in lookAhead * 6 frames, easing towards it
		Vector2 lead = new Vector2(ship.vx, ship.vy) * (gameData.lookAhead * 6 / 4096f);
		lookAheadOffset = lookAheadOffset + (lead - lookAheadOffset) * 0.125f;
		float x = ship.px / 4096f + 7.5f + lookAheadOffset.x;
		float y = ship.py / 4096f + 7.5f + lookAheadOffset.y;

		// a view turned a quarter shows the map's height across
		float halfWidth = theCamera.orthographicSize * theCamera.aspect;
		float halfHeight = theCamera.orthographicSize;
		if (snapRotation == SnapRotation.Rotated90 || snapRotation == SnapRotation.Rotate270)
		{
			float swap = halfWidth;
			halfWidth = halfHeight;
			halfHeight = swap;
		}
		float margin = gameData.overscanCompensation;
		x = (map.width <= 2f * (halfWidth - margin)) ? map.width / 2f : Mathf.Clamp(x, halfWidth - margin, map.width - halfWidth + margin);
		y = (map.height <= 2f * (halfHeight - margin)) ? map.height / 2f : Mathf.Clamp(y, halfHeight - margin, map.height - halfHeight + margin);
		transform.position = new Vector3(x, y, transform.position.z);
	}
}
