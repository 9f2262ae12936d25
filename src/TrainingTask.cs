/*
 * Runs a single tutorial. The first TaskAction builds the tutorial main task chosen by
 * PuzzleMain.TutorialIdx and adds it as a child, then the task waits for it to finish or for a
 * quit from pause. Either way it releases the tutorial and returns to mode select. Hero data from
 * hero.csv is loaded only for the sixth tutorial.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Environment;
namespace Mellavia
{
	public class TrainingTask : MeasureTask
	{
		//==========================================================================
		// メンバ変数
		//==========================================================================
		PhaseTraining phase;
		
		EndlessMain mainPhase  = null;
		/// <summary>
		/// Loaded only when the tutorial index is 5.
		/// </summary>
		EndlessInfo endlessInfo = null;
		
		Sprite2D loadSp;

		//==========================================================================
		// メソッド群
		//==========================================================================
		// ---------------------------------------------------
		// 初期化
		// ---------------------------------------------------
		public TrainingTask() : base()
		{
			// Starting in PuzzleInit keeps the loading sprite on screen until the first TaskAction
			// builds the tutorial.
			phase = PhaseTraining.PuzzleInit;
			loadSp = new Sprite2D("/Application/C/puzzleData/Loading.png", false);
			loadSp.SetOnLoadDelegate(()=>{
				loadSp.SetDefaultSize();
			});
			loadSp.X = Display.Width2D / 2;
			loadSp.Y = Display.Height2D / 2;
			loadSp.Z = 10f;
			// ---サウンドの読み込み---
			PuzzleSoundEffect.Load(SoundDef.sSndDef_Puzzle, "/Application/SoundData/puzzle/");
		}
		
		// ---------------------------------------------------
		// 開放
		// ---------------------------------------------------
		public override void Dispose()
		{
			// サウンド・リソースの解放
			PuzzleSoundEffect.Dispose();
			
			loadSp.Dispose();
			loadSp = null;
			
			base.Dispose();
			
			TextureManager.Clear();
			System.GC.Collect();
		}
		
		// ---------------------------------------------------
		// タスク処理
		// ---------------------------------------------------
		public override void TaskAction()
		{
			switch(phase){
			case PhaseTraining.PuzzleInit:
				// Indexes 0 to 4 map to TutorialMain1 to TutorialMain5, and index 5 also reads
				// hero data for TutorialMain6.
				switch(PuzzleMain.TutorialIdx){
				case 0:
					mainPhase = new TutorialMain1();
					break;
				case 1:
					mainPhase = new TutorialMain2();
					break;
				case 2:
					mainPhase = new TutorialMain3();
					break;
				case 3:
					mainPhase = new TutorialMain4();
					break;
				case 4:
					mainPhase = new TutorialMain5();
					break;
				case 5:
					// ---エンドレス用情報読み込み---
					endlessInfo = new	EndlessInfo();
					endlessInfo.Read(IntlPath.GetFilePath("/Application/Text/hero.csv", false), false);
					
					mainPhase = new TutorialMain6(endlessInfo);
					break;
				}
				TaskAddChild(mainPhase);
				phase = PhaseTraining.Puzzle;
				break;
				
			case PhaseTraining.Puzzle:
				// ポーズ抹消判定
				Fade.Process();
				
				// Waits while there is no task, while it hasn't finished, or while the game is
				// paused. After that it releases the tutorial and the hero data, returns to mode
				// select and saves.
				if(mainPhase == null){}
				else if(mainPhase.Phase != MellaviaPhase.Finish){}
				else if(GameMain.IsPause){}
				else{
					// 結果確認
					libdef.RELEASE<EndlessMain>(ref mainPhase);
					libdef.RELEASE<EndlessInfo>(ref endlessInfo);
					{
						GameMenu.g_Menu.NextMenu = GameMenu.MenuType.MODESELECT;
					}
					SaveData.Save();
				}
				break;
			}
		}
		
		public override void TaskAction2()
		{
			base.TaskAction2();
			
			switch( phase ) {
			case PhaseTraining.Puzzle:
				// ポーズ抹消判定
				Fade.Process();
				// Quitting from pause releases the tutorial, unpauses and returns to mode select,
				// and unlike the finished case it does not save.
				if(mainPhase != null && mainPhase.IsReturn && Fade.IsComplete() && GameMain.IsPause) {
					libdef.RELEASE<EndlessMain>(ref mainPhase);
					GameMain.IsPause = !GameMain.IsPause;
					GameMenu.g_Menu.NextMenu = GameMenu.MenuType.MODESELECT;
				}
				break;
			}
		}

		public override void TaskDraw()
		{
			if(phase == PhaseTraining.PuzzleInit){
				loadSp.Draw();
			}
		}
		
		//==========================================================================
		// 金型群
		//==========================================================================
		enum PhaseTraining
		{
			PuzzleInit,
			Puzzle,
		};
	}
}
