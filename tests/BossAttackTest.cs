using System.Text;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>Boss attack from mode select, its intro and fight, and the best score and time saved on a clear.</summary>
	public class BossAttackTest
	{
		[Fact]
		public void Boss1OpensWithTenHeroes_IntroAndFightRun_AClearSavesScoreAndTime()
		{
			// logos skipped, Boss, boss 1; then taps on the board's rows 1-2 (no menu button sits there) until well
			// after the clear, as the board is random
			var script = new StringBuilder("60 down 640 360\n62 up 640 360\n150 down 790 640\n152 up 790 640\n"
				+ "220 down 320 148\n222 up 320 148\n");
			for (int f = 300, k = 0; f < 2200; f += 8, k++)
			{
				int x = 464 + 112 * (k * 3 % 7), y = 630 - 112 * (1 + k / 7 % 2);
				script.Append($"{f} down {x} {y}\n{f + 2} up {x} {y}\n");
			}
			var game = new Game();
			game.WithSave(s => { s.heroNum = 10; s.training = 1; }).Run(script + "2300 exit\n");

			int start = game.FrameOf("scene GameScene");
			Assert.InRange(start, 223, 300);
			Assert.InRange(game.FrameOf("bgm /Application/SoundData/bgm/11_ExStageStart"), start, start + 10);
			int fight = game.FrameOf("bgm /Application/SoundData/bgm/04_Area1-1");
			Assert.InRange(fight, start + 100, start + 600);
			int clear = game.FrameOf("bgm /Application/SoundData/bgm/23_StageClear");
			Assert.InRange(clear, fight + 1, 1900);
			Assert.Contains("Clear!", game.Output);
			// back to mode select after the clear, and no other game started by the later taps
			int back = game.Output.LastIndexOf("scene ModeSelectScene");
			Assert.True(back > game.Output.IndexOf("bgm /Application/SoundData/bgm/23_StageClear"), game.Output);
			Assert.Equal(game.Output.IndexOf("scene GameScene"), game.Output.LastIndexOf("scene GameScene"));

			var save = game.Save;
			Assert.True(save.score_boss[0] > 0);
			// the count-up timer: the fight's time in ms, within the frames it lasted (at 10 frames a second or more)
			Assert.InRange(save.time_boss[0], 500f, (clear - fight) * 100f);
			Assert.Equal(0u, save.score_boss[1]);
			Assert.Equal(0f, save.time_boss[1]);
		}
	}
}
