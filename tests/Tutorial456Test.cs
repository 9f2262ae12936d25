using System.Text;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>Tutorials 4-6: each, chosen from Training, plays its lessons to the clear, goes back to mode select and raises training.</summary>
	public class Tutorial456Test
	{
		const string SkipLogos = "60 down 640 360\n62 up 640 360\n";

		/// <summary>Block (column i, row j), its tap moved by dy (rows 2-3 keep clear of the Training items shown after the clear).</summary>
		static (int x, int y, bool slide) At(int i, int j, int dy = 0, bool slide = false)
		{
			return (464 + 112 * i, 630 - 112 * j + dy, slide);
		}

		/// <summary>
		/// Opens Training and chooses the item at (itemX, 360); then a tap every 6 frames until 'to', by turns beside the
		/// board (turns a message's page) and on the blocks the lessons make glow; a slide drags its block one column right.
		/// </summary>
		static string Play(int itemX, int to, params (int x, int y, bool slide)[] blocks)
		{
			var script = new StringBuilder(SkipLogos + $"150 down 1160 680\n152 up 1160 680\n220 down {itemX} 360\n222 up {itemX} 360\n");
			for (int f = 260, k = 0; f + 8 < to; f += 6, k++)
			{
				int n = k % (blocks.Length + 1);
				var (x, y, slide) = n == 0 ? (200, 470, false) : blocks[n - 1];
				script.Append($"{f} down {x} {y}\n");
				if (slide) { script.Append($"{f + 2} move {x + 20} {y}\n{f + 4} move {x + 60} {y}\n"); f += 4; }
				script.Append($"{f + 2} up {x + (slide ? 60 : 0)} {y}\n");
			}
			return script + $"{to} exit\n";
		}

		static void AssertCleared(Game game, string lastStep, int training)
		{
			int start = game.FrameOf("scene GameScene");
			Assert.InRange(start, 223, 300);
			Assert.Contains(lastStep + "\n", game.Output);
			Assert.Contains("Clear!", game.Output);
			// the clear music, then back to mode select
			int clear = game.FrameOf("bgm /Application/SoundData/bgm/23_StageClear");
			var back = game.Output.Split('\n').Last(line => line.Contains("] scene ModeSelectScene"));
			Assert.InRange(clear, start, int.Parse(back[7..back.IndexOf(']')]));
			Assert.Equal(training, game.Save.training);
		}

		[Fact]
		public void Tutorial4_FromTraining_DigsForACombo_ThenTenTouches_RaisesTrainingTo4()
		{
			// dig (3,3); then (1,1), whose column waits, and (5,2) while it shakes; then free play
			var game = new Game();
			game.WithSave(s => s.training = 3).Run(Play(260, 1500, At(3, 3, -44), At(1, 1), At(5, 2, 34)));
			AssertCleared(game, "Tutorial:7", 4);
		}

		[Fact]
		public void Tutorial5_FromTraining_DigsTheNutritiousBlocks_RaisesTrainingTo5()
		{
			// the nutritious blocks of levels 1-5 glow in turn at (1,2), (5,2) and (3,2)
			var game = new Game();
			game.WithSave(s => s.training = 4).Run(Play(640, 1500, At(1, 2, 34), At(5, 2, 34), At(3, 2, 34)));
			AssertCleared(game, "Tutorial:10", 5);
		}

		[Fact]
		public void Tutorial6_FromTraining_LessonsThenTheHeroOfRow0IsKilled_RaisesTrainingTo6()
		{
			// (4,0), (5,0) twice and (3,1) bring the hero's attack; (2,0), (1,0), the slide of (0,0), (3,0) twice and
			// (6,2) deal with its obstructive blocks; then the battle
			var game = new Game();
			game.WithSave(s => s.training = 5).Run(Play(1020, 2900,
				At(4, 0), At(5, 0), At(3, 1), At(2, 0), At(1, 0), At(0, 0, 0, true), At(3, 0), At(6, 2, 34)));
			AssertCleared(game, "Tutorial:18", 6);
			Assert.Contains("Hero is dead...", game.Output);
		}
	}
}
