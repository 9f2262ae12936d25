using System.Text;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>Job 6: the Extra dungeon, open once heroNum reaches 100: heroes from row 0 on, 90 s each, its own hi-score.</summary>
	public class ExtraTest
	{
		static List<int> Frames(Game game, Func<string, bool> match)
		{
			return game.Output.Split('\n').Where(l => l.StartsWith("[frame ") && match(l))
				.Select(l => int.Parse(l[7..l.IndexOf(']')])).ToList();
		}

		[Fact]
		public void ExtraShowsAtHeroNum100_Stage1PlaysRow0On_EachHeroHas90Seconds_ScoreExtraIsSaved()
		{
			// logos skipped, Extra (the middle button, there only when unlocked), stage 1; digs on the board's rows 1-2
			// till a hero or more fall, then taps beside the board only (they turn the messages' pages and leave the
			// result), so the last hero's time runs out
			var script = new StringBuilder("60 down 640 360\n62 up 640 360\n150 down 640 640\n152 up 640 640\n"
				+ "220 down 320 168\n222 up 320 168\n");
			for (int f = 300, k = 0; f < 1000; f += 8, k++)
			{
				int x = 464 + 112 * (k * 3 % 7), y = 630 - 112 * (1 + k / 7 % 2);
				script.Append($"{f} down {x} {y}\n{f + 2} up {x} {y}\n");
			}
			for (int f = 1010; f < 4200; f += 10) script.Append($"{f} down 200 600\n{f + 2} up 200 600\n");
			var game = new Game();
			game.WithSave(s => { s.heroNum = 100; s.training = 1; }).Run(script + "4300 exit\n");

			// Extra's submenu speaks with the daughter's voice, under the night map's music
			Assert.InRange(Frames(game, l => l.Contains("_musume.wav")).First(), 153, 220);
			Assert.InRange(game.FrameOf("bgm /Application/SoundData/bgm/03_WorldMap2"), 63, 150);
			int start = game.FrameOf("scene GameScene");
			Assert.InRange(start, 223, 300);
			// row 0's hero (voice A) comes first
			int play = game.FrameOf("bgm /Application/SoundData/bgm/04_Area1-1");
			Assert.InRange(game.FrameOf("/hero/se214_heroA_skill2"), play, 1000);

			// a hero fell, so the next row came; the time runs out 90 s after the last hero came (its walk in is about
			// 4 s), though row 0 gives 1 minute and the rows after it 2: at 30 frames a second or a little less
			var save = game.Save;
			Assert.True(save.heroNum > 100, game.Output);
			int over = game.FrameOf("bgm /Application/SoundData/bgm/19_GameOver");
			int fell = Frames(game, l => l.Contains("/hero/") && l.Contains("_die.wav")).Last();
			Assert.InRange(over - fell, 2300, 3100);
			Assert.Contains("GameOver!", game.Output);
			Assert.True(Frames(game, l => l.Contains("scene ModeSelectScene")).Last() > over);
			Assert.True(save.score_extra > 0);
			Assert.Equal(0u, save.score_normal);
		}
	}
}
