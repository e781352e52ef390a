using UnityEngine;

// An on-screen button of a player's touch controls. Its place and size in the view are kept as
// a layout in screen pixels from the lower left of the view, so they hold at any zoom.

public class TouchButton : MonoBehaviour
{
	public enum ButtonFunction
	{
		RotateLeft,
		RotateRight,
		Fire1,
		Fire2,
		Thrust,
		ReverseThrust,
		Airbrake,
		Pause,
		ViewRotate,
		ResetToDefault,
		Unused
	}

	public ButtonFunction buttonFunction;
	public SpriteRenderer spriteRenderer;
	public Vector2 scale;				// world units

	public Vector2 layoutPosition;		// screen pixels
	public Vector2 layoutSize;			// screen pixels

	public bool IsWorldPositionOnButton(Vector2 worldPosition)
	{
		Vector2 centre = transform.position;
		return Mathf.Abs(worldPosition.x - centre.x) <= scale.x / 2f && Mathf.Abs(worldPosition.y - centre.y) <= scale.y / 2f;
	}

	public void SetNewPosition(Vector2 worldPosition, GameCamera gameCamera)
	{
		transform.position = new Vector3(worldPosition.x, worldPosition.y, transform.position.z);
		layoutPosition = (Vector2)transform.localPosition / gameCamera.scaleFactorForTouchInput;
	}

	public void SetNewScale(Vector2 newScale, GameCamera gameCamera)
	{
		scale = newScale;
		layoutSize = newScale / gameCamera.scaleFactorForTouchInput;
		transform.localScale = new Vector3(newScale.x, newScale.y, 1f);
	}
}
