/*
 * Shows a black background with a busy indicator while it loads save data, then chooses the next
 * menu. OnUpdate runs a state machine in stat. State 0 loads; on a missing file or a load error it
 * shows a dialog and parks at -1, and the dialog's Hidden handler moves stat to 1, after an
 * attempted save when the file was missing. State 1 advances to 2, and state 2 sets
 * GameMenu.g_Menu.NextMenu from the training value in the loaded system data. dialog2 is used only
 * for save failures after a missing file, and its handlers also end at stat 1.
 */
using System;
using Sce.PlayStation.HighLevel.UI;
using Mellavia;

namespace Mellavia
{
	// Class representing the "File" scene.
	public class FileScene : Sce.PlayStation.HighLevel.UI.Scene, IMenuScene, IDisposable
	{


		Sce.PlayStation.HighLevel.UI.Panel sceneBackgroundPanel;
		
		Sce.PlayStation.HighLevel.UI.BusyIndicator BusyIndicator_1;

	
		private  void InitializeWidget()
		{
			this.InitializeWidget (Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal);
		}
	    
	    
		private  void InitializeWidget( Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
		
			this.sceneBackgroundPanel = new Sce.PlayStation.HighLevel.UI.Panel ();
		
			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
		
		
			this.BusyIndicator_1 = new Sce.PlayStation.HighLevel.UI.BusyIndicator ();
		
			this.BusyIndicator_1.Name = "BusyIndicator_1";
		
			{
		    	// Opaque black fill for the full-screen panel.
		    	var uiColor = new Sce.PlayStation.HighLevel.UI.UIColor();
		    	uiColor.R = 0;
		    	uiColor.G = 0;
		    	uiColor.B = 0;
		    	uiColor.A = 1;
		    	this.sceneBackgroundPanel.BackgroundColor = uiColor;
			}
		
		
			this.RootWidget.AddChildLast (this.sceneBackgroundPanel);
		
			this.RootWidget.AddChildLast (this.BusyIndicator_1);
		
		    
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
	
	    
		/// <summary>
		/// Vertical uses a 720x1280 design size and anything else uses 1280x720. In landscape the
		/// 48x48 indicator at 616,336 is centred, since 616+24 is 640 and 336+24 is 360.
		/// </summary>
		public void SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			 switch(orientation)
			{
			case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
				this.DesignWidth = 720.0f;
				this.DesignHeight = 1280.0f;
			
				this.sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
				this.sceneBackgroundPanel.SetSize(720.0f, 1280.0f);
				this.sceneBackgroundPanel.Anchors = (Sce.PlayStation.HighLevel.UI.Anchors.Top | Sce.PlayStation.HighLevel.UI.Anchors.Bottom | Sce.PlayStation.HighLevel.UI.Anchors.Left | Sce.PlayStation.HighLevel.UI.Anchors.Right);
				this.sceneBackgroundPanel.Visible = true;
			
				this.BusyIndicator_1.SetPosition(524.0f, 330.0f);
				this.BusyIndicator_1.SetSize(48.0f, 48.0f);
				this.BusyIndicator_1.Anchors = (Sce.PlayStation.HighLevel.UI.Anchors.Height | Sce.PlayStation.HighLevel.UI.Anchors.Width);
				this.BusyIndicator_1.Visible = true;
			
			break;
			default:
				this.DesignWidth = 1280.0f;
				this.DesignHeight = 720.0f;
			
				this.sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
				this.sceneBackgroundPanel.SetSize(1280.0f, 720.0f);
				this.sceneBackgroundPanel.Anchors = (Sce.PlayStation.HighLevel.UI.Anchors.Top | Sce.PlayStation.HighLevel.UI.Anchors.Bottom | Sce.PlayStation.HighLevel.UI.Anchors.Left | Sce.PlayStation.HighLevel.UI.Anchors.Right);
				this.sceneBackgroundPanel.Visible = true;
			
				this.BusyIndicator_1.SetPosition(616.0f, 336.0f);
				this.BusyIndicator_1.SetSize(48.0f, 48.0f);
				this.BusyIndicator_1.Anchors = (Sce.PlayStation.HighLevel.UI.Anchors.Height | Sce.PlayStation.HighLevel.UI.Anchors.Width);
				this.BusyIndicator_1.Visible = true;
			
			break;
				
			}
			
			// Stored for onShowing and onShown, which switch on it.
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
		int		stat = 0;
		CommonDialog dialog;
		CommonDialog dialog2;
		
		private	object	SyncObject = new object();
		

		// Constructor.
		public FileScene()
		{
			InitializeWidget();
			dialog = new CommonDialog();
			dialog2 = new CommonDialog();
			
			// Started at construction so it spins during the load.
			BusyIndicator_1.Start();
		}

		// Release resources when we are done with the widget and its subwidgets.
		public void Dispose()
		{
			// Both dialogs are disposed and nulled before the root widget, and a collection is
			// forced afterwards.
			dialog.Dispose();dialog=null;
			dialog2.Dispose();dialog2=null;
				this.RootWidget.Dispose();
			GC.Collect();
		}

		// The update function for the scene
		protected override void OnUpdate(float elapsedTime)
		{
		lock(SyncObject)
		{
			switch(stat)
			{
			case 0:
				// The load waits until dialog is no longer showing.
				if(dialog.IsDialog())	return;
				
				SaveData.Load();
      		
      			if(SaveData.Error == SaveData.SaveDataError.FileNotFound)
      			{
					dialog.Hidden += 
						new EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>(HandleFileNotFoundHidden);
					dialog.Show(CommonDialog.Type.CreateSaveData, false);
					// The value -1 falls to the default case, which does nothing, so updates idle
					// until the Hidden handler sets stat to 1.
					stat = -1;
      			}
      			else if(SaveData.Error != SaveData.SaveDataError.NoError)
      			{
					dialog.Hidden += 
						new EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>(HandleLoadError);
					dialog.Show(CommonDialog.Type.LoadFail, false);
					stat = -1;
				}
      			else
      			{
					stat++;		
				}
				break;
			case 1:
				// State 1 only spends one update before the menu choice in state 2.
				stat++;
				break;
			case 2:
        		// A training value of 0 goes to TITLE and any other value goes to MODESELECT. stat
        		// stays 2, so this assignment repeats on every later update of the scene.
        		if(libdef.g_pSaveData.save_sys_data.training == 0)
        		{
        			GameMenu.g_Menu.NextMenu = GameMenu.MenuType.TITLE;
				}
				else
				{
        			GameMenu.g_Menu.NextMenu = GameMenu.MenuType.MODESELECT;
				}
				break;
			default:
			break;				
			}
	    }

        }
        
		void HandleFileNotFoundHidden(object sender, 
											Sce.PlayStation.HighLevel.UI.DialogEventArgs e)
		{
			// Removing a freshly created delegate works because delegates compare equal by target
			// and method. This keeps the handler from running on a later hide of the same dialog.
			dialog.Hidden -= 
				new EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>(HandleFileNotFoundHidden);
			
			// When the save fails, dialog2 is shown and its handler sets stat to 1, so the flow
			// goes on to the menu choice even if the file could not be written.
			SaveData.Save();
			
      		if(SaveData.Error == SaveData.SaveDataError.NotDiskSpace)
      		{
				dialog2.Hidden += 
					new EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>(HandleSaveDiskSpaceError);
				dialog2.Show(CommonDialog.Type.SaveFailDiskSpace, false);
      		}
      		else if(SaveData.Error != SaveData.SaveDataError.NoError)
      		{
				dialog2.Hidden += 
					new EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>(HandleSaveError);
				dialog2.Show(CommonDialog.Type.SaveFail, false);
			}
      		else
      		{
				stat = 1;		
			}
		}
		
		void HandleLoadError(object sender, 
											Sce.PlayStation.HighLevel.UI.DialogEventArgs e)
		{
			// Each error handler unsubscribes itself and sets stat to 1, so a failed load still
			// reaches the menu choice.
			dialog.Hidden -= 
				new EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>(HandleLoadError);
			stat = 1;
		}
		void HandleSaveError(object sender, 
											Sce.PlayStation.HighLevel.UI.DialogEventArgs e)
		{
			dialog2.Hidden -= 
				new EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>(HandleSaveError);
			stat = 1;
		}
		void HandleSaveDiskSpaceError(object sender, 
											Sce.PlayStation.HighLevel.UI.DialogEventArgs e)
		{
			dialog2.Hidden -= 
				new EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>(HandleSaveDiskSpaceError);
			stat = 1;
		}
	}
}
