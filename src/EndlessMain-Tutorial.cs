/*
 * Runs two scripted tutorial stages on top of the endless puzzle mode, each stepping through
 * numbered lessons held in a Step counter. Both move through the same stage states: Init waits for
 * textures and the intro window, Start waits for the first lesson message, Game runs the lesson,
 * and Finish records progress once the fade-out completes. NextStep shows each lesson message and
 * attaches a one-shot delegate that prepares the board when that message closes. Block callbacks
 * from the stage (blocks stopping, blocks deleted, touches) call NextStep to advance the lesson,
 * so the lesson order depends on when those callbacks arrive.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	/// <summary>
	/// Second tutorial: overlays two board pictures that fade in and out, then teaches single-block
	/// clears on fixed layouts. Steps run from 1 to 12, and step 12 ends the stage.
	/// </summary>
	public class TutorialMain2 : EndlessMain
	{
		/// <summary>
		/// boardSp1 is drawn for steps 0 to 2 and boardSp2 for steps 3 to 6; both take their alpha
		/// from boardAnim.
		/// </summary>
		private Sprite2D boardSp1;
		private Sprite2D boardSp2;
		/// <summary>
		/// Shared fade animation for both board pictures. It is suspended whenever no fade is
		/// running, and TaskAction only advances the step once a running fade ends.
		/// </summary>
		private IntAnimation boardAnim;

		/// <summary>
		/// Plays after the final lesson. IsFadeOut is turned off, and the Game state waits for
		/// IsEndEffect before fading the screen out.
		/// </summary>
		private PuzzleLogoEffect clearLogo;

		/// <summary>
		/// Lesson counter. Only NextStep changes it, and each call raises it by exactly one.
		/// </summary>
		public int Step { get; set; }

		public TutorialMain2() : base()
		{
			Step = 0;

			dungeon.HeroPosY = Display.Height2D / 2;
			dungeon.GetMonsterList().IsAttack = false;

			// The size is set in the load callback because SetDefaultSize needs the loaded
			// texture; the explicit width and height then replace it.
			boardSp1 = new Sprite2D(IntlPath.GetFilePath("/Application/trainingData/training2a.png", false), PuzzleMain.asyncLoad);
			boardSp1.SetOnLoadDelegate(() => {
				boardSp1.SetDefaultSize();
				boardSp1.Width = 784f;
				boardSp1.Height = 448f;
			});
			boardSp1.X = Display.Width2D / 2;
			boardSp1.Y = Display.Height2D / 2 - 50;
			boardSp1.Z = 17f;
			// Starts fully transparent; TaskDraw sets the real alpha from boardAnim every frame.
			boardSp1.A = 0;
			boardSp2 = new Sprite2D(IntlPath.GetFilePath("/Application/trainingData/training2b.png", false), PuzzleMain.asyncLoad);
			boardSp2.SetOnLoadDelegate(() => {
				boardSp2.SetDefaultSize();
				boardSp2.Width = 784f;
				boardSp2.Height = 448f;
			});
			boardSp2.X = Display.Width2D / 2;
			boardSp2.Y = Display.Height2D / 2 - 50;
			boardSp2.Z = 17f;
			boardSp2.A = 0;

			boardAnim = new IntAnimation(3, false);
			// Kept suspended until a lesson message's finish delegate resumes it, so the
			// Game-state check treats the board as idle.
			boardAnim.Suspend();

			clearLogo = new PuzzleLogoEffect("mission_clear");
			clearLogo.X = Display.Width2D / 2;
			clearLogo.Y = Display.Height2D / 2;
			clearLogo.Z = 10f;
			clearLogo.ScaleX = clearLogo.ScaleY = 2f;
			clearLogo.IsFadeOut = false;

			// Turns off nutrient mechanics so the scripted layouts behave the same on every run.
			PuzzleBlock.UseNutrient = false;
			PuzzleBase.nutrientRate = 0;

			// Begins with the screen blacked out; Init fades it back in once loading ends.
			Fade.StartBlackOut(0, 0);

			TextureManager.InitSyncLoad();
		}

		protected override void InitDungeon()
		{
			// Uses the tutorial dungeon and hides both gauges, so the lesson screen shows no
			// combat bars.
			dungeon = new TutorialDungeon(this, DungeonHero.HeroType.Hero, 1, PuzzleMain.hitPoint, PuzzleBase.heroTurn, true);
			dungeon.DispHeroGauge = dungeon.DispMonsterGauge = false;
		}

		public override void Dispose()
		{
			boardSp1.Dispose();
			boardSp1 = null;
			boardSp2.Dispose();
			boardSp2 = null;

			clearLogo.Dispose();
			clearLogo = null;

			base.Dispose();
		}

		public override void TaskAction()
		{
			// Called every frame so the synchronous loader can finish the textures that
			// IsLoadedAll checks in Init.
			TextureManager.SyncLoad();

			switch(Stat) {
			case PuzzleMain.PuzzleStat.Init:
				touchAnim.Process(elapsedTime);
				// The window is unfixed once textures load, which lets the player close it; the
				// stage starts only after that window has ended.
				if(TextureManager.IsLoadedAll()) wnd.Fixed = false;

				if(TextureManager.IsLoadedAll() && wnd.IsEndMessageWindow()) {
					bLoaded = true;
					touchAnim.Suspend();

					Stat = PuzzleMain.PuzzleStat.Start;
					// Shows the first lesson (Step 1) while still in Start, so the Start state
					// waits for that message to close.
					NextStep();

					dungeon.BeginWait(false);

					Fade.StartBlackIn(-1, 0);
					SoundDef.PlayBGM("/Application/SoundData/bgm/20_Briefing_(091021)_LOOP.mp3", 0.0f);
				}
				break;
			case PuzzleMain.PuzzleStat.Start:
				if(wnd.IsEndMessageWindow()) {
					Stat = PuzzleMain.PuzzleStat.Game;
					puzzleBase.Enable = true;
				}
				break;
			case PuzzleMain.PuzzleStat.Game:
				switch(Step) {
				// Steps 1 and 5 fade a board picture in. When the fade ends, NextStep moves on to
				// the fade-out step (2 or 6).
				case 1:
				case 5:
					if(!boardAnim.IsSuspend()) {
						boardAnim.Process(elapsedTime);
						if(boardAnim.IsEndAnimation()) {
							boardAnim.Suspend();
							NextStep();
						}
					}
					break;
				// Steps 2 and 6 fade the picture out. When the fade ends, NextStep moves to the
				// next spoken lesson (3 or 7).
				case 2:
				case 6:
					if(!boardAnim.IsSuspend()) {
						boardAnim.Process(elapsedTime);
						if(boardAnim.IsEndAnimation()) {
							boardAnim.Suspend();
							NextStep();
						}
					}
					break;
				// Ends the tutorial once the clear logo's effect is done; moving to Finish also
				// disables puzzle input below.
				case 12:
					clearLogo.Update(elapsedTime);
					if(clearLogo.IsEndEffect()) {
						Fade.StartBlackOut(-1, 0);
						SoundDef.StopBGM(1f);
						Stat = PuzzleMain.PuzzleStat.Finish;
					}
					break;
				}

				// Puzzle input is allowed only while no message is shown, no board fade runs, the
				// clear logo is idle and the stage is not finishing.
				if(wnd.stat == MessageWindow.State.None && boardAnim.IsSuspend() && clearLogo.IsStop() && Stat != PuzzleMain.PuzzleStat.Finish) {
					puzzleBase.Enable = true;
				}
				else {
					puzzleBase.Enable = false;
				}
				break;
			case PuzzleMain.PuzzleStat.Finish:
				// Waits for the black-out from step 12 to finish before clearing the stage.
				if(!Fade.IsComplete()) break;

				ProcClear();

				// Only raises the saved tutorial progress, so replaying an earlier tutorial never
				// lowers it.
				if(libdef.g_pSaveData.save_sys_data.training < 2)
					libdef.g_pSaveData.save_sys_data.training = 2;
				break;
			case PuzzleMain.PuzzleStat.Restart:
				break;
			}

			if(Stat == PuzzleMain.PuzzleStat.Start || Stat == PuzzleMain.PuzzleStat.Game) {
				BeginPause();
			}

			dungeon.Update(elapsedTime);

			puzzleBase.Update(elapsedTime);

			wnd.Update(elapsedTime);
			foreach(ComboLabelEffect effect in comboEffectList) {
				effect.Update(elapsedTime);
			}

			Fade.Process();
		}

		public override void TaskDraw()
		{
			wnd.Draw();
			DrawLoading();

			// Until Init completes, only the message window and the loading indicator are drawn.
			if(bLoaded == false) return;

			Fade.Draw();
			puzzleBase.Draw();

			dungeon.Draw();

			foreach(ComboLabelEffect effect in comboEffectList) {
				effect.Draw();
			}

			// Picks the board picture for the current step. The cast to byte is safe because the
			// fade key values stay between 0 and 128.
			if(Step <= 2) {
				boardSp1.A = (byte)boardAnim.GetNowValue();
				boardSp1.Draw();
			}
			else if(Step <= 6) {
				boardSp2.A = (byte)boardAnim.GetNowValue();
				boardSp2.Draw();
			}

			clearLogo.Draw();

			if(Stat == PuzzleMain.PuzzleStat.Start || Stat == PuzzleMain.PuzzleStat.Game) {
				DrawPause();
			}
		}

		protected override bool IsProcPause()
		{
			// Pausing is blocked during any fade and outside the Start and Game states.
			if(!Fade.IsComplete()) return false;
			if(!GameMain.IsPause) return false;
			if(Stat != PuzzleMain.PuzzleStat.Game && Stat != PuzzleMain.PuzzleStat.Start) return false;
			
			return true;
		}

		public override void InitStage(float x, float y)
		{
			puzzleBase = new TutorialStage2(this, x, y);
		}

		public override void HandleDeleteBlock(PuzzleBlock block, int blockNum)
		{
			base.HandleDeleteBlock(block, blockNum);
		}

		/// <summary>
		/// Every stop of all falling blocks advances one lesson. Steps 4 and 8 have no message;
		/// instead the player must clear the highlighted block, whose next stop advances again.
		/// </summary>
		public override void HandleStopBlockAll()
		{
			base.HandleStopBlockAll();

			NextStep();

			switch(Step) {
			case 4:
				puzzleBase.GetBlock(3, 2).Clashable = true;
				puzzleBase.GetBlock(3, 2).IsTraining = true;
				break;
			case 8:
				puzzleBase.GetBlock(3, 3).Clashable = true;
				puzzleBase.GetBlock(3, 3).IsTraining = true;
				break;
			}
		}

		/// <summary>
		/// Left empty, so touch counts have no effect in this tutorial.
		/// </summary>
		public override void SetTouchCount(int num)
		{
		}

		/// <summary>
		/// Raises Step and starts that step's message; steps 4 and 8 only log. Each delegate clears
		/// itself after running, so it fires for one message only.
		/// </summary>
		private void NextStep()
		{
			Step++;
			switch(Step) {
			case 1:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2a), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					boardAnim.Resume();
					// Fade-in keys: 0 rising to 128, then holding at 128, which reaches boardSp1
					// or boardSp2 as alpha.
					boardAnim.SetFrame(0, 0, 5);
					boardAnim.SetFrame(1, 128, 25);
					boardAnim.SetFrame(2, 128, 0);
					boardAnim.SetForward();
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 2:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2b), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					boardAnim.Resume();
					// Fade-out keys: 128 falling to 0.
					boardAnim.SetFrame(0, 128, 15);
					boardAnim.SetFrame(1, 0, 1);
					boardAnim.SetFrame(2, 0, 0);
					boardAnim.SetForward();
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 3:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2c), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					// Dropping the board triggers HandleStopBlockAll when the blocks land, which
					// moves the lesson to step 4.
					puzzleBase.DropBlockAll();
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 5:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2d), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					boardAnim.Resume();
					boardAnim.SetFrame(0, 0, 5);
					boardAnim.SetFrame(1, 128, 25);
					boardAnim.SetFrame(2, 128, 0);
					boardAnim.SetForward();
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 6:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2e), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					boardAnim.Resume();
					boardAnim.SetFrame(0, 128, 15);
					boardAnim.SetFrame(1, 0, 1);
					boardAnim.SetFrame(2, 0, 0);
					boardAnim.SetForward();
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 7:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2f), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					// Rebuilds the board as locked Clay blocks. Each block starts one full board
					// height above its slot, so DropBlockAll makes it fall into place.
					for(int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
						PuzzleColumn blockColumn = puzzleBase.GetBlockColumn(i);
						for(int j = 0; j < blockColumn.Count; j++) {
							PuzzleBlock block = blockColumn[j];
							block.Type = BlockType.Clay;
							block.Clashable = false;
							block.Slidable = false;
							block.X = puzzleBase.GetBlockPosX(i);
							block.Y = puzzleBase.GetBlockPosY(j) - PuzzleBase.blockSize.Y * puzzleBase.VertCount;
							// Places the typed blocks by column and row. For example, column 3
							// gets Dragon at row 1, Demon at row 2 and Insect at row 4.
							if(i == 1) {
								if(j == 3) block.Type = BlockType.Insect;
							}
							else if(i == 2) {
								if(j == 2) block.Type = BlockType.Demon;
								if(j == 3) block.Type = BlockType.Insect;
							}
							else if(i == 3) {
								if(j == 1) block.Type = BlockType.Dragon;
								if(j == 2) block.Type = BlockType.Demon;
								if(j == 4) block.Type = BlockType.Insect;
							}
							else if(i == 4) {
								if(j == 4) block.Type = BlockType.Lizard;
							}
							else if(i == 5) {
								if(j == 1) block.Type = BlockType.Dragon;
								if(j == 3) block.Type = BlockType.Lizard;
							}
						}
					}
					puzzleBase.DropBlockAll();
					// Input stays off until the drop lands; the landing then advances to step 8,
					// which unlocks block (3,3).
					puzzleBase.Enable = false;
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 9:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2g), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					// Steps 9, 10 and 11 each lock the whole board and open one block in column 4,
					// at rows 3, 2 and 1. Clearing it and letting the blocks stop moves to the
					// next step.
					for(int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
						PuzzleColumn blockColumn = puzzleBase.GetBlockColumn(i);
						for(int j = 0; j < blockColumn.Count; j++) {
							PuzzleBlock block = blockColumn[j];
							block.Clashable = false;
							block.Slidable = false;
						}
					}
					puzzleBase.GetBlock(4, 3).Clashable = true;
					puzzleBase.GetBlock(4, 3).IsTraining = true;
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 10:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2h), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					for(int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
						PuzzleColumn blockColumn = puzzleBase.GetBlockColumn(i);
						for(int j = 0; j < blockColumn.Count; j++) {
							PuzzleBlock block = blockColumn[j];
							block.Clashable = false;
							block.Slidable = false;
						}
					}
					puzzleBase.GetBlock(4, 2).Clashable = true;
					puzzleBase.GetBlock(4, 2).IsTraining = true;
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 11:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2i), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					for(int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
						PuzzleColumn blockColumn = puzzleBase.GetBlockColumn(i);
						for(int j = 0; j < blockColumn.Count; j++) {
							PuzzleBlock block = blockColumn[j];
							block.Clashable = false;
							block.Slidable = false;
						}
					}
					puzzleBase.GetBlock(4, 1).Clashable = true;
					puzzleBase.GetBlock(4, 1).IsTraining = true;
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 12:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_2j), PuzzleMessage.FaceType.Maou1, 5f);
				// The clear logo starts only after the message fades out. It ends when the clear
				// music stops or the screen is touched.
				wnd.SetFinishFadeOutDelegate(() => {
					clearLogo.Start(15, () => {
						return !SoundDef.IsPlayBGM() || libdef.g_Touch.touchScreen(TouchStatus.Down);
					});
					wnd.SetFinishFadeOutDelegate(null);
					SoundDef.PlayBGM("/Application/SoundData/bgm/23_StageClear_(091021).mp3", 0.0f, false);
				});
				break;
			}
			Console.WriteLine("Tutorial:" + Step);
		}
	}

	/// <summary>
	/// Third tutorial: teaches clearing a block, then sliding one block beside another, then free
	/// play where ten touch counts finish the stage.
	/// </summary>
	public class TutorialMain3 : EndlessMain
	{
		PuzzleLogoEffect startLogo;
		PuzzleLogoEffect clearLogo;

		public int Step { get; set; }

		/// <summary>
		/// Counts SetTouchCount calls during step 4; ten of them finish the free play.
		/// </summary>
		private int touchCount = 0;

		public TutorialMain3() : base()
		{
			Step = 0;

			dungeon.HeroPosY = Display.Height2D / 2;
			dungeon.GetMonsterList().IsAttack = false;

			startLogo = new PuzzleLogoEffect("mission_start");
			startLogo.X = Display.Width2D / 2;
			startLogo.Y = Display.Height2D / 2;
			startLogo.Z = 10f;
			// Unlike clearLogo, startLogo keeps its default fade-out.
			startLogo.ScaleY = startLogo.ScaleX = 2f;

			clearLogo = new PuzzleLogoEffect("mission_clear");
			clearLogo.X = Display.Width2D / 2;
			clearLogo.Y = Display.Height2D / 2;
			clearLogo.Z = 10f;
			clearLogo.ScaleY = clearLogo.ScaleX = 2f;
			clearLogo.IsFadeOut = false;

			PuzzleBlock.UseNutrient = false;
			PuzzleBase.nutrientRate = 0;

			Fade.StartBlackOut(0, 0);

			TextureManager.InitSyncLoad();
		}

		protected override void InitDungeon()
		{
			dungeon = new TutorialDungeon(this, DungeonHero.HeroType.Hero, 1, PuzzleMain.hitPoint, PuzzleBase.heroTurn, true);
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
			TextureManager.SyncLoad();

			switch(Stat) {
			case PuzzleMain.PuzzleStat.Init:
				touchAnim.Process(elapsedTime);
				if(TextureManager.IsLoadedAll()) wnd.Fixed = false;

				if(TextureManager.IsLoadedAll() && wnd.IsEndMessageWindow()) {
					bLoaded = true;
					touchAnim.Suspend();

					Stat = PuzzleMain.PuzzleStat.Start;
					NextStep();

					dungeon.BeginWait(false);

					Fade.StartBlackIn(-1, 0);
					SoundDef.PlayBGM("/Application/SoundData/bgm/20_Briefing_(091021)_LOOP.mp3", 0.0f);
				}
				break;
			case PuzzleMain.PuzzleStat.Start:
				if(wnd.IsEndMessageWindow()) {
					Stat = PuzzleMain.PuzzleStat.Game;
					puzzleBase.Enable = true;
					// Unlike TutorialMain2, the first drop happens here; its landing raises Step
					// from 1 to 2.
					puzzleBase.DropBlockAll();
				}
				break;
			case PuzzleMain.PuzzleStat.Game:
				switch(Step) {
				// During free play, input stays disabled until the start logo's effect has
				// finished and no message is shown.
				case 4:
					startLogo.Update(elapsedTime);
					puzzleBase.Enable = wnd.stat == MessageWindow.State.None && startLogo.IsEndEffect() ? true : false;
					break;
				case 5:
					clearLogo.Update(elapsedTime);
					if(clearLogo.IsEndEffect()) {
						Fade.StartBlackOut(-1, 0);
						SoundDef.StopBGM(1f);
						Stat = PuzzleMain.PuzzleStat.Finish;
					}
					break;
				default:
					// Steps 1 to 3 allow input whenever no message window is up.
					puzzleBase.Enable = wnd.stat == MessageWindow.State.None;
					break;
				}
				break;
			case PuzzleMain.PuzzleStat.Finish:
				if(!Fade.IsComplete()) break;

				ProcClear();

				// Raises saved tutorial progress to at least 3, and never lowers it.
				if(libdef.g_pSaveData.save_sys_data.training < 3)
					libdef.g_pSaveData.save_sys_data.training = 3;
				break;
			case PuzzleMain.PuzzleStat.Restart:
				break;
			}

			if(Stat == PuzzleMain.PuzzleStat.Start || Stat == PuzzleMain.PuzzleStat.Game) {
				BeginPause();
			}

			dungeon.Update(elapsedTime);

			puzzleBase.Update(elapsedTime);

			wnd.Update(elapsedTime);
			foreach(ComboLabelEffect effect in comboEffectList) {
				effect.Update(elapsedTime);
			}

			Fade.Process();
		}

		public override void TaskDraw()
		{
			wnd.Draw();
			DrawLoading();

			if(bLoaded == false) return;

			Fade.Draw();
			puzzleBase.Draw();

			dungeon.Draw();

			foreach(ComboLabelEffect effect in comboEffectList) {
				effect.Draw();
			}

			startLogo.Draw();
			clearLogo.Draw();

			if(Stat == PuzzleMain.PuzzleStat.Start || Stat == PuzzleMain.PuzzleStat.Game) {
				DrawPause();
			}
		}

		protected override bool IsProcPause()
		{
			if(!Fade.IsComplete()) return false;
			if(!GameMain.IsPause) return false;
			if(Stat != PuzzleMain.PuzzleStat.Game && Stat != PuzzleMain.PuzzleStat.Start) return false;

			return true;
		}

		public override void InitStage(float x, float y)
		{
			puzzleBase = new TutorialStage3(this, x, y);
		}

		public override void HandleDeleteBlock(PuzzleBlock block, int blockNum)
		{
			base.HandleDeleteBlock(block, blockNum);

			// Only a deletion while still at step 1 advances the lesson; later deletions rely on
			// the stop callback instead.
			if(Step == 1) {
				NextStep();
			}
		}

		public override void HandleTouchBlock(PuzzleBlock block)
		{
			// During the slide lesson, the first touched block is locked and the hint moves to
			// block (1,0).
			if(Step == 3) {
				block.IsTraining = false;
				block.Clashable = false;
				block.Slidable = false;
				puzzleBase.GetBlock(1, 0).IsTraining = true;
			}
		}

		public override void HandleStopBlockAll()
		{
			base.HandleStopBlockAll();

			// Advances on each landing up to step 4; in free play, landings no longer change the
			// step.
			if(Step < 4) {
				NextStep();
			}

			switch(Step) {
			case 2:
				// Step 2 opens only block (1,1) for the player to clear.
				puzzleBase.GetBlock(1, 1).Clashable = true;
				puzzleBase.GetBlock(1, 1).IsTraining = true;
				break;
			}
		}

		public override void SetTouchCount(int num)
		{
			// Only calls during step 4 add to the count. The threshold check runs on every call,
			// but the count cannot reach 10 before step 4.
			if(Step == 4)
				touchCount += 1;
			if(touchCount >= 10 && clearLogo.IsStop()) {
				NextStep();
				puzzleBase.Enable = false;
			}
		}

		/// <summary>
		/// Steps 1, 3, 4 and 5 show messages; step 2 only logs and waits for the player's clear.
		/// </summary>
		private void NextStep()
		{
			Step++;
			switch(Step) {
			case 1:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_3a), PuzzleMessage.FaceType.Maou1, 5f);
				break;
			case 3:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_3b), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					// Locks the whole board and keeps column 2 from dropping, with touch drops
					// off. This leaves block (1,0) free to slide and block (2,0) free to clear.
					for(int i = 0; i < puzzleBase.HorzCount; i++) {
						for(int j = 0; j < puzzleBase.VertCount; j++) {
							PuzzleBlock block = puzzleBase.GetBlock(i, j);
							block.Clashable = false;
							block.Slidable = false;
							if(i == 2) block.Droppable = false;
						}
					}
					PuzzleBase.touchDrop = false;
					puzzleBase.GetBlock(1, 0).Slidable = true;
					puzzleBase.GetBlock(2, 0).Clashable = true;
					puzzleBase.GetBlock(2, 0).IsTraining = true;
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 4:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_3c), PuzzleMessage.FaceType.Maou1, 5f);
				wnd.SetFinishMessageDelegate(() => {
					// Restores every block flag and touch drops, then rerolls and drops the board
					// for free play. The start logo runs while input is disabled.
					for(int i = 0; i < puzzleBase.HorzCount; i++) {
						for(int j = 0; j < puzzleBase.VertCount; j++) {
							PuzzleBlock block = puzzleBase.GetBlock(i, j);
							block.Clashable = true;
							block.Slidable = true;
							block.Droppable = true;
							block.IsTraining = false;
						}
					}
					PuzzleBase.touchDrop = true;
					puzzleBase.InitBlockRandom();
					puzzleBase.DropBlockAll();
					dungeon.BeginMonsterDead();
					startLogo.Start(15, null);
					puzzleBase.Enable = false;
					wnd.SetFinishMessageDelegate(null);
				});
				break;
			case 5:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_3d), PuzzleMessage.FaceType.Maou1, 5f);
				// Same ending as TutorialMain2: the clear logo and music start once the last
				// message fades out.
				wnd.SetFinishFadeOutDelegate(() => {
					clearLogo.Start(15, () => {
						return !SoundDef.IsPlayBGM() || libdef.g_Touch.touchScreen(TouchStatus.Down);
					});
					wnd.SetFinishFadeOutDelegate(null);
					SoundDef.PlayBGM("/Application/SoundData/bgm/23_StageClear_(091021).mp3", 0.0f, false);
				});
				break;
			}
			Console.WriteLine("Tutorial:" + Step);
		}
	}
}
