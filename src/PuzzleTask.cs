/*
 * Runs endless and boss-attack play as a chain of child tasks: a start task, then a main puzzle
 * task, then another start task for the next hero, the ending scene or a return to the menu.
 * TaskAction moves PhaseArea forward only once the current child reports Finish, and releases that
 * child before adding the next. Hero count, score, max combo, monster count and time are copied
 * out of each finished main task and given to the next one, so these totals carry across loops.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public class PuzzleTask : MeasureTask
	{
		//==========================================================================
		// メンバ変数
		//==========================================================================
		PhaseArea phase;
		
		EndlessInfo endlessInfo;
		
		/// <summary>
		/// Declared as BossAttackStart but also holds EndlessStart instances in the endless modes.
		/// </summary>
		BossAttackStart startPhase = null;
		EndlessMain  mainPhase  = null;
		EndlessEnding endPhase  = null;
		/// <summary>
		/// Hero index fixed at construction and passed to every EndlessMain as the starting hero.
		/// </summary>
		public static int startHeroIndex = 0;
		int heroIndex;
		
		// エンドレスのデータ
		private uint heroNum = 0;
		private uint monsterNum = 0;
		private int maxcombo = 0;
		private uint score = 0;
		private float time = 0;

		Sprite2D loadSp;

		//==========================================================================
		// メソッド群
		//==========================================================================
		// ---------------------------------------------------
		// 初期化
		// ---------------------------------------------------
		public PuzzleTask()
		{
			phase = PhaseArea.Start;
			
			// ---サウンドの読み込み---
			PuzzleSoundEffect.Load(SoundDef.sSndDef_Puzzle, "/Application/SoundData/puzzle/");

			// ---エンドレス用情報読み込み---
			endlessInfo = new	EndlessInfo();
			endlessInfo.Read(IntlPath.GetFilePath("/Application/Text/hero.csv", false), false);
			
			// 勇者のインデックスを求める
			if(TestScene.isTest){
				heroIndex = 0;
			} else if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal) {
				heroIndex = 10 * (int)ModeSelectMenu.Mode;
			} else if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Extra) {
				heroIndex = 100 + 10 * ((int)ModeSelectMenu.Mode - 20);
			} else {
				heroIndex = 9 + 10 * ((int)ModeSelectMenu.Mode - 10);
			}
			startHeroIndex = heroIndex;
			
			// Test mode goes straight to the ending and leaves startPhase null. Setting phase to
			// Ending keeps the Start case, which reads startPhase, from running.
			if(TestScene.isTest) {
				// テストモード
				endPhase = new EndlessEnding();
				TaskAddChild(endPhase);
				phase = PhaseArea.Ending;
			} else if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal ||
				ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Extra
			) {
				// 通常のエンドレス
				startPhase = new EndlessStart(endlessInfo, heroIndex);
				TaskAddChild(startPhase);
			} else {
				// ボスアタック
				startPhase = new BossAttackStart(endlessInfo, heroIndex, heroIndex);
				TaskAddChild(startPhase);
			}

			InitLoading();
		}

		void InitLoading()
		{
			loadSp = new Sprite2D("/Application/C/puzzleData/Loading.png", false);
			loadSp.SetOnLoadDelegate(()=>{
				loadSp.SetDefaultSize();
			});
			loadSp.X = Display.Width2D / 2;
			loadSp.Y = Display.Height2D / 2;
			loadSp.Z = 10f;
		}
		
		// ---------------------------------------------------
		// 開放
		// ---------------------------------------------------
		public override void Dispose()
		{
			// サウンド・リソースの解放
			PuzzleSoundEffect.Dispose();
			
			endlessInfo.Dispose();
			endlessInfo = null;
			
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
			case PhaseArea.Start:
				if(startPhase.Phase != MellaviaPhase.Finish){return;}
				
				libdef.RELEASE<BossAttackStart>(ref startPhase);
				
				System.GC.Collect();
				
				Fade.StartBlackOut(0);
				phase = PhaseArea.PuzzleInit;
				break;
				
			case PhaseArea.PuzzleInit:
				// The endless modes build the main task again and restore the carried totals,
				// while boss attack starts without them.
				if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal ||
					ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Extra){
					mainPhase = new EndlessMain(endlessInfo, heroIndex, startHeroIndex);
					mainPhase.SetHeroNum(heroNum);
					mainPhase.SetScore(score);
					mainPhase.SetMaxCombo(maxcombo);
					mainPhase.SetMonsterNum(monsterNum);
					mainPhase.SetTotalTime(time);
				}else{
					mainPhase = new BossAttackMain(endlessInfo, heroIndex);
				}
				TaskAddChild(mainPhase);
				phase = PhaseArea.Puzzle;
				break;
				
			case PhaseArea.Puzzle:
				Fade.Process();
				// Waits while there is no main task, while it hasn't finished, or while the game
				// is paused.
				if(mainPhase == null){}
				else if(mainPhase.Phase != MellaviaPhase.Finish){}
				else if(GameMain.IsPause){}
				else{
					// 結果確認
					bool bGameOver = (mainPhase.Result == PuzzleMain.ResultStat.GameOver);
					// The last loop is reached when HeroIndex is at least 100 in Normal or at
					// least 200 in Extra. Boss mode leaves this false but goes to the menu anyway.
					bool bLastLoop = false;
					if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal){
						bLastLoop = (mainPhase.HeroIndex >= 100);
					} else if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Extra) {
						bLastLoop = (mainPhase.HeroIndex >= 200);
					}
					
					// The totals are copied before the release because PuzzleInit hands them to
					// the next EndlessMain.
					heroIndex   = mainPhase.HeroIndex;
					heroNum     = mainPhase.GetHeroNum();
					score       = mainPhase.GetScore();
					maxcombo    = mainPhase.GetMaxCombo();
					monsterNum  = mainPhase.GetMonsterNum();
					time        = mainPhase.GetTotalTime();
					libdef.RELEASE<EndlessMain>(ref mainPhase);
					if(!bGameOver){
						if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Boss){
							GameMenu.g_Menu.NextMenu = GameMenu.MenuType.MODESELECT;
						}else{
							if(bLastLoop){
								// エンドレス終了
								endPhase = new EndlessEnding();
								TaskAddChild(endPhase);
								phase = PhaseArea.Ending;
							}else{
								// 続ける
								Fade.Dispose();
								TextureManager.Clear();
								if(ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal ||
									ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Extra){
									startPhase = new EndlessStart(endlessInfo, heroIndex);
								}else{
									startPhase = new BossAttackStart(endlessInfo, heroIndex, heroIndex);
								}
								TaskAddChild(startPhase);
								phase = PhaseArea.Start;
								InitLoading();
							}
						}
					}else{
						if(!TestScene.isTest){
							GameMenu.g_Menu.NextMenu = GameMenu.MenuType.MODESELECT;
						}else{
							GameMenu.g_Menu.NextMenu = GameMenu.MenuType.TEST;
						}
					}
					// Saves after every finished round, whether play continues, ends or stops at
					// game over.
					SaveData.Save();
				}
				break;
				
			case PhaseArea.Ending:
				if(endPhase.Phase == MellaviaPhase.Finish){
					libdef.RELEASE<EndlessEnding>(ref endPhase);
					if (TestScene.isTest)
					{
						GameMenu.g_Menu.NextMenu = GameMenu.MenuType.TEST;
					} else {
						SaveData.Save();
						GameMenu.g_Menu.NextMenu = GameMenu.MenuType.MODESELECT;
					}
				}
				break;
			}
		}
		
		/// <summary>
		/// Quit from pause: once the main task asks to return, the fade is done and the game is
		/// paused, it releases the task, saves, unpauses and goes to mode select.
		/// </summary>
		public override void TaskAction2()
		{
			base.TaskAction2();
			
			switch( phase ) {
			case PhaseArea.Puzzle:
				// ポーズ抹消判定
				Fade.Process();
				if(mainPhase != null && mainPhase.IsReturn && Fade.IsComplete() && GameMain.IsPause) {
					libdef.RELEASE<EndlessMain>(ref mainPhase);
					SaveData.Save();
					GameMain.IsPause = !GameMain.IsPause;
					GameMenu.g_Menu.NextMenu = GameMenu.MenuType.MODESELECT;
				}
				break;
			}
		}


		public override void TaskDraw()
		{
			// The loading sprite is drawn only during PuzzleInit and only after its image has
			// loaded.
			if(phase == PhaseArea.PuzzleInit && loadSp.IsLoaded) {
				loadSp.Draw();
			}
		}
		
		//==========================================================================
		// 金型群
		//==========================================================================
		enum PhaseArea
		{
			Start,
			PuzzleInit,
			Puzzle,
			Ending
		};
	}
}
