/*
 * Hosts mode selection. The constructor switches to the HD 2D resolution, loads the font, adds a
 * ModeSelectMenu task under the given parent, and places a busy indicator and a fader image on the
 * UI root. OnUpdate steps Init through its states: fade in, wait, and show the busy indicator
 * while the menu loads. Once the menu task reaches Finish, it fades out and sets the play globals
 * from ModeSelectMenu.Mode, then after the fade it picks the next menu and saves. This scene only
 * polls the menu's Phase and IsLoading.
 */
using System;
using Sce.PlayStation.HighLevel.UI;
using Mellavia;

namespace Mellavia
{
	// Class representing the "ModeSelect" scene.
	public class ModeSelectScene : Sce.PlayStation.HighLevel.UI.Scene, IMenuScene, IDisposable
	{


		Sce.PlayStation.HighLevel.UI.BusyIndicator BusyIndicator_1;

	
		private  void InitializeWidget()
		{
			this.InitializeWidget (Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal);
		}
	    
	    
		private  void InitializeWidget( Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
		
			this.BusyIndicator_1 = new Sce.PlayStation.HighLevel.UI.BusyIndicator ();
		
			this.BusyIndicator_1.Name = "BusyIndicator_1";
		
		
			this.RootWidget.AddChildLast (this.BusyIndicator_1);
		
		    
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
	
	    
		public void SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			 switch(orientation)
			{
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
				this.DesignWidth = 720.0f;
				this.DesignHeight = 1280.0f;
			
				// In landscape, 616+24 and 336+24 put the indicator's centre at 640,360 on the
				// 1280x720 design.
				this.BusyIndicator_1.SetPosition(524.0f, 330.0f);
				this.BusyIndicator_1.SetSize(48.0f, 48.0f);
				this.BusyIndicator_1.Anchors = (Sce.PlayStation.HighLevel.UI.Anchors.Height | Sce.PlayStation.HighLevel.UI.Anchors.Width);
				this.BusyIndicator_1.Visible = true;
			
			break;
			default:
				this.DesignWidth = 1280.0f;
				this.DesignHeight = 720.0f;
			
				this.BusyIndicator_1.SetPosition(616.0f, 336.0f);
				this.BusyIndicator_1.SetSize(48.0f, 48.0f);
				this.BusyIndicator_1.Anchors = (Sce.PlayStation.HighLevel.UI.Anchors.Height | Sce.PlayStation.HighLevel.UI.Anchors.Width);
				this.BusyIndicator_1.Visible = true;
			
			break;
				
			}
			
			_currentLayoutOrientation = orientation;
		}
		
		public	void UpdateLanguage()
		{
		
		}
	    
		private void onShowing(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
			
				break;
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal:
			
				break;
			}
		}
	    
		private void onShown(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
			
				break;
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal:
			
				break;
			}
		}
	    
		
		private Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
		
		public int Init { get; set; }

		//自作
		Fader 			fader;
		/// <summary>
		/// Set when the selected mode is above Training6; step 5 then sends the game to the test
		/// menu.
		/// </summary>
		bool bDebug = false;
		
		
		ModeSelectMenu menu;
		
		private	object	SyncObject = new object();
		

		// Constructor.
		public ModeSelectScene(Task parent)
		{
			Display.Set2DResolution(Display.Resolution.HD);
			GameScene.InitFont();

			menu = new ModeSelectMenu();
			// The menu is registered with parent rather than with this scene's widgets, and
			// OnUpdate only reads its Phase and IsLoading.
			parent.TaskAddChild(menu);
		
			InitializeWidget();
			
			
			
			fader = new Fader();
			// The fader's image is added after the busy indicator, as the root's last child.
			this.RootWidget.AddChildLast(fader.FadeImage);
			
			BusyIndicator_1.Start(); 

		}

		// Release resources when we are done with the widget and its subwidgets.
		public void Dispose()
		{
			// The fader is released before the root widget that holds its image.
			fader.Dispose();fader=null;
				this.RootWidget.Dispose();
			GC.Collect();
		}

		// The update function for the scene
		protected override void OnUpdate(float elapsedTime)
		{
		lock(SyncObject)
		{

			switch(Init)
			{
			case 1:
				//フェードイン
				fader.FadeIn(1000.0f/3);
				// 1000/3 is about 333.3; step 2 then waits until the fade ends.
				Init++;
			break;
			case 2:
				if(!fader.IsFade)	Init++;
			break;
			case 3:
				{

					// The indicator is visible only while the menu reports loading.
					this.BusyIndicator_1.Visible = menu.IsLoading();
					if (menu.Phase == MellaviaTask.MellaviaPhase.Finish)
					{
						Init++;
				//フェードアウト
				fader.FadeOut(1000.0f/3);
				
				
					// Mode ranges pick the play type: below Boss1 is normal play; below
					// Training1 is boss play, with bossIndex counted from Boss1; up to
					// Training6 is a tutorial, with TutorialIdx counted from Training1; anything
					// higher goes to the test menu.
					if(ModeSelectMenu.Mode < ModeSelectMenu.SelectMode.Boss1)
					{
							PuzzleMain.IsTutorial = false;
							TestScene.DefaultValue();
					}
					else if(ModeSelectMenu.Mode < ModeSelectMenu.SelectMode.Training1)
					{
							PuzzleMain.IsTutorial = false;
						BossAttackMain.bossIndex = ModeSelectMenu.Mode-ModeSelectMenu.SelectMode.Boss1;
							TestScene.DefaultValue();
					}
					else if(ModeSelectMenu.Mode <= ModeSelectMenu.SelectMode.Training6)
					{
							PuzzleMain.IsTutorial = true;
							PuzzleMain.TutorialIdx = ModeSelectMenu.Mode-ModeSelectMenu.SelectMode.Training1;
							TestScene.DefaultValue();
					}
					else
					{
						bDebug = true;
					}
					// The mirror flag is copied from saved system data for every mode, including
					// the test branch.
					PuzzleMain.isMirror = libdef.g_pSaveData.save_sys_data.mirror;
					}
				}
			break;
			case 4:
				if(!fader.IsFade)	Init++;
			break;
			case 5:
						// Tutorial and normal play both go to GAME, and only the test mode
						// differs. Init stays at 5, so this case and the save repeat on every
						// later update.
						if(bDebug)
						{
        					GameMenu.g_Menu.NextMenu = GameMenu.MenuType.TEST;
						}
						else if(!PuzzleMain.IsTutorial)
						{
							GameMenu.g_Menu.NextMenu = GameMenu.MenuType.GAME;
						}
						else
						{
        					GameMenu.g_Menu.NextMenu = GameMenu.MenuType.GAME;
						}
						SaveData.Save();

			break;
			default:
				// Init starts at 0, so the first update only moves to 1 and the fade-in begins on
				// the second.
				Init++;
			break;				
			}
		 }
		}
	}
}
