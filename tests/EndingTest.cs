using System.Text;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>The ending after the last hero of a Normal run (stage 10's boss), which sets isOpen.</summary>
	public class EndingTest
	{
		[Fact]
		public void Stage10PlayedThroughItsBossReachesTheEnding_IsOpenIsSaved()
		{
			// logos skipped, Normal, stage 10 (open at heroNum 90); then taps on the board's row 1 until well after the
			// ending (they dig, turn the messages' pages; back in the stage list no item lies there)
			var script = new StringBuilder("60 down 640 360\n62 up 640 360\n150 down 490 640\n152 up 490 640\n"
				+ "220 down 960 404\n222 up 960 404\n");
			for (int f = 300, k = 0; f < 4200; f += 8, k++)
			{
				int x = 464 + 112 * (k * 3 % 7);
				script.Append($"{f} down {x} 518\n{f + 2} up {x} 518\n");
			}
			var game = new Game();
			game.WithSave(s => { s.heroNum = 90; s.training = 1; }).Run(script + "4300 exit\n");

			int start = game.FrameOf("scene GameScene");
			Assert.InRange(start, 223, 300);
			Assert.InRange(game.FrameOf("bgm /Application/SoundData/bgm/09_Area3-2"), start + 100, start + 600);
			// the boss (row 99) comes after its warning, and its fall plays the area clear
			int boss = game.FrameOf("bgm /Application/SoundData/bgm/16_BossInvade");
			Assert.True(boss > game.FrameOf("bgm /Application/SoundData/bgm/13_YushaRush"));
			int clear = game.FrameOf("bgm /Application/SoundData/bgm/18_AreaClear");
			Assert.True(clear > boss, game.Output);
			Assert.Contains("Clear!", game.Output);
			Assert.DoesNotContain("GameOver!", game.Output);
			// the ending's music, then back to mode select; no other game was started
			int ending = game.FrameOf("bgm /Application/SoundData/bgm/23_StageClear");
			Assert.True(ending > clear);
			int back = game.Output.LastIndexOf("scene ModeSelectScene");
			Assert.True(back > game.Output.IndexOf("bgm /Application/SoundData/bgm/23_StageClear"), game.Output);
			Assert.Equal(game.Output.IndexOf("scene GameScene"), game.Output.LastIndexOf("scene GameScene"));

			var save = game.Save;
			Assert.True(save.isOpen);
			Assert.Equal(100, save.heroNum);
			Assert.True(save.score_normal > 0);
		}
	}
}
