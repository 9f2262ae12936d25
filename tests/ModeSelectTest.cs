using System.Text.RegularExpressions;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>Mode select's submenus open and Back returns; a locked stage or boss does nothing.</summary>
	public class ModeSelectTest
	{
		[Fact]
		public void NormalBossConfigTrainingOpenAndBackReturns_LockedItemsDoNothing()
		{
			// heroNum 10: stages 1-2 and boss 1 open, stage 3 and boss 2 locked
			var game = new Game();
			game.WithSave(s => { s.heroNum = 10; s.training = 1; }).Run("60 down 640 360\n62 up 640 360\n"
				+ "160 down 490 640\n162 up 490 640\n260 down 640 168\n262 up 640 168\n300 down 90 640\n302 up 90 640\n"
				+ "380 down 790 640\n382 up 790 640\n480 down 480 148\n482 up 480 148\n520 down 90 640\n522 up 90 640\n"
				+ "600 down 120 680\n602 up 120 680\n700 down 90 640\n702 up 90 640\n"
				+ "780 down 1160 680\n782 up 1160 680\n880 down 90 640\n882 up 90 640\n"
				+ "960 down 490 640\n962 up 490 640\n1060 down 480 168\n1062 up 480 168\n1150 exit\n");

			// the menu's sounds: a mode button's OK sounds only on the main menu, Back's cancel only in a submenu (it
			// lies below the screen otherwise); the locked taps sound nothing and start nothing; stage 2 starts a game
			var sounds = Regex.Matches(game.Output, @"se /Application/SoundData/system/(se\d+_\w+)\.wav").Select(m => m.Groups[1].Value);
			Assert.Equal(new[] { "se208_menu_ok", "se209_menu_cancel", "se208_menu_ok", "se209_menu_cancel",
				"se208_menu_ok", "se209_menu_cancel", "se208_menu_ok", "se209_menu_cancel", "se208_menu_ok", "se521_wipe" }, sounds);
			Assert.InRange(game.FrameOf("se521_wipe"), 1062, 1070);
			Assert.InRange(game.FrameOf("scene GameScene"), 1063, 1150);
		}
	}
}
