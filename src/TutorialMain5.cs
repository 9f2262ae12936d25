/*
 * Runs the fifth tutorial, which teaches nutrient-marked blocks of several types, as a sequence of
 * steps on top of EndlessMain. TaskAction moves Stat from Init (texture loading) through Start and
 * Game to Finish, while Step, raised only by NextStep, picks the tutor message and the board
 * layout. Unlike TutorialMain4, every HandleStopBlockAll call advances exactly one step. Most
 * steps show a message whose one-shot delegate rebuilds or unlocks the board, while steps 6 and 9
 * are set up inside HandleStopBlockAll itself. Finishing raises the saved training progress to at
 * least 5.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
	public class TutorialMain5 : EndlessMain
	{
		PuzzleLogoEffect startLogo;
		PuzzleLogoEffect clearLogo;

		/// <summary>
		/// Runs from 0 to 10; step 10 turns the board off and shows the clear logo.
		/// </summary>
		int step;		public int Step { get { return step; } set { step = value; } }
		
		public TutorialMain5()
		{
			Step = 0;
			
			dungeon.HeroPosY = Display.Height2D / 2;
			dungeon.GetMonsterList().IsAttack = false;
			
			startLogo = new PuzzleLogoEffect("mission_start");
			startLogo.X = Display.Width2D / 2;
			startLogo.Y = Display.Height2D / 2;
			startLogo.Z = 10;
			startLogo.ScaleX = startLogo.ScaleY = 2.0f;
			
			clearLogo = new PuzzleLogoEffect("mission_clear");
			clearLogo.X = Display.Width2D / 2;
			clearLogo.Y = Display.Height2D / 2;
			clearLogo.Z = 10;
			clearLogo.ScaleX = clearLogo.ScaleY = 2.0f;
			clearLogo.IsFadeOut = false;

			// Adds Moss to the static touchBlockList, which outlives this instance, and turns off
			// nutrient generation.
			PuzzleBase.touchBlockList.Add(BlockType.Moss);
			PuzzleBlock.UseNutrient = false;
			PuzzleBase.nutrientRate = 0;
			
			// The screen starts fully black; the Init stage fades it back in once loading and the
			// first window have ended.
			Fade.StartBlackOut(0, 0);
			
			TextureManager.InitSyncLoad();
		}
		
		protected override void InitDungeon()
		{
			dungeon = new TutorialDungeon(this, DungeonHero.HeroType.Hero, 1, hitPoint, PuzzleBase.heroTurn, true);
			
			dungeon.DispHeroGauge = dungeon.DispMonsterGauge = false;
		}
		
		public override void Dispose()
		{
			startLogo.Dispose();
			startLogo = null;
			clearLogo.Dispose();
			clearLogo = null;
			
			base.Dispose();
		}
		
		public override void TaskAction()
		{
			// SyncLoad runs every frame, so textures keep loading across frames until IsLoadedAll
			// reports true.
			TextureManager.SyncLoad();
			
			switch (Stat) {
			case PuzzleStat.Init:
				
				touchAnim.Process(elapsedTime);
				
				if (TextureManager.IsLoadedAll())
					wnd.Fixed = false;
				
				if (TextureManager.IsLoadedAll() && wnd.IsEndMessageWindow()) {
					bLoaded = true;
					touchAnim.Suspend();
					
					Stat = PuzzleStat.Start;
					
					// This first NextStep moves Step from 0 to 1 and shows message 5a; Start waits
					// for it to close.
					NextStep();
					dungeon.BeginWait(false);
					
					Fade.StartBlackIn(-1, 0);
					SoundDef.PlayBGM("/Application/SoundData/bgm/20_Briefing_(091021)_LOOP.mp3", 0, true);
				}
				break;
			case PuzzleStat.Start:
				if (wnd.IsEndMessageWindow()) {
					Stat = PuzzleStat.Game;
					puzzleBase.Enable = true;
					// After the first message closes the board drops in; the next
					// HandleStopBlockAll call moves the tutorial to step 2.
					puzzleBase.DropBlockAll();
				}
				break;
			case PuzzleStat.Game:
				// Only step 10 has per-frame work here: updating the clear logo, then the fade-out
				// and music stop that lead to Finish.
				if (Step == 10) {
					clearLogo.Update(elapsedTime);
					if (clearLogo.IsEndEffect()) {
						Fade.StartBlackOut(-1, 0);
						SoundDef.StopBGM(1);
						Stat = PuzzleStat.Finish;
					}
				}
				break;
			case PuzzleStat.Finish:
				if (!Fade.IsComplete())
					break;
				
				ProcClear();

				// Training progress is only raised to 5 and never lowered.
				if (libdef.g_pSaveData.save_sys_data.training < 5)
					libdef.g_pSaveData.save_sys_data.training = 5;
				break;
			case PuzzleStat.Restart:
				break;
			}
			
			// This is recomputed every frame after the switch, so it overrides the Start case's
			// assignment; the board stays enabled in every step except 10 and in every stage
			// except Finish.
			puzzleBase.Enable = (Step != 10 && Stat != PuzzleStat.Finish);
			
			// Pause is offered only while the tutorial is running, matching IsProcPause and the
			// DrawPause call in TaskDraw.
			if (Stat == PuzzleStat.Start || Stat == PuzzleStat.Game) {
				BeginPause();
			}
			
			dungeon.Update(elapsedTime);
			puzzleBase.Update(elapsedTime);
			wnd.Update(elapsedTime);
			
			foreach(ComboLabelEffect combo in comboEffectList) {
				combo.Update(elapsedTime);
			}
			Fade.Process();
		}
		
		public override void TaskDraw()
		{
			wnd.Draw();
			
			DrawLoading();
			// Until loading finishes, only the window and the loading display are drawn.
			if (!bLoaded)
				return;
			
			Fade.Draw();
			puzzleBase.Draw();
			
			dungeon.Draw();
			foreach(ComboLabelEffect combo in comboEffectList) {
				combo.Draw();
			}
			
			startLogo.Draw();
			clearLogo.Draw();
			
			if (Stat == PuzzleStat.Start || Stat == PuzzleStat.Game) {
				DrawPause();
			}
		}
		
		protected override bool IsProcPause()
		{
			// Pause is processed only when the fade is done, the global pause flag is set, and
			// Stat is Start or Game.
			if( !Fade.IsComplete()) return false;
			if( !GameMain.IsPause) return false;
			if( (Stat != PuzzleStat.Game) && (Stat != PuzzleStat.Start)) {
				return false;
			}
			return true;
		}

		public override void InitStage(float x, float y)
		{
			puzzleBase = new TutorialStage5(this, x, y);
		}

		public override void HandleStopBlockAll()
		{
			base.HandleStopBlockAll();
			
			// Advances one step on every call, including steps that NextStep has no case for.
			NextStep();
			
			switch (Step) {
			// Steps 6 and 9 show no message: all blocks become touchable, and a nutrient block
			// placed by the previous rebuild becomes the single target, the lizard at (1,2) from
			// step 5 and the dragon at (3,2) from step 8.
			case 6:
				for(int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
					PuzzleColumn column = puzzleBase.GetBlockColumn(i);
					for(int j = 0; j < column.Count; j++) {
						PuzzleBlock block = column[j];
						block.Touchable = true;
					}
				}
				puzzleBase.GetBlock(1, 2).Clashable = true;
				puzzleBase.GetBlock(1, 2).Touchable = true;
				puzzleBase.GetBlock(1, 2).IsTraining = true;
				break;
			case 9:
				for(int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
					PuzzleColumn column = puzzleBase.GetBlockColumn(i);
					for(int j = 0; j < column.Count; j++) {
						PuzzleBlock block = column[j];
						block.Touchable = true;
					}
				}
				puzzleBase.GetBlock(3, 2).Clashable = true;
				puzzleBase.GetBlock(3, 2).Touchable = true;
				puzzleBase.GetBlock(3, 2).IsTraining = true;
				break;
			default:
				break;
			}
		}
		
		public override void SetTouchCount(int num)
		{
		}

		/// <summary>
		/// Raises Step and runs its setup; most steps lock touch, show a message, and leave the
		/// board change to a finish delegate that clears itself after running once.
		/// </summary>
		void NextStep()
		{
			Step++;

			switch (Step) {
			case 1:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_5a), PuzzleMessage.FaceType.Maou1, 5.0f);
				break;
			case 2:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_5b), PuzzleMessage.FaceType.Maou1, 5.0f);
				// Turns every block into a locked, non-nutrient clay block, drops the board again,
				// then makes (1,2) moss and (5,2) insect, both nutrient-marked.
				wnd.SetFinishMessageDelegate(delegate() {
					for(int r = 0; r < puzzleBase.GetBlockColumnList().Count; r++) {
						PuzzleColumn column = puzzleBase.GetBlockColumn(r);
						for(int i = 0; i < column.Count; i++) {
							PuzzleBlock block = column[i];
							block.Clashable = false;
							block.Slidable = false;
							block.Touchable = false;
							block.IsNutrient = false;
							// Offsets each block by one full board height from its row so
							// DropBlockAll can drop it back in; with a block height of 40 and 6
							// rows, it starts 240 away.
							block.Y = puzzleBase.GetBlockPosY(i) - PuzzleBase.blockSize.Y * puzzleBase.VertCount;
							block.Type = BlockType.Clay;
						}
					}
					puzzleBase.DropBlockAll();
					// Types are assigned just after DropBlockAll is called, so these two blocks
					// stand out from the all-clay board.
					puzzleBase.GetBlock(1, 2).Type = BlockType.Moss;
					puzzleBase.GetBlock(1, 2).IsNutrient = true;
					puzzleBase.GetBlock(5, 2).Type = BlockType.Insect;
					puzzleBase.GetBlock(5, 2).IsNutrient = true;
					wnd.SetFinishMessageDelegate(null);
				}
				);
				break;
			case 3:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_5c), PuzzleMessage.FaceType.Maou1, 5.0f);
				// Re-enables touch on every block and makes the moss at (1,2) the clashable
				// target.
				wnd.SetFinishMessageDelegate(delegate() {
					for(int r = 0; r < puzzleBase.GetBlockColumnList().Count; r++) {
						PuzzleColumn column = puzzleBase.GetBlockColumn(r);
						for(int i = 0; i < column.Count; i++) {
							PuzzleBlock block = column[i];
							block.Touchable = true;
						}
					}
					
					puzzleBase.GetBlock(1, 2).Clashable = true;
					puzzleBase.GetBlock(1, 2).Touchable = true;
					puzzleBase.GetBlock(1, 2).IsTraining = true;
					wnd.SetFinishMessageDelegate(null);
				}
				);
				break;
			case 4:
				// Touch is locked while message 5d shows; the delegate unlocks it and targets the
				// insect at (5,2).
				SetBlockTouchable(false);
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_5d), PuzzleMessage.FaceType.Maou1, 5.0f);
				wnd.SetFinishMessageDelegate(delegate() {
					SetBlockTouchable(true);
					puzzleBase.GetBlock(5, 2).Clashable = true;
					puzzleBase.GetBlock(5, 2).Touchable = true;
					puzzleBase.GetBlock(5, 2).IsTraining = true;
					wnd.SetFinishMessageDelegate(null);
				}
				);
				break;
			case 5:
				// Repeats the step-2 rebuild with a lizard at (1,2) and a demon at (5,2); the
				// lizard becomes the target in step 6.
				SetBlockTouchable(false);
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_5e), PuzzleMessage.FaceType.Maou1, 5.0f);
				wnd.SetFinishMessageDelegate(delegate() {
					for(int r = 0; r < puzzleBase.GetBlockColumnList().Count; r++) {
						PuzzleColumn column = puzzleBase.GetBlockColumn(r);
						for(int i = 0; i < column.Count; i++) {
							PuzzleBlock block = column[i];
							block.Clashable = false;
							block.Touchable = false;
							block.Slidable = false;
							block.IsNutrient = false;
							block.Y = puzzleBase.GetBlockPosY(i) - PuzzleBase.blockSize.Y * puzzleBase.VertCount;
							block.Type = BlockType.Clay;
						}
					}
					puzzleBase.DropBlockAll();
					puzzleBase.GetBlock(1, 2).Type = BlockType.Lizard;
					puzzleBase.GetBlock(1, 2).IsNutrient = true;
					puzzleBase.GetBlock(5, 2).Type = BlockType.Demon;
					puzzleBase.GetBlock(5, 2).IsNutrient = true;
					wnd.SetFinishMessageDelegate(null);
				}
				);
				break;
			case 7:
				// Touch is locked while message 5f shows; the delegate unlocks it and targets the
				// demon at (5,2).
				SetBlockTouchable(false);
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_5f), PuzzleMessage.FaceType.Maou1, 5.0f);
				wnd.SetFinishMessageDelegate(delegate() {
					SetBlockTouchable(true);
					puzzleBase.GetBlock(5, 2).Clashable = true;
					puzzleBase.GetBlock(5, 2).Touchable = true;
					puzzleBase.GetBlock(5, 2).IsTraining = true;
					wnd.SetFinishMessageDelegate(null);
				}
				);
				break;
			case 8:
				// This rebuild leaves a single dragon at (3,2), which becomes the target in step
				// 9.
				SetBlockTouchable(false);
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_5g), PuzzleMessage.FaceType.Maou1, 5.0f);
				wnd.SetFinishMessageDelegate(delegate() {
					for(int r = 0; r < puzzleBase.GetBlockColumnList().Count; r++) {
						PuzzleColumn column = puzzleBase.GetBlockColumn(r);
						for(int i = 0; i < column.Count; i++) {
							PuzzleBlock block = column[i];
							block.Clashable = false;
							block.Touchable = false;
							block.Slidable = false;
							block.IsNutrient = false;
							block.Y = puzzleBase.GetBlockPosY(i) - PuzzleBase.blockSize.Y * puzzleBase.VertCount;
							block.Type = BlockType.Clay;
						}
					}
					puzzleBase.DropBlockAll();
					puzzleBase.GetBlock(3, 2).Type = BlockType.Dragon;
					puzzleBase.GetBlock(3, 2).IsNutrient = true;
					wnd.SetFinishMessageDelegate(null);
				}
				);
				break;
			case 10:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_5h), PuzzleMessage.FaceType.Maou1, 5.0f);
				// The clear logo runs until the stage-clear music has stopped or the screen is
				// touched; it starts only after the message window has faded out.
				wnd.SetFinishFadeOutDelegate(delegate() {
					clearLogo.Start(15, () => (
					                          !SoundDef.IsPlayBGM() || libdef.g_Touch.touchScreen(TouchStatus.Down)) );
					wnd.SetFinishFadeOutDelegate(null);
					SoundDef.PlayBGM("/Application/SoundData/bgm/23_StageClear_(091021).mp3", 0, false);
				}
				);
				break;
			default:
				break;
			}
			
			Console.WriteLine("Tutorial:" + Step);
		}

		/// <summary>
		/// Sets Touchable on every block by walking each column's own block list, so columns of any
		/// length are covered.
		/// </summary>
		void SetBlockTouchable(bool touchable)
		{
			for(int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
				PuzzleColumn column = puzzleBase.GetBlockColumn(i);
				for(int j = 0; j < column.Count; j++) {
					PuzzleBlock block = column[j];
					block.Touchable = touchable;
				}
			}
		}
	}
}
