using System.Collections.Generic;
using UnityEngine;

// Text in the game's pixel font, one glyph sprite a character, laid out to the right of the
// origin and down from it, line under line, wrapped at pixelLineWidth when that is set.
// numPixelsBelowOrigin is the y of the text's lowest pixel, from the origin (so not above 0).
// The glyphs ∫ ∂ å ® ≈ † ¥ in a string stand for button pictures.

public class PixelText : MonoBehaviour
{
	public const string buttonGlyphs = "∫∂å®≈†¥";
	const string cycleCharacters = " ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";

	public Sprite[] characterSprites;		// ' ' to '~'
	public Sprite[] buttonSprites;			// in the order of buttonGlyphs
	public int characterSpacing = 1;
	public int lineHeight = 10;
	public int maxChars = 255;
	public int pixelLineWidth = 0;

	public int numSpritesUsed;
	public int numPixelsWide;
	public int numPixelsBelowOrigin;

	string currentText = string.Empty;
	int layoutLineWidth;
	Vector3[] characterPositions = { Vector3.zero };
	List<SpriteRenderer> srGlyphs = new List<SpriteRenderer>();

	public string text
	{
		get { return currentText; }
	}

	public void SetText(string newText)
	{
		if (newText == null)
		{
			newText = string.Empty;
		}
		if (newText == currentText && layoutLineWidth == pixelLineWidth)
		{
			return;
		}
		currentText = newText;
		layoutLineWidth = pixelLineWidth;
		Layout();
	}

	public Vector3 GetCharacterPosition(int index)
	{
		if (index < 0)
		{
			index = 0;
		}
		else if (index > currentText.Length)
		{
			index = currentText.Length;
		}
		return transform.position + characterPositions[index];
	}

	public void DeleteCharacter(int index)
	{
		if (index >= 0 && index < currentText.Length)
		{
			SetText(currentText.Remove(index, 1));
		}
	}

	public void InsertString(string s, int index)
	{
		if (index > currentText.Length)
		{
			index = currentText.Length;
		}
		string newText = currentText.Insert(index, s);
		if (newText.Length > maxChars)
		{
			newText = newText.Substring(0, maxChars);
		}
		SetText(newText);
	}

	// steps the character at index through the printable characters; at the end of the text it adds one
	public void CycleCharacter(int index, bool up)
	{
		if (index < 0 || index > currentText.Length || (index == currentText.Length && index >= maxChars))
		{
			return;
		}
		int current = (index < currentText.Length) ? cycleCharacters.IndexOf(currentText[index]) : 0;
		if (current < 0)
		{
			current = 0;
		}
		int next = (current + (up ? 1 : cycleCharacters.Length - 1)) % cycleCharacters.Length;
		string rest = (index < currentText.Length) ? currentText.Substring(index + 1) : string.Empty;
		SetText(currentText.Substring(0, index) + cycleCharacters[next] + rest);
	}

	Sprite GlyphSprite(char c)
	{
		int button = buttonGlyphs.IndexOf(c);
		if (button >= 0)
		{
			return (buttonSprites != null && button < buttonSprites.Length) ? buttonSprites[button] : null;
		}
		int index = c - ' ';
		if (characterSprites == null || index < 0 || index >= characterSprites.Length)
		{
			index = '?' - ' ';
		}
		return (characterSprites != null && index < characterSprites.Length) ? characterSprites[index] : null;
	}

	int GlyphWidth(char c)
	{
		Sprite sprite = GlyphSprite(c);
		return ((sprite != null) ? (int)sprite.rect.width : 5) + characterSpacing;
	}

	int GlyphHeight()
	{
		return (characterSprites != null && characterSprites.Length > 0) ? (int)characterSprites[0].rect.height : 7;
	}

	int WordWidth(int start)
	{
		int width = 0;
		for (int i = start; i < currentText.Length && currentText[i] != ' ' && currentText[i] != '\n'; i++)
		{
			width += GlyphWidth(currentText[i]);
		}
		return width;
	}

	void Layout()
	{
		characterPositions = new Vector3[currentText.Length + 1];
		int x = 0;
		int line = 0;
		numPixelsWide = 0;
		numSpritesUsed = 0;
		for (int i = 0; i < currentText.Length; i++)
		{
			char c = currentText[i];
			bool wordStart = c != ' ' && (i == 0 || currentText[i - 1] == ' ');
			if (c == '\n' || (wordStart && pixelLineWidth > 0 && x > 0 && x + WordWidth(i) - characterSpacing > pixelLineWidth))
			{
				x = 0;
				line++;
			}
			characterPositions[i] = new Vector3(x, -line * lineHeight - GlyphHeight(), 0f);
			if (c == '\n')
			{
				continue;
			}
			if (numSpritesUsed == srGlyphs.Count)
			{
				GameObject glyph = new GameObject("Glyph");
				glyph.transform.parent = transform;
				glyph.layer = gameObject.layer;
				srGlyphs.Add(glyph.AddComponent<SpriteRenderer>());
			}
			SpriteRenderer sr = srGlyphs[numSpritesUsed++];
			sr.sprite = GlyphSprite(c);
			sr.transform.localPosition = characterPositions[i];
			sr.gameObject.SetActive(true);
			x += GlyphWidth(c);
			if (c != ' ' && x - characterSpacing > numPixelsWide)
			{
				numPixelsWide = x - characterSpacing;
			}
		}
		characterPositions[currentText.Length] = new Vector3(x, -line * lineHeight - GlyphHeight(), 0f);
		numPixelsBelowOrigin = (currentText.Length > 0) ? -line * lineHeight - GlyphHeight() : 0;
		for (int i = numSpritesUsed; i < srGlyphs.Count; i++)
		{
			srGlyphs[i].gameObject.SetActive(false);
		}
	}
}
