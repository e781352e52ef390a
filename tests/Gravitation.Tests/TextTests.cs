using Gravitation.Example;
using UnityEngine;
using Xunit;

namespace Gravitation.Tests
{
	// PixelText with the example's font: glyphs 5 wide and 7 high, button glyphs 9 wide, spaced by 1
	public class TextTests
	{
		static PixelText NewText(Game game)
		{
			game.Run("wait 1");
			return Art.Add<PixelText>(null, "text", 10f, 20f);
		}

		[Fact]
		public void TextIsLaidOutByGlyphWidthsAndWrappedAtTheLineWidth()
		{
			using Game game = new Game();
			PixelText text = NewText(game);
			text.SetText("∫ab");
			Assert.Equal(9 + 1 + 5 + 1 + 5, text.numPixelsWide);
			Assert.Equal(-7, text.numPixelsBelowOrigin);
			Assert.Equal(new Vector3(26f, 13f, 0f), text.GetCharacterPosition(2));
			text.pixelLineWidth = 20;
			text.SetText("aaa bbb");
			Assert.Equal(17, text.numPixelsWide);
			Assert.Equal(-17, text.numPixelsBelowOrigin);
			Assert.Equal(6, text.numSpritesUsed - 1);
			text.SetText("a\nb");
			Assert.Equal(-17, text.numPixelsBelowOrigin);
			text.SetText(null);
			Assert.Equal(0, text.numSpritesUsed);
		}

		[Fact]
		public void EditingKeepsWithinMaxCharsAndCyclesThroughPrintableCharacters()
		{
			using Game game = new Game();
			PixelText text = NewText(game);
			text.maxChars = 5;
			text.SetText("abc");
			text.InsertString("XYZ", 1);
			Assert.Equal("aXYZb", text.text);
			text.CycleCharacter(5, true);
			Assert.Equal("aXYZb", text.text);
			text.DeleteCharacter(5);
			text.DeleteCharacter(0);
			Assert.Equal("XYZb", text.text);
			text.CycleCharacter(4, true);
			Assert.Equal("XYZbA", text.text);
			text.CycleCharacter(0, false);
			text.CycleCharacter(4, false);
			Assert.Equal("WYZb ", text.text);
			text.CycleCharacter(4, false);
			Assert.Equal("WYZb~", text.text);
		}

		[Theory]
		[InlineData(0, "0:00.00")]
		[InlineData(3599, "0:59.98")]
		[InlineData(60 * 3700 + 30, "61:40.50")]
		[InlineData(int.MaxValue, "")]
		public void TimesShowMinutesSecondsAndHundredths(int frames, string shown)
		{
			using Game game = new Game();
			game.Run("wait 1");
			TimeOSD time = Art.Add<TimeOSD>(null, "time");
			time.SetTime(frames);
			Assert.Equal(shown, time.text);
		}
	}
}
