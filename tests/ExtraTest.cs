using System.Text;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>The Extra dungeon, open once heroNum reaches 100: stage 1 starts at hero row 0, 90 s a hero, its own hi-score.</summary>
	public class ExtraTest
	{
		[Fact]
		public void ExtraShowsAtHeroNum100_Stage1PlaysRow0_ItsHeroHas90Seconds_ScoreExtraIsSaved()
		{
			// logos skipped, Extra (the middle button, there only when unlocked), stage 1; taps beside the board turn the
			// messages' pages (and at last leave the result); two digs on the top row once play has begun (only the
			// next block falls in), far too little to beat the first hero (30 HP), so its time runs out
			var script = new StringBuilder("60 down 640 360\n62 up 640 360\n150 down 640 640\n152 up 640 640\n"
				+ "220 down 320 168\n222 up 320 168\n");
			for (int f = 300; f < 3800; f += 10)
			{
				int x = f == 840 ? 464 : f == 900 ? 1136 : 200, y = x == 200 ? 600 : 182;
				script.Append($"{f} down {x} {y}\n{f + 2} up {x} {y}\n");
			}
			var game = new Game();
			game.WithSave(s => { s.heroNum = 100; s.training = 1; }).Run(script + "3900 exit\n");

			// Extra's submenu speaks with the daughter's voice, under the night map's music
			Assert.InRange(game.FrameOf("_musume.wav"), 153, 220);
			Assert.InRange(game.FrameOf("bgm /Application/SoundData/bgm/03_WorldMap2"), 63, 150);
			Assert.InRange(game.FrameOf("scene GameScene"), 223, 300);
			// row 0's hero (voice A) comes; its table time is 1 minute, Extra gives 90 s: the time runs out 90 s after its
			// start voice, at 30 frames a second or a little less, and it finds the maou
			int hero = game.FrameOf("/hero/se214_heroA_skill2");
			Assert.InRange(hero, game.FrameOf("bgm /Application/SoundData/bgm/04_Area1-1"), 900);
			Assert.InRange(game.FrameOf("se193_mtk_dig"), 840, 910);
			int over = game.FrameOf("bgm /Application/SoundData/bgm/19_GameOver");
			Assert.InRange(over - hero, 2000, 2800);
			Assert.Equal(over, game.FrameOf("/hero/se215_heroA_find"));
			Assert.Contains("GameOver!", game.Output);
			Assert.True(game.Output.LastIndexOf("scene ModeSelectScene") > game.Output.IndexOf("bgm /Application/SoundData/bgm/19_GameOver"));

			var save = game.Save;
			Assert.Equal(100, save.heroNum);
			Assert.True(save.score_extra > 0);
			Assert.Equal(0u, save.score_normal);
		}
	}
}
