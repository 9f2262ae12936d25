/*
 * Maps the menu state to UI scenes: GetNextScene builds a new scene for CurrentMenu, and the typed
 * properties read back the current scene. The constructor stores the instance in g_Menu, starts at
 * MAX with LOGO queued as the next menu, and loads the sound effects that Dispose releases.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public class GameMenu : Menu<GameMenu.MenuType>
	{
		/// <summary>
		/// Each getter returns null when the current scene is of another type; the setters discard
		/// the value.
		/// </summary>
		public TestScene TestScene
		{
			get { return UISystem.CurrentScene as TestScene;; }
			set {}
		}
		public LogoScene LogoScene
		{
			get { return UISystem.CurrentScene as LogoScene; }
			set {}
		}
		public TitleScene TitleScene
		{
			get { return UISystem.CurrentScene as TitleScene;; }
			set {}
		}
		public FileScene FileScene
		{
			get { return UISystem.CurrentScene as FileScene;; }
			set {}
		}
		public ModeSelectScene ModeSelectScene
		{
			get { return UISystem.CurrentScene as ModeSelectScene;; }
			set {}
		}
		public GameScene GameScene
		{
			get { return UISystem.CurrentScene as GameScene;; }
			set {}
		}

		public enum MenuType
		{
			TEST = 0,
			LOGO,
			TITLE,
			FILE,
			MODESELECT,
			GAME,
			MAX
		}

		/// <summary>
		/// Integer copies of the MenuType values; for example, MENU_FILE equals (int)MenuType.FILE,
		/// which is 3.
		/// </summary>
		public const	int		MENU_TEST		= 0;
		public const 	int		MENU_LOGO		= 1;
		public const 	int		MENU_TITLE		= 2;
		public const 	int		MENU_FILE		= 3;
		public const 	int		MENU_MODESELECT	= 4;
		public const 	int		MENU_GAME		= 5;
		public const 	int		MENU_MAX		= 6;

		public static GameMenu g_Menu;

		public GameMenu() : base()
		{
          CurrentMenu = MenuType.MAX;
			NextMenu = MenuType.LOGO;

			g_Menu = this;
			SystemSoundEffect.Load();
			MessageSoundEffect.Load();
		}
	
		public override void Dispose()
		{
           base.Dispose();
			MessageSoundEffect.Dispose();
			SystemSoundEffect.Dispose();
		}

		public override Sce.PlayStation.HighLevel.UI.Scene GetNextScene()
		{
			// Fade.Dispose runs on every call, even when no scene is returned.
			Fade.Dispose();

			if ( CurrentMenu == MenuType.LOGO )
			{
				return new LogoScene();
			}
			else if ( CurrentMenu == MenuType.TITLE )
			{
				return new TitleScene( this );
			}
			else if ( CurrentMenu == MenuType.FILE )
			{
				return new FileScene();
			}
			else if ( CurrentMenu == MenuType.MODESELECT )
			{
				return new ModeSelectScene( this );
			}
			else if ( CurrentMenu == MenuType.GAME )
			{
				return new GameScene( this );
			}
			else if ( CurrentMenu == MenuType.TEST )
			{
				return new TestScene( this );
			}

			// MAX, or any value not matched above, yields no scene.
			return null;
		}
	}
}
