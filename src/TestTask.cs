/*
 * Shows a single game message window: the constructor rebuilds the game font, creates the window
 * and loads hero text into EndlessInfo; each frame TaskAction updates the window and TaskDraw
 * draws it. BeginMessage lays out and starts a message, and IsMessage polls whether the window is
 * still active.
 */
#region Using Statements

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;

using Sce.PlayStation.HighLevel.Model;
#endregion

namespace Mellavia
{
	public class TestTask : MeasureTask{

		PuzzleMessage wnd;
		EndlessInfo endlessInfo;

		public TestTask(){
			GameScene.DisposeFont();
			GameScene.InitFont();
			wnd = new PuzzleMessage(PuzzleMessage.WindowType.Game,IntlPath.IsJapanese());
			wnd.Z = 10.0f;
			endlessInfo = new EndlessInfo();
			endlessInfo.Read(IntlPath.GetFilePath("/Application/Text/hero.csv",false),false);
		}

		/// <summary>
		/// Release the resources.
		/// </summary>
		public override void Dispose(){
			endlessInfo.Dispose();
			endlessInfo = null;
			wnd.Dispose();
			wnd = null;
			GameScene.DisposeFont();
			base.Dispose();
		}

		public override void TaskAction(){
			wnd.Update(elapsedTime);
		}

		public override void TaskDraw(){
			wnd.Draw();
		}

		public void BeginMessage(UIStringID id , bool bMenu){
			if( bMenu == false ){
				wnd.SetPosition(640,650);
				// In both layouts X plus half the width is 1280 (640+640, 740+540); the menu form
				// is 200 narrower.
				wnd.SetSize(1280,0);
			}else{
				wnd.SetPosition(740,650);
				wnd.SetSize(1080,0);
			}
			wnd.BeginMessage( UIStringTable.Get(id) , PuzzleMessage.FaceType.Maou1 , 5);
		}

		public bool IsMessage(){
			// True until the window returns to State.None.
			return (wnd.stat != MessageWindow.State.None);
		}

	}//TestTask
}
