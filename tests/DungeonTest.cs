using System.Text;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>The Normal dungeon (a hero beaten), the result screen after a game over, and pause.</summary>
	public class DungeonTest
	{
		// logos skipped, Normal, stage 1; the intro runs out by itself, the maou's messages then wait for touches
		const string ToStage1 = "60 down 640 360\n62 up 640 360\n150 down 490 640\n152 up 490 640\n200 down 320 168\n202 up 320 168\n";
		const string Dig = "se /Application/SoundData/puzzle/se193_mtk_dig";

		/// <summary>Taps every block of the board in turn (the board is random), one tap each step frames.</summary>
		static string DigAll(int from, int to, int step)
		{
			var script = new StringBuilder();
			for (int f = from, k = 0; f < to; f += step, k++) script.Append(Tap(f, 464 + 112 * (k % 7), 630 - 112 * (k * 3 % 5)));
			return script.ToString();
		}

		static string Tap(int f, int x, int y) { return $"{f} down {x} {y}\n{f + 2} up {x} {y}\n"; }

		[Fact]
		public void Stage1PlaysFromTheIntro_DiggingBeatsAHero_HeroNumAndScoreAreSaved()
		{
			// digs (the taps also turn the messages' pages) until well after the first hero (30 HP) falls, then pause
			// and Title (tried again each second, as the next hero may be arriving) to leave with the score saved
			var script = new StringBuilder(ToStage1 + DigAll(450, 1400, 6));
			for (int f = 1430; f < 2000; f += 30) script.Append(Tap(f, 64, 64) + Tap(f + 15, 794, 330));
			var game = new Game();
			game.WithSave(s => s.training = 1).Run(script + "2100 exit\n");

			int start = game.FrameOf("scene GameScene");
			Assert.InRange(start, 203, 300);
			Assert.InRange(game.FrameOf("bgm /Application/SoundData/bgm/10_StageStart"), start, start + 10);
			int play = game.FrameOf("bgm /Application/SoundData/bgm/04_Area1-1");
			Assert.InRange(play, start + 100, 700);
			Assert.InRange(game.FrameOf(Dig), play, 1400);
			Assert.Contains("Hero is dead...", game.Output);
			Assert.True(game.Frames("scene ModeSelectScene").Last() > 1430, game.Output);

			var save = game.Save;
			Assert.True(save.heroNum >= 1, game.Output);
			Assert.True(save.score_normal > 0);
		}

		[Fact]
		public void AGameOverShowsTheResult_ItCountsUp_ATouchLeavesForModeSelect()
		{
			// taps beside the board only (they turn the messages' pages, and at last leave the result): no dig, so the
			// first hero's minute runs out
			var script = new StringBuilder(ToStage1);
			for (int f = 450; f < 3050; f += 10) script.Append(Tap(f, 200, 600));
			var game = new Game();
			game.WithSave(s => s.training = 1).Run(script + "3150 exit\n");

			int play = game.FrameOf("bgm /Application/SoundData/bgm/04_Area1-1");
			int over = game.FrameOf("bgm /Application/SoundData/bgm/19_GameOver");
			// the hero's walk in and a minute of play, at 30 frames a second or a little less
			Assert.InRange(over, play + 1200, play + 2400);
			int count = game.FrameOf("se /Application/SoundData/puzzle/se202_result_count");
			Assert.InRange(count, over + 1, 3050);
			int total = game.FrameOf("se /Application/SoundData/puzzle/se204_result_total");
			Assert.True(total > count);
			Assert.Contains("GameOver!", game.Output);
			Assert.InRange(game.Frames("scene ModeSelectScene").Last(), total + 1, 3150);
		}

		[Fact]
		public void PauseStopsPlay_ResumeGoesOn_TitleReturnsToModeSelectAndSaves()
		{
			// taps on the pause button (they turn the messages' pages till play starts and takes one), taps on the
			// board's columns beside the pause menu while paused, Resume, three digs, then pause and Title (tried
			// again each second, as a hero may have fallen)
			var script = new StringBuilder(ToStage1);
			for (int f = 450; f < 1000; f += 8) script.Append(Tap(f, 64, 64));
			for (int f = 1050, k = 0; f < 1200; f += 10, k++) script.Append(Tap(f, new[] { 464, 576, 1024, 1136 }[k % 4], 630 - 112 * (k % 5)));
			script.Append(Tap(1230, 794, 490) + Tap(1260, 464, 630) + Tap(1270, 576, 518) + Tap(1280, 1136, 406));
			for (int f = 1320; f < 1800; f += 30) script.Append(Tap(f, 64, 64) + Tap(f + 15, 794, 330));
			var game = new Game();
			game.WithSave(s => s.training = 1).Run(script + "1900 exit\n");

			int pause = game.FrameOf("se206_pause");
			Assert.InRange(pause, 450, 1000);
			var digs = game.Frames(Dig);
			Assert.DoesNotContain(digs, f => f < 1230);
			Assert.Contains(digs, f => f > 1260 && f < 1320);
			Assert.True(game.Frames("se206_pause").Count >= 2);
			Assert.InRange(game.Frames("scene ModeSelectScene").Last(), 1336, 1900);
			Assert.True(game.Save.score_normal > 0);
		}
	}
}
