using Xunit;

namespace Mellavia.Tests
{
	/// <summary>Logos, save check and creation, title, and the save read back by the next run.</summary>
	public class BootTest
	{
		const string SkipLogos = "60 down 640 360\n62 up 640 360\n";

		[Fact]
		public void FirstRunCreatesTheSaveAndTheTitleStartsTutorial1_NextRunLoadsIt()
		{
			var game = new Game();
			game.Run(SkipLogos + "120 down 646 452\n122 up 646 452\n220 down 640 360\n222 up 640 360\n330 exit\n");
			Assert.Equal(1, game.FrameOf("scene LogoScene"));
			Assert.InRange(game.FrameOf("scene FileScene"), 2, 119);
			Assert.InRange(game.FrameOf("scene TitleScene"), 123, 219);
			Assert.InRange(game.FrameOf("scene GameScene"), 223, 330);
			Assert.Equal(0, game.Save.training);

			// no dialog this time: the save is read, and training 0 leads to the title again
			game.Run(SkipLogos + "150 exit\n");
			Assert.InRange(game.FrameOf("scene TitleScene"), 63, 150);
			Assert.DoesNotContain("Could not find file", game.Output);

			game.WithSave(s => s.training = 1).Run(SkipLogos + "150 exit\n");
			Assert.InRange(game.FrameOf("scene ModeSelectScene"), 63, 150);
			Assert.Equal(-1, game.FrameOf("scene TitleScene"));
		}
	}
}
