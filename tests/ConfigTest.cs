using System.Text;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>Config's BGM off stops the music and is saved; the mirror setting moves the board.</summary>
	public class ConfigTest
	{
		[Fact]
		public void BgmOffStopsTheMusicAndIsSaved_MirrorMovesTheBoardToTheLeft()
		{
			// Config, BGM off, mirror on, Back, Normal, stage 1; then taps on the mirrored board's left columns
			// (x < 408, left of where the board is unmirrored) until well after the intro
			var script = new StringBuilder("60 down 640 360\n62 up 640 360\n160 down 120 680\n162 up 120 680\n"
				+ "260 down 320 300\n262 up 320 300\n300 down 960 300\n302 up 960 300\n340 down 90 640\n342 up 90 640\n"
				+ "420 down 490 640\n422 up 490 640\n520 down 320 168\n522 up 320 168\n");
			for (int f = 600, k = 0; f < 1600; f += 6, k++)
			{
				int x = 88 + 112 * (k % 3), y = 630 - 112 * (k / 3 % 2);
				script.Append($"{f} down {x} {y}\n{f + 2} up {x} {y}\n");
			}
			var game = new Game();
			game.WithSave(s => s.training = 1).Run(script + "1650 exit\n");

			// the menu's music, then none: not even the stage's start music once the game is on
			Assert.InRange(game.FrameOf("bgm /Application/SoundData/bgm/02_WorldMap1"), 63, 160);
			Assert.Single(game.Output.Split('\n'), line => line.Contains("] bgm "));
			int start = game.FrameOf("scene GameScene");
			Assert.InRange(start, 523, 600);
			Assert.InRange(game.FrameOf("se /Application/SoundData/puzzle/se193_mtk_dig"), start, 1600);
			var save = game.Save;
			Assert.False(save.bgm);
			Assert.True(save.mirror);
		}
	}
}
