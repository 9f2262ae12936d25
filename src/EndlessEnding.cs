/*
 * Plays the ending scene: it fades in over the backdrop and the Maou animation, shows a
 * Congratulation logo and then a message window, and fades out. The outer MellaviaPhase and the
 * inner phase counter each advance once the fade, the logo or the window reports that it is done.
 * The last step sets Phase to Finish so the owner can release this task. Building the scene also
 * marks extra content as open in the save data.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public class EndlessEnding : MellaviaTask
	{
		//==========================================================================
		// メンバ変数
		//==========================================================================
		protected Sprite2D backSp;
		protected Sprite2D frontSp;
		PuzzleLogoEffect logoEffect;
		FrameAnimation maouWait;
		PuzzleMessage wnd;
		/// <summary>
		/// Sub-step inside MellaviaPhase.Proc: 0 waits for the logo, 1 opens the message, 2 waits for
		/// it to close.
		/// </summary>
		protected int phase = 0;
		/// <summary>
		/// Open state from before this scene, so the unlock notice is added only the first time.
		/// </summary>
		bool isOpenExtra = false;

		//==========================================================================
		// メソッド群
		//==========================================================================
		// ---------------------------------------------------
		// 初期化
		// ---------------------------------------------------
		public EndlessEnding()
		{
			GameScene.InitFont();
			string backName = "demoBack4";
			string frontName = "demoFront4";
			
			frontSp = new Sprite2D("/Application/C/demoData/" + frontName + IMAGE_FORMAT, PuzzleMain.asyncLoad);
			// Sizing waits for the load callback, because PuzzleMain.asyncLoad may let the image
			// arrive later.
			frontSp.SetOnLoadDelegate(()=>{
				frontSp.SetDefaultSize();
			});
			frontSp.X = Display.Width2D / 2;
			frontSp.Y = Display.Height2D / 2 + 110;
			
			backSp = new Sprite2D("/Application/C/demoData/" + backName + IMAGE_FORMAT, PuzzleMain.asyncLoad);
			backSp.SetOnLoadDelegate(()=>{
				backSp.SetDefaultSize();
			});
			backSp.X = Display.Width2D / 2;
			backSp.Y = Display.Height2D / 2;
			
			Phase = MellaviaPhase.Start;
			// Starts fully black so nothing shows before the fade-in that TaskAction starts.
			Fade.StartBlackOut(0, 0);
			Fade.Process();
			phase = 0;
			
			logoEffect = new PuzzleLogoEffect("Congratulation", "/Application/C/demoData/");
			logoEffect.X = 640f;
			logoEffect.Y = 250f;
			logoEffect.Z = 5f;
			logoEffect.IsFadeOut = false;
			
			maouWait = DungeonHero.CreateHeroAnimation(DungeonHero.HeroType.Maou, 1, 0, true);
			maouWait.X = Display.Width2D / 2;
			maouWait.Y = Display.Height2D * 3 / 4 - 42;
			maouWait.Z = 900f;
			
			wnd = new PuzzleMessage(PuzzleMessage.WindowType.Game, IntlPath.IsJapanese());
			wnd.Z = 10f;
			
			// エクストラ開放状態を記録してから開放
			isOpenExtra = libdef.g_pSaveData.save_sys_data.isOpen;
			libdef.g_pSaveData.save_sys_data.isOpen = true;
			
			// Paired with TextureManager.SyncLoad, which TaskAction calls every frame.
			TextureManager.InitSyncLoad();
		}
		
		// ---------------------------------------------------
		// 開放
		// ---------------------------------------------------
		public override void Dispose()
		{
			backSp.Dispose();
			backSp = null;
			frontSp.Dispose();
			frontSp = null;
			logoEffect.Dispose();
			logoEffect = null;
			maouWait.Dispose();
			maouWait = null;
			wnd.Dispose();
			wnd = null;
			
			base.Dispose();
			
			TextureManager.Clear();
			System.GC.Collect();
		}
		
		// ---------------------------------------------------
		// タスク処理
		// ---------------------------------------------------
		public override void TaskAction()
		{
			TextureManager.SyncLoad();
			logoEffect.Update(elapsedTime);
			wnd.Update(elapsedTime);
			maouWait.Update(elapsedTime);
			Fade.Process();
			
			switch(Phase){
			case MellaviaPhase.Start:
				// The first frame only starts the fade-in and the music.
				Phase = MellaviaPhase.FadeIn;
				Fade.StartBlackIn(-1, 0);
				SoundDef.PlayBGM("/Application/SoundData/bgm/23_StageClear_(091021).mp3", 0f, false, 0d, 0d);
				SoundDef.PlayBGM("/Application/SoundData/bgm/18_AreaClear_(091021).mp3", 0f, false, 0d, 0d);
				break;
				
			case MellaviaPhase.FadeIn:
				if(!Fade.IsComplete()){return;}
				logoEffect.Start(15, null);
				Phase = MellaviaPhase.Proc;
				break;
				
			case MellaviaPhase.Proc:
				switch(phase){
				case 0:
					if(logoEffect.IsEndEffect()){
						phase ++;
					}
					break;
				case 1:
					// Normal mode, or test mode flagged as normal, shows the normal ending plus
					// the unlock notice if extra content was closed before. Every other mode shows
					// the extra ending.
					if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal ||
						(TestScene.isTest && TestScene.isNormal)){
						string message = UIStringTable.Get(UIStringID.ID_MAOU_ENDING_NORMAL);
						if(!isOpenExtra){
							message += UIStringTable.Get(UIStringID.ID_MAOU_ENDING_EXTRA_OPEN);
						}
						wnd.BeginMessage(message, PuzzleMessage.FaceType.Maou1, 5f);
					}else{
						wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_ENDING_EXTRA), PuzzleMessage.FaceType.Maou1, 5f);
					}
					phase ++;
					break;
				case 2:
					if(wnd.IsEndMessageWindow()){
						// The music stop and the fade-out start together, and Finish is set only
						// after the fade completes.
						Phase = MellaviaPhase.FadeOut;
						SoundDef.StopBGM(1f);
						Fade.StartBlackOut(-1, 0);
					}
					break;
				}
				break;
				
			case MellaviaPhase.FadeOut:
				if(!Fade.IsComplete()){return;}
				Phase = MellaviaPhase.Finish;
				break;
			}
		}
		
		public override void TaskDraw()
		{
			Fade.Draw();
			// Fade is drawn on every frame, but the scene itself only from FadeIn onward. The
			// foreground sits at Z 800, the Maou at 900 and the backdrop at 1000.
			if(Phase == MellaviaPhase.Start){return;}
			
			wnd.Draw();
			logoEffect.Draw();
			maouWait.Draw();
			frontSp.Z = 800f;
			frontSp.Draw();
			backSp.Z = 1000f;
			backSp.Draw();
		}
	}
}
