using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>Tutorials 1-3: each plays its lessons to the clear, goes back to mode select and raises training.</summary>
	public class TutorialTest
	{
		const string SkipLogos = "60 down 640 360\n62 up 640 360\n";
		const string ClearMusic = "bgm /Application/SoundData/bgm/23_StageClear";

		/// <summary>
		/// A tap every 8 frames from 'from' to 'to': beside the board (turns a message's page), then in turn the blocks
		/// (column, row) the lessons make glow; column -i drags column i's block one column to the right.
		/// </summary>
		static string Lessons(int from, int to, params (int i, int j)[] blocks)
		{
			var script = new StringBuilder();
			for (int f = from, k = 0; f + 8 < to; f += 8, k++)
			{
				int n = k % (blocks.Length + 1), i = n == 0 ? 0 : blocks[n - 1].i;
				int x = n == 0 ? 1250 : 464 + 112 * Math.Abs(i), y = n == 0 ? 500 : 630 - 112 * blocks[n - 1].j;
				script.Append($"{f} down {x} {y}\n");
				if (i < 0) for (int m = 1; m <= 4; m++) script.Append($"{f + m} move {x + 28 * m} {y}\n");
				script.Append($"{f + (i < 0 ? 6 : 2)} up {x + (i < 0 ? 112 : 0)} {y}\n");
			}
			return script + $"{to} exit\n";
		}

		static void AssertCleared(Game game, int start, string lastStep, int training)
		{
			Assert.InRange(game.FrameOf("scene GameScene"), start, start + 80);
			Assert.Contains(lastStep + "\n", game.Output);
			Assert.Contains("Clear!", game.Output);
			// back to mode select after the clear
			var back = game.Output.Split('\n').Last(line => line.Contains("] scene ModeSelectScene"));
			Assert.InRange(game.FrameOf(ClearMusic), game.FrameOf("scene GameScene"), int.Parse(back[7..back.IndexOf(']')]));
			Assert.Equal(training, game.Save.training);
		}

		/// <summary>The monsters born, in order, by their birth sounds.</summary>
		static string[] Born(Game game)
		{
			return Regex.Matches(game.Output, @"se /Application/SoundData/monster/se\d+_(\w+)_born").Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void Tutorial1_FromTheTitleOnAFirstRun_RaisesTrainingTo1_ThenTrainingOffersIt()
		{
			// first run: the save dialog's OK, the title's touch, then the lessons: dig (2,2), then (2,1), then free play
			var game = new Game();
			game.Run(SkipLogos + "120 down 646 452\n122 up 646 452\n220 down 640 360\n222 up 640 360\n"
				+ Lessons(300, 1560, (2, 2), (2, 1)));
			AssertCleared(game, 223, "Tutorial:5", 1);
			Assert.Equal("koke", Born(game).First());	// the guided line of moss

			// with that save: Training, tutorial 1
			game.Run(SkipLogos + "200 down 1160 680\n202 up 1160 680\n260 down 260 148\n262 up 260 148\n" + Lessons(300, 500));
			Assert.InRange(game.FrameOf("scene GameScene"), 263, 340);
			Assert.Contains("Tutorial:1\n", game.Output);
			Assert.Equal(1, game.Save.training);
		}

		[Fact]
		public void Tutorial2_FromTraining_RunsItsTwelveSteps_RaisesTrainingTo2()
		{
			// training 1: tutorial 3 is still locked (the first tap starts nothing), tutorial 2 is open
			var game = new Game();
			game.WithSave(s => s.training = 1).Run(SkipLogos + "200 down 1160 680\n202 up 1160 680\n"
				+ "260 down 1020 148\n262 up 1020 148\n300 down 640 148\n302 up 640 148\n"
				+ Lessons(370, 2160, (3, 2), (3, 3), (4, 3), (4, 2), (4, 1)));
			AssertCleared(game, 303, "Tutorial:12", 2);
			// each lesson's line makes its monster, and its stopped block evolves into the next lesson's line
			Assert.Equal(new[] { "koke", "bug", "tokage", "demon", "dragon" }, Born(game));
		}

		[Fact]
		public void Tutorial3_FromTraining_TapThenSlide_RaisesTrainingTo3()
		{
			// dig (1,1); dig (2,0) and slide (1,0) into its place; then free play
			var game = new Game();
			game.WithSave(s => s.training = 2).Run(SkipLogos + "200 down 1160 680\n202 up 1160 680\n"
				+ "260 down 1020 148\n262 up 1020 148\n" + Lessons(330, 1560, (1, 1), (2, 0), (-1, 0)));
			AssertCleared(game, 263, "Tutorial:5", 3);
			// the dig's line evolves a block into a lizard, and the slide lines it up with two more
			Assert.Equal(new[] { "bug", "tokage" }, Born(game).Take(2));
		}
	}
}
