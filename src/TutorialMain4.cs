/*
 * Runs the fourth tutorial as a scripted sequence of steps on top of EndlessMain's puzzle board
 * and dungeon. TaskAction moves Stat from Init (texture loading) through Start and Game to Finish.
 * The Step counter, raised only by NextStep, decides which blocks are live and which tutor message
 * is shown. HandleDeleteBlock, HandleStopBlockAll, HandleTouchBlock and SetTouchCount each check
 * Step to decide when to advance, and NextStep attaches one-shot window delegates that rebuild the
 * board once a message closes. Finishing raises the saved training progress to at least 4.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
	public class TutorialMain4 : EndlessMain
	{
		/// <summary>
		/// Counts SetTouchCount calls made during step 6; ten of them move the tutorial to step 7.
		/// </summary>
		int touchCount = 0;
		PuzzleLogoEffect startLogo;
		PuzzleLogoEffect clearLogo;

		/// <summary>
		/// Starts at 0 and is raised by one on each NextStep call, which prints the new value to
		/// the console.
		/// </summary>
		int step;		public int Step { get { return step; } set { step = value; } }
		
		public TutorialMain4()
		{
			Step = 0;
			
			dungeon.HeroPosY = Display.Height2D / 2;
			// Monster attacks are turned off, and the lines below switch off nutrient blocks and
			// set their rate to zero.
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
			// The clear logo does not fade out on its own; its end is decided by the condition
			// passed to Start in NextStep step 7.
			clearLogo.IsFadeOut = false;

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

				// The window is unlocked as soon as textures are in, but leaving Init also waits
				// for its message to end.
				if (TextureManager.IsLoadedAll())
					wnd.Fixed = false;

				if (TextureManager.IsLoadedAll() && wnd.IsEndMessageWindow()) {
					bLoaded = true;
					touchAnim.Suspend();
					
					Stat = PuzzleStat.Start;
					
					// This first NextStep moves Step from 0 to 1 and opens the first tutor
					// message; the Start stage then waits for it to close.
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
					puzzleBase.DropBlockAll();
				}
				break;
			case PuzzleStat.Game:
				
				switch (Step) {
				case 6:
					startLogo.Update(elapsedTime);
					// In step 6 the board takes input only once the message window is idle and the
					// mission-start logo has finished.
					puzzleBase.Enable = (wnd.stat == MessageWindow.State.None && startLogo.IsEndEffect());
					break;
				case 7:
					clearLogo.Update(elapsedTime);
					// When the clear logo ends, the screen fades to black and the music stops;
					// Finish then waits for the fade to complete.
					if (clearLogo.IsEndEffect()) {
						Fade.StartBlackOut(-1, 0);
						SoundDef.StopBGM(1);
						Stat = PuzzleStat.Finish;
					}
					break;
				default:
					// In every other step the board takes input only while no message is open.
					puzzleBase.Enable = (wnd.stat == MessageWindow.State.None);
					break;
				}
				break;
			case PuzzleStat.Finish:
				if (!Fade.IsComplete())
					break;
				
				ProcClear();

				// Training progress is only raised to 4 and never lowered.
				if (libdef.g_pSaveData.save_sys_data.training < 4)
					libdef.g_pSaveData.save_sys_data.training = 4;
				break;
			case PuzzleStat.Restart:
				break;
			}
			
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
			puzzleBase = new TutorialStage4(this, x, y);
		}

		public override void HandleDeleteBlock(PuzzleBlock block, int blockNum)
		{
			base.HandleDeleteBlock(block, blockNum);

			// Deleting a block while still on step 1 advances to step 2.
			if (Step == 1)
				NextStep();
		}

		public override void HandleTouchBlock(PuzzleBlock block)
		{
			// In step 4 the touched block loses its training mark, and the block at column 5, row
			// 2 becomes the next target.
			if (Step == 4) {
				block.IsTraining = false;
				puzzleBase.GetBlock(5, 2).Clashable = true;
				puzzleBase.GetBlock(5, 2).IsTraining = true;
			}
			else if (Step == 5) {
				// In step 5, touch-drop turns back on and column 1, which the step-3 layout kept
				// from dropping, may drop again.
				PuzzleBase.touchDrop = true;
				
				for(int i = 0; i < puzzleBase.VertCount; i++)
					puzzleBase.GetBlock(1, i).Droppable = true;
			}
		}
		
		public override void HandleStopBlockAll()
		{
			base.HandleStopBlockAll();
			
			// Each call below step 6 advances one step; from step 6 on, only SetTouchCount moves
			// the tutorial forward.
			if (Step < 6)
				NextStep();
			
			switch (Step) {
			// The newly reached step makes a single highlighted block clashable: (3,3) in step 2
			// and (1,1) in step 4.
			case 2:
				puzzleBase.GetBlock(3, 3).Clashable = true;
				puzzleBase.GetBlock(3, 3).IsTraining = true;
				break;
			case 4:
				puzzleBase.GetBlock(1, 1).Clashable = true;
				puzzleBase.GetBlock(1, 1).IsTraining = true;
				break;
			}
		}
		
		public override void SetTouchCount(int num)
		{
			// In step 4 this shows the next message and moves to step 5; num is not used.
			if (Step == 4) {
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_4c), PuzzleMessage.FaceType.Maou1, 5.0f);
				NextStep();
			}
			
			if (Step == 6)
				touchCount++;

			// Ten counted touches start step 7 and stop input; the IsStop check holds this back
			// once the clear logo has started.
			if (touchCount >= 10 && clearLogo.IsStop()) {
				NextStep();
				puzzleBase.Enable = false;
			}
		}

		/// <summary>
		/// Raises Step by one and runs the setup for the new step; steps 2 and 5 have no case here
		/// and are set up in the block callbacks.
		/// </summary>
		void NextStep()
		{
			Step++;

			switch (Step) {
			case 1:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_4a), PuzzleMessage.FaceType.Maou1, 5.0f);
				// Each finish delegate clears itself, so it runs once, when the message it was set
				// with closes.
				wnd.SetFinishMessageDelegate(delegate() {
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 3:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_4b), PuzzleMessage.FaceType.Maou1, 5.0f);
				wnd.SetFinishMessageDelegate(delegate() {
					// Locks every block, places moss at (1,2), (2,1), (3,1), (5,0), (5,1) and
					// (5,3), and keeps column 1 from dropping until step 5.
					for(int i = 0; i < puzzleBase.HorzCount; i++) {
						for(int j = 0; j < puzzleBase.VertCount; j++) {
							PuzzleBlock block = puzzleBase.GetBlock(i, j);
							block.Clashable = false;
							block.Slidable = false;
							block.IsTraining = false;
						
							if (i == 1) {
								if (j == 2)
									block.Type = BlockType.Moss;
								block.Droppable = false;
							}
							else if (i == 2) {
								if (j == 1)
									block.Type = BlockType.Moss;
							}
							else if (i == 3) {
								if (j == 1)
									block.Type = BlockType.Moss;
							}
							else if (i == 5) {
								if (j == 0)
									block.Type = BlockType.Moss;
								if (j == 1)
									block.Type = BlockType.Moss;
								if (j == 3)
									block.Type = BlockType.Moss;
							}

							// Offsets each block by one full board height from its row so
							// DropBlockAll can drop it back in; with a block height of 40 and 6
							// rows, it starts 240 away.
							block.Y = puzzleBase.GetBlockPosY(j) - PuzzleBase.blockSize.Y * puzzleBase.VertCount;
						}
					}
					puzzleBase.DropBlockAll();
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 4:
				// touchDrop stays off from step 4 until the step-5 touch turns it back on.
				PuzzleBase.touchDrop = false;
				break;
			case 6:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_4d), PuzzleMessage.FaceType.Maou1, 5.0f);
				wnd.SetFinishMessageDelegate(delegate() {
					for(int i = 0; i < puzzleBase.HorzCount; i++) {
						for(int j = 0; j < puzzleBase.VertCount; j++) {
							PuzzleBlock block = puzzleBase.GetBlock(i, j);
							// Step 6 frees every block, randomizes the board, kills the monster,
							// and shows the start logo while input stays off.
							block.Clashable = block.Slidable = block.Droppable = true;
							block.IsTraining = false;
							block.Y = puzzleBase.GetBlockPosY(j) - PuzzleBase.blockSize.Y * puzzleBase.VertCount;
						}
					}
					puzzleBase.InitBlockRandom();
					puzzleBase.DropBlockAll();
					dungeon.BeginMonsterDead();
					startLogo.Start(15, null);
					puzzleBase.Enable = false;
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 7:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_4e), PuzzleMessage.FaceType.Maou1, 5.0f);
				wnd.SetFinishFadeOutDelegate(delegate() {
					// The clear logo runs until the stage-clear music has stopped or the screen is
					// touched; it starts only after the message window has faded out.
					clearLogo.Start(15, () => (
					                          !SoundDef.IsPlayBGM() || libdef.g_Touch.touchScreen(TouchStatus.Down)) );
					wnd.SetFinishFadeOutDelegate(null);
					SoundDef.PlayBGM("/Application/SoundData/bgm/23_StageClear_(091021).mp3", 0, false);
				});
				break;
			default:
				break;
			}
			
			Console.WriteLine("Tutorial:" + Step);
		}
	}
}
