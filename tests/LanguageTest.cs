using Xunit;

namespace Mellavia.Tests
{
	/// <summary>LANG=ja_JP picks the Japanese strings and font table, anything else the English ones.</summary>
	public class LanguageTest
	{
		[Theory]
		[InlineData("ja_JP.UTF-8", "dialog セーブデータを作成します。")]
		[InlineData("en_US.UTF-8", "dialog This will create new saved data.")]
		public void TheLanguagePicksTheStringsAndTheFontTable(string lang, string dialog)
		{
			// first run, logos skipped: the create-save dialog in the language's strings
			var game = new Game();
			game.Run("60 down 640 360\n62 up 640 360\n150 exit\n", lang);
			Assert.InRange(game.FrameOf(dialog), 60, 150);

			// the Normal submenu's message is typed out through the font table; a glyph missing from it throws
			// (the Japanese message holds 倒, only in mellavia_font; the English one lower case, only in
			// mellavia_font_en), so a clean exit shows the language's table
			game.WithSave(s => s.training = 1).Run("60 down 640 360\n62 up 640 360\n160 down 490 640\n162 up 490 640\n330 exit\n", lang);
			Assert.InRange(game.FrameOf("se /Application/SoundData/message/"), 163, 240);
			Assert.DoesNotContain("Exception", game.Output);
		}
	}
}
