using UnityEngine;

// A race time shown as minutes, seconds and hundredths with digit sprites.
// The time is given in 60 Hz frames; int.MaxValue shows no time.

public class TimeOSD : MonoBehaviour
{
	public Sprite[] spritesDigit;
	public Sprite spriteColon;
	public Sprite spritePoint;
	public int characterSpacing = 1;
	public bool running;

	string currentText = string.Empty;
	SpriteRenderer[] srCharacters;

	public string text
	{
		get { return currentText; }
	}

	public void SetTime(int frames)
	{
		string newText = string.Empty;
		if (frames != int.MaxValue)
		{
			int hundredths = ((frames % 60) * 100) / 60;
			int seconds = frames / 60;
			int minutes = seconds / 60;
			seconds %= 60;
			if (minutes > 99)
			{
				minutes = 99;
				seconds = 59;
				hundredths = 99;
			}
			newText = minutes + ":" + seconds.ToString("00") + "." + hundredths.ToString("00");
		}
		if (newText == currentText && srCharacters != null)
		{
			return;
		}
		currentText = newText;

		if (srCharacters == null)
		{
			srCharacters = new SpriteRenderer["99:59.99".Length];
			for (int i = 0; i < srCharacters.Length; i++)
			{
				GameObject character = new GameObject("Digit");
				character.transform.parent = transform;
				character.layer = gameObject.layer;
				srCharacters[i] = character.AddComponent<SpriteRenderer>();
			}
		}
		int x = 0;
		for (int i = 0; i < srCharacters.Length; i++)
		{
			Sprite sprite = null;
			if (i < currentText.Length)
			{
				char c = currentText[i];
				sprite = (c == ':') ? spriteColon : ((c == '.') ? spritePoint : spritesDigit[c - '0']);
			}
			srCharacters[i].sprite = sprite;
			srCharacters[i].transform.localPosition = new Vector3(x, 0f, 0f);
			if (sprite != null)
			{
				x += (int)sprite.rect.width + characterSpacing;
			}
		}
	}
}
