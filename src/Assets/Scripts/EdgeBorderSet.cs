using UnityEngine;

// The border of the safe area, moved in by the overscan compensation, for setting the overscan option.

public class EdgeBorderSet : MonoBehaviour
{
	public SpriteRenderer[] srEdges;		// left, right, top, bottom

	public void Show()
	{
		GameData gameData = GameData.Instance;
		Camera theCamera = Camera.main;
		float halfWidth = theCamera.orthographicSize * theCamera.aspect;
		float halfHeight = theCamera.orthographicSize;
		float inset = gameData.safeAreaSize + gameData.overscanCompensation;
		Vector3 centre = theCamera.transform.position;

		srEdges[0].transform.position = new Vector3(centre.x - halfWidth + inset, centre.y, 0f);
		srEdges[1].transform.position = new Vector3(centre.x + halfWidth - inset, centre.y, 0f);
		srEdges[2].transform.position = new Vector3(centre.x, centre.y + halfHeight - inset, 0f);
		srEdges[3].transform.position = new Vector3(centre.x, centre.y - halfHeight + inset, 0f);
		srEdges[0].transform.localScale = srEdges[1].transform.localScale = new Vector3(1f, 2f * (halfHeight - inset), 1f);
		srEdges[2].transform.localScale = srEdges[3].transform.localScale = new Vector3(2f * (halfWidth - inset), 1f, 1f);

		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	public void Hide()
	{
		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}
}
