using UnityEngine;

// A 3x3 mine dropped by a ship; it stays where it is placed until something runs into it.

public class Mine : MonoBehaviour
{
	public int x, y;		// lower left pixel

	public void Place(int px, int py)
	{
		x = (px + 2047) >> 12;
		y = (py + 2047) >> 12;
		transform.position = new Vector3(x, y, transform.position.z);
		gameObject.SetActive(true);
	}

	public void Explode()
	{
		gameObject.SetActive(false);
	}
}
