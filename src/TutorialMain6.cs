/*
 * Runs the sixth tutorial as a scripted lesson on top of the endless puzzle mode, followed by a
 * timed normal round. TaskAction drives a Stat state machine (Init, Start, Game, then Clear or
 * GameOver, Result, Finish). Inside Game, the Step counter walks the lesson: NextStep shows a
 * dialogue and usually installs a finish-message delegate that unlocks particular blocks, and the
 * block-stopped, touch-count and special-attack overrides call NextStep to continue. From step 17
 * the board is refilled and the clock runs. TaskDraw renders the same objects, plus the dimming
 * mask, Maou animation and bouncing arrow while their animations are active.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;


namespace Mellavia
{
	public class TutorialMain6 : EndlessMain
	{
		private PuzzleLogoEffect startLogo;
		private PuzzleLogoEffect clearLogo;
		private PuzzleLogoEffect failLogo;
		private DungeonScroll dungeonSp;
		private Sprite2D maskSp;
		private IntAnimation maskAnim;
		private FrameAnimation maouAnim;
		private Sprite2D arrowSp;
		private Animation arrowAnim;
		private Vector2 arrowPos;

		/// <summary>
		/// Changed only by NextStep. Below 17 is the scripted lesson, 17 is the closing message
		/// before the round, and 18 or more is the timed round with the clock running.
		/// </summary>
		public int Step { get; set; }

		/// <summary>
		/// Board cells as (column, row) in X and Y. TargetingSpecialAttack marks them and
		/// ProcSpecialAttack converts them to Ojama, so the two calls must run in that order.
		/// </summary>
		private List<Vector2> targetIndex = new List<Vector2>();

		public TutorialMain6(EndlessInfo endlessInfo) :
			base(endlessInfo,0,0)
		{
			Step = 0;

			dungeonSp = new DungeonScroll(0);
			dungeonSp.IsTutorial = true;


			maskSp = new Sprite2D("/Application/CommonData/Image/white_pixel.png",false);
			maskSp.Color = new Rgba(0, 0, 0, 128);

			maskSp.Width = 376;
			maskSp.Height = Display.Height2D;
			// X is half the width, so with a centred origin the mask spans 0 to 376 from the left
			// edge; when mirrored it sits on the right and ends 56 pixels short of the screen
			// edge.
			maskSp.X = ( !PuzzleMain.isMirror ) ? maskSp.Width / 2 : Display.Width2D - maskSp.Width / 2 - 56;
			maskSp.Y = Display.Height2D / 2;

			// Starts transparent; TaskDraw overwrites A from maskAnim on every frame that the
			// animation is not suspended.
			maskSp.A = 0;
			maskAnim = new IntAnimation((uint)2,false,0);

			
			maouAnim = DungeonHero.CreateHeroAnimation(DungeonHero.HeroType.Maou, 1, 0, true);
			maouAnim.X = ( !PuzzleMain.isMirror ) ? 182 : Display.Width2D - 210;
			maouAnim.Y = Display.Height2D / 2;
			maouAnim.ScaleY = maouAnim.ScaleX = 2;

			arrowSp = new Sprite2D("/Application/C/trainingData/arrow.png", PuzzleMain.asyncLoad);
			arrowSp.SetOnLoadDelegate( () =>
			                          {
				arrowSp.SetDefaultSize();
			});

			arrowAnim = new Animation((uint)3,true,false,0);
			// Suspended means the arrow is neither processed nor drawn until BeginArrow resumes
			// it.
			arrowAnim.Suspend();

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

			failLogo = new PuzzleLogoEffect("mission_failed");
			failLogo.X = Display.Width2D / 2;
			failLogo.Y = Display.Height2D / 2;
			failLogo.Z = 10;
			failLogo.ScaleX = failLogo.ScaleY = 2.0f;
			failLogo.IsFadeOut = false;

			// Nutrients stay off for the lesson. Step 14 raises the rate to 100 for one exercise,
			// step 15 sets it back to 0, and step 17 turns UseNutrient on for the round.
			PuzzleBlock.UseNutrient = false;
			PuzzleBase.nutrientRate = 0;

			// The screen starts black; Init fades it in only after the textures and the opening
			// window are done.
			Fade.StartBlackOut(0, 0);

			// Pairs with SyncLoad on every TaskAction frame and with the IsLoadedAll checks in
			// Init.
			TextureManager.InitSyncLoad();
		}

		public override void Dispose()
		{
			startLogo.Dispose();
			startLogo = null;

			clearLogo.Dispose();
			clearLogo = null;

			failLogo.Dispose();
			failLogo = null;

			dungeonSp.Dispose ();
			dungeonSp = null;

			maskSp.Dispose();
			maskSp = null;

			maouAnim.Dispose();
			maouAnim = null;

			base.Dispose();
		}

		public override void TaskAction ()
		{
			TextureManager.SyncLoad();
			
			switch( Stat )
			{
			case PuzzleStat.Init:
				touchAnim.Process(elapsedTime);
				if (TextureManager.IsLoadedAll()) wnd.Fixed = false;

				if( TextureManager.IsLoadedAll() &&  wnd.IsEndMessageWindow() )
				{
					// Until this is set, TaskDraw shows only the message window and the loading
					// display.
					bLoaded = true;
					touchAnim.Suspend();

					wnd.BeginMessage( UIStringTable.Get (UIStringID.ID_MAOU_TUTORIAL_6a) , 
							 		 PuzzleMessage.FaceType.Maou1, 5);
					
					Stat = PuzzleStat.Start;
					Fade.StartBlackIn(-1,0);

					SoundDef.PlayBGM("/Application/SoundData/bgm/20_Briefing_(091021)_LOOP.mp3",0,true,0,0);
	
				}
				
				break;
			case PuzzleStat.Start:
				if (wnd.IsEndMessageWindow())
				{
					// Two keyframes fade the mask alpha from 0 to 128. Game step 0 runs this until
					// it ends, and NextStep case 1 then reverses it.
					maskAnim.Reset();
					maskAnim.SetFrame(0,0,6);
					maskAnim.SetFrame(1,128,0);
					maskAnim.SetForward();
					Stat = PuzzleStat.Game;
				}

				break;
			case PuzzleStat.Game:

				// The mask is animated only while fading in (step 0) and fading out (step 1).
				if( Step == 0 || Step == 1 ) maskAnim.Process( elapsedTime );

				if( Step == 0 && maskAnim.IsEndAnimation() ) 
				{
					NextStep();
				}

				else if( Step == 1 )
				{		
					
					// The callback puts the hero into its wait state on arrival. Step 2 needs both
					// the wait and the finished fade-out, in either order.
					dungeon.MoveHero(elapsedTime,
					                 ()=>
					                 {
					                 	dungeon.BeginWait(false);
					                 });
					
					if ( dungeon.IsHeroWait() && maskAnim.IsEndAnimation() ) 
					{
						NextStep();
					}
				}
				else if( Step >= 17 )
				{
					if (dungeon.IsHeroWalkDown())
					{
						heroWait.Process(elapsedTime);
						if (heroWait.IsEndAnimation())
						{
							dungeon.BeginWait(true);
							heroWait.Reset();
							heroWait.SetFrame(0, 0f, 16*15);
							heroWait.SetFrame(1, 1f, 0);
						}
					}

					// startLogo is started only by the step 17 delegate, so before that this
					// update has nothing to play.
					startLogo.Update(elapsedTime);

					// Recomputed every frame from step 17 on. Board input is open only while no
					// message is shown and the start logo has finished.
					puzzleBase.Enable = ( wnd.stat == MessageWindow.State.None && startLogo.IsEndEffect() );


					// The clock stays frozen during step 17's closing message and starts once its
					// delegate advances to 18.
					if( Step > 17 )
					{
						time += elapsedTime;
					}
					puzzleTime.SetTimeMilliSeconds(GetLeftTime());
					
					// Game over is flagged when the remaining time reads exactly zero.
					if (GetLeftTime() == 0f)
					{
						bGameOver = true;
						dungeon.BeginMonsterDead();
					}
					
					distMeter.Update(elapsedTime, time);
					
					// Also fails when Ojama blocks fill all rows but one. For example, with 7
					// columns and 6 rows that is 35 blocks, counting the 6 from the scripted
					// attack.
					if (bGameOver || ojamaNum >= (puzzleBase.HorzCount*(puzzleBase.VertCount-1)))
					{
						wnd.BeginMessage(
							UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6o), 
							PuzzleMessage.FaceType.Maou1, 5);
						Stat = PuzzleStat.GameOver;
						Result = ResultStat.GameOver;
						puzzleBase.Enable = false;
						// Hides both gauges through a chained assignment.
						bool disp = dungeon.DispMonsterGauge = dungeon.DispHeroGauge = false;
						dungeon.BeginMonsterDead();
						dungeon.BeginHeroMessage(GetHeroMsgFind(), new Rgba(128, 128, 0, 128), 5, true);
						dungeon.BeginWin();
						dungeon.Close();
						updateHero = true;
					}
					else if (dungeon.Value <= 0)
					{
						wnd.BeginMessage(
							UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6n), 
							PuzzleMessage.FaceType.Maou1, 5);
						// On clear, the window is fixed and the block targets are cleared, unlike
						// the game-over path.
						wnd.Fixed = true;
						Stat = PuzzleStat.Clear;
						Result = ResultStat.Clear;
						puzzleBase.Enable = false;
						puzzleBase.ClearBlockTarget();
						dungeon.BeginHeroMessage(GetHeroMsgDead(), new Rgba(128, 16, 16, 128), -1, true);
						bool disp = dungeon.DispMonsterGauge = dungeon.DispHeroGauge = false;
						dungeon.StopTargetEffect();
						updateHero = false;
					}					
				}
				break;
			case PuzzleStat.Clear:
				if (wnd.IsEndMessageWindow())
				{
					// The condition given to the logo becomes true once the clear BGM has stopped
					// or the screen is touched.
					clearLogo.Start(15, () => { return !SoundDef.IsPlayBGM() || libdef.g_Touch.touchScreen( TouchStatus.Down ); } );
					Stat = PuzzleStat.Result;
					
					// After the BGM starts, saved training progress is raised to 6 if it is lower;
					// it is never lowered.
					SoundDef.PlayBGM("/Application/SoundData/bgm/23_StageClear_(091021).mp3",0,false,0,0);

					//チュートリアル６(タッチでアイテムゲットしたときの情報)
					if(libdef.g_pSaveData.save_sys_data.training < 6) libdef.g_pSaveData.save_sys_data.training = 6; 
				}
				break;
			case PuzzleStat.GameOver:
				dungeon.UpdateWin(elapsedTime);
				if (wnd.IsEndMessageWindow())
				{
					failLogo.Start(15, () => { return !SoundDef.IsPlayBGM() || libdef.g_Touch.touchScreen( TouchStatus.Down ); });
					Stat = PuzzleStat.Result;
					
					SoundDef.PlayBGM("/Application/SoundData/bgm/19_GameOver_(091021).mp3",0,false,0,0);
				}
				break;
			case PuzzleStat.Result:
				puzzleBase.Enable = false;
				// updateHero is true only on the game-over path, so only then does the hero's win
				// sequence keep animating.
				if (updateHero) dungeon.UpdateWin(elapsedTime);
				clearLogo.Update(elapsedTime);
				failLogo.Update(elapsedTime);
				// Whichever logo Clear or GameOver started brings the scene here; its end starts
				// the fade-out and BGM stop.
				if (clearLogo.IsEndEffect() || failLogo.IsEndEffect())
				{
					Fade.StartBlackOut(-1,0);
					SoundDef.StopBGM(1);
					Stat = PuzzleStat.Finish;
				}
				break;
			case PuzzleStat.Finish:
				puzzleBase.Enable = ( Step <= 17 );
				// ProcClear waits until the fade-out has fully completed.
				if (!Fade.IsComplete()) break;

				ProcClear();

				break;
			}

			// The Maou animation is only updated and drawn during step 0.
			if( Step == 0 ) maouAnim.Update(elapsedTime);
			
			if( Stat == PuzzleStat.Start || Stat == PuzzleStat.Game )
			{
				BeginPause();
			}
			
			dungeon.Update(elapsedTime, false);
			puzzleBase.Update(elapsedTime);
			wnd.Update(elapsedTime);
			foreach(ComboLabelEffect label in comboEffectList)
			{
				label.Update(elapsedTime);
			}
			
			if( !arrowAnim.IsSuspend() )
			{
				arrowAnim.Process(elapsedTime);
				if( arrowAnim.IsEndAnimation() )
				{
					// Because BeginArrow sets IsReverseX to !bRight, passing !IsReverseX repeats
					// the same direction. The arrow keeps bouncing until StopArrow suspends it.
					BeginArrow(arrowPos.X, arrowPos.Y, !arrowSp.IsReverseX);
				}
			}
			Fade.Process();
		}
		
		public override void TaskDraw ()
		{
			wnd.Draw();
			DrawLoading();

			if (!bLoaded) return;
			
			Fade.Draw();
			puzzleBase.Draw();
			dungeon.Draw(false);
			foreach(ComboLabelEffect label in comboEffectList)
			{
				label.Draw();
			}

			startLogo.Draw();
			clearLogo.Draw();
			failLogo.Draw();

			if (Stat == PuzzleStat.Start || Stat == PuzzleStat.Game)
			{
				DrawPause();
			}
			
			distMeter.Draw();

			if( Step == 0 )
			{
				// Relative to the dungeon, the mask is drawn at -25, the Maou at -20 and the
				// scroll at -15.
				dungeonSp.Z = dungeon.Z - 15;
				dungeonSp.Draw();
			}

			if( !maskAnim.IsSuspend() )
			{
				maskSp.A = (byte) maskAnim.GetNowValue();
				maskSp.Z = dungeon.Z - 25;
				maskSp.Draw();
			}

			if( Step == 0 )
			{
				maouAnim.Z = dungeon.Z - 20;
				maouAnim.Draw();
			}

			if( !arrowAnim.IsSuspend() )
			{
				// The animation value is a horizontal offset from arrowPos, swinging between 0 and
				// ±60.
				arrowSp.X = arrowPos.X + arrowAnim.GetNowValue();
				arrowSp.Y = arrowPos.Y;
				arrowSp.Z = 17;
				arrowSp.Draw();
			}


		}

		protected override bool IsProcPause()
		{
			// Pause is handled only after any fade has finished, while paused, and only in Start
			// or Game.
			if (!Fade.IsComplete()) return false;
			if (!GameMain.IsPause) return false;
			if (Stat != PuzzleStat.Game && Stat != PuzzleStat.Start) return false;
			return true;
		}

		public override void InitStage (float x, float y)
		{
			// The board is TutorialStage6 rather than the endless board.
			puzzleBase = new TutorialStage6(this, x, y);
		}
		
		public override void HandleStopBlockAll ()
		{
			base.HandleStopBlockAll ();

			// During the lesson, each time all blocks come to rest the script advances; from step
			// 17 on, only the base handling runs.
			if( Step >= 17 ) return;
			NextStep ();
		}
		
		public override void SetTouchCount (int num)
		{
			base.SetTouchCount (num);

			// Only step 12 advances on a touch count, moving the lesson to the slide exercise of
			// step 13.
			if( Step == 12 )
			{
				NextStep ();
			}
		}
		
		public override void TargetingSpecialAttack ()
		{
			if( Step < 17 )
			{
				targetIndex.Clear();

				// Paired by index, the six targets are (0,0), (0,4), (2,1), (3,2), (4,4) and
				// (5,2).
				int[] hItemArray = { 0, 0, 2, 3, 4, 5 };
				int[] vItemArray = { 0, 4, 1, 2, 4, 2 };

				for(int i=0;i<6;i++)
				{

					targetIndex.Add(new Vector2(hItemArray[i], vItemArray[i]));
					dungeon.BeginTargetEffect( GetPuzzleBase().GetBlockPosX(hItemArray[i]),  GetPuzzleBase().GetBlockPosY(vItemArray[i]) );
				}
			}
			else
			{
				base.TargetingSpecialAttack ();
			}

		}
		
		public override void ProcSpecialAttack ()
		{

			if( Step < 17 )
			{
				foreach (Vector2 item in targetIndex)
				{
					int i = (int)item.X;
					int j = (int)item.Y;
					// Each targeted cell becomes a non-nutrient Ojama block, and each one adds to
					// ojamaNum, which the timed round's game-over check reads.
					PuzzleBlock block = GetPuzzleBase().GetBlock(i, j);
					block.BeginChangeEffect(dungeon.HeroPos);
					block.ChangeType(BlockType.Ojama);
					block.IsNutrient = false;
					ojamaNum++;
				}

				dungeon.ResetAttackGauge(0, GetHeroTurn());


				dungeon.StopTargetEffect();



				// The scripted attack itself moves the lesson on, after the gauge reset and the
				// end of the target effects.
				NextStep();
			}
			else
			{
				base.ProcSpecialAttack ();
			}


		}


		/// <summary>
		/// Increments Step, configures the new step, then logs it. A value with no case here only
		/// changes Step. Most delegates unregister themselves so they run once per message.
		/// </summary>
		private void NextStep()
		{
			Step = (Step+1);

			switch(Step)
			{
			case 1:
				maskAnim.Reset();
				maskAnim.SetFrame(0,128,6);
				maskAnim.SetFrame(1,0,0);
				break;
			case 2:

				dungeon.DispHeroGauge = dungeon.DispMonsterGauge = true;
				dungeon.SetAttackNum(4);


				dungeon.BeginWalkDown();
				dungeon.Open();

				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6b), 
					PuzzleMessage.FaceType.Maou1, 5);

				
				// Steps 2 to 4 chain through message endings: each delegate points the arrow
				// somewhere new and immediately calls NextStep.
				wnd.SetFinishMessageDelegate( ()=>{ wnd.SetFinishMessageDelegate(null); BeginArrow(Display.Width2D - 160, Display.Height2D /2, true); NextStep();} );
				break;
			case 3:
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6c), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate( ()=>{ 
					wnd.SetFinishMessageDelegate(null); 
					if( !PuzzleMain.isMirror )
					{
						BeginArrow(380, Display.Height2D / 2 - 94, false);
					}
					else
					{
						BeginArrow(920, Display.Height2D /2 - 94, true);
					}
					NextStep();} 
				);
				break;
			case 4:
				
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6d), 
					PuzzleMessage.FaceType.Maou1, 5);

				wnd.SetFinishMessageDelegate( ()=>{ 
					wnd.SetFinishMessageDelegate(null); 
					if( !PuzzleMain.isMirror )
					{
						BeginArrow(410, Display.Height2D / 2 - 196, false);
					}
					else
					{
						BeginArrow(860, Display.Height2D / 2 - 196, true);
					}
					NextStep();} 
				);
				break;
			case 5:
				
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6e), 
					PuzzleMessage.FaceType.Maou1, 5);

				wnd.SetFinishMessageDelegate(
					()=>{

						// Step 5 drops the blocks and opens the board; when they all stop,
						// HandleStopBlockAll moves on to 6.
						puzzleBase.DropBlockAll();
						puzzleBase.Enable = true;

						StopArrow();
						wnd.SetFinishMessageDelegate(null);	
					});
				
				break;
			case 6:
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6f), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate(
					()=>{
						
						// Typical lesson pattern: disable crashing and sliding everywhere, then
						// unlock a single block so only it can be used.
						DisableBlock();
						SetBlockTouchable(true);
						puzzleBase.GetBlock(4,0).Clashable = true;
						puzzleBase.GetBlock(4,0).Touchable = true;
						puzzleBase.GetBlock(4,0).IsTraining = true;

						
						wnd.SetFinishMessageDelegate(null);	
					});
				break;
			case 7:
				// Touch is blocked while the message is shown, and the delegate restores it.
				SetBlockTouchable(false);
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6g), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate(
					()=>{
						SetBlockTouchable(true);
						
						DisableBlock();
						puzzleBase.GetBlock(5,0).Clashable = true;
						puzzleBase.GetBlock(5,0).Touchable = true;
						puzzleBase.GetBlock(5,0).IsTraining = true;
						
						
						wnd.SetFinishMessageDelegate(null);	
					});
				break;
			case 8:
				// Steps 8 and 9 show no message; they unlock the next block as soon as the
				// previous one settles.
				DisableBlock();
				puzzleBase.GetBlock(5,0).Clashable = true;
				puzzleBase.GetBlock(5,0).Touchable = true;
				puzzleBase.GetBlock(5,0).IsTraining = true;
				break;
			case 9:
				DisableBlock();
				puzzleBase.GetBlock(3,1).Clashable = true;
				puzzleBase.GetBlock(3,1).Touchable = true;
				puzzleBase.GetBlock(3,1).IsTraining = true;
				break;
			case 11:
				SetBlockTouchable(false);
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6h), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate(
					()=>{
						wnd.SetFinishMessageDelegate(null);	
						SetBlockTouchable(true);
						
						DisableBlock();
						puzzleBase.GetBlock(2,0).Clashable = true;
						puzzleBase.GetBlock(2,0).Touchable = true;
						puzzleBase.GetBlock(2,0).IsTraining = true;
					});
				break;
			case 12:
				SetBlockTouchable(false);
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6i), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate(
					()=>{
						wnd.SetFinishMessageDelegate(null);
						SetBlockTouchable(true);
						
						DisableBlock();
						puzzleBase.GetBlock(1,0).Clashable = true;
						puzzleBase.GetBlock(1,0).Touchable = true;
						puzzleBase.GetBlock(1,0).IsTraining = true;
					});
				break;
			case 13:
				DisableBlock();

				// Slide lesson: touch drops are off and column 1 cannot drop, so only sliding
				// block (0,0) can change the board.
				PuzzleBase.touchDrop = false;

				for(int vct = 0; vct < puzzleBase.VertCount;vct++)
				{
					puzzleBase.GetBlock(1, vct).Droppable = false;
				}

				puzzleBase.GetBlock(0,0).Slidable = true;
				puzzleBase.GetBlock(0,0).IsTraining = true;


				break;
			case 14:

				SetBlockTouchable(false);
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6j), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate(
					()=>{
						wnd.SetFinishMessageDelegate(null);
						SetBlockTouchable(true);
						
						DisableBlock();

						puzzleBase.GetBlock(3,0).Clashable = true;
						puzzleBase.GetBlock(3,0).Touchable = true;
						puzzleBase.GetBlock(3,0).IsTraining = true;

						// Forces nutrient generation for this exercise and restores column 1 drops
						// and touch drops.
						PuzzleBase.nutrientRate = 100;

						for(int vct = 0; vct < puzzleBase.VertCount;vct++)
						{
							puzzleBase.GetBlock(1, vct).Droppable = true;
						}

						PuzzleBase.touchDrop = true;

					});
				break;
			case 15:
				SetBlockTouchable(false);
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6k), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate(
					()=>{
						wnd.SetFinishMessageDelegate(null);
						SetBlockTouchable(true);
						
						DisableBlock();
						puzzleBase.GetBlock(3,0).Clashable = true;
						puzzleBase.GetBlock(3,0).Touchable = true;
						puzzleBase.GetBlock(3,0).IsTraining = true;

						PuzzleBase.nutrientRate = 0;
					});
				break;
			case 16:
				SetBlockTouchable(false);
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6l), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate(
					()=>{
						wnd.SetFinishMessageDelegate(null);
						SetBlockTouchable(true);
						
						DisableBlock();
						
						puzzleBase.GetBlock(6,2).Clashable = true;
						puzzleBase.GetBlock(6,2).Touchable = true;
						puzzleBase.GetBlock(6,2).IsTraining = true;
					});
				break;
			case 17:
				wnd.BeginMessage(
					UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_6m), 
					PuzzleMessage.FaceType.Maou1, 5);
				
				wnd.SetFinishMessageDelegate(
					()=>{

						startLogo.Start(15);
						puzzleBase.Enable = false;
						PuzzleBlock.UseNutrient = true;

						for(int i=0;i< puzzleBase.GetBlockColumnList().Count;i++)
						{
							PuzzleColumn bc = puzzleBase.GetBlockColumn(i);
							
							for(int j=0;j< bc.Count;j++)
							{
								PuzzleBlock block = bc[j];
								block.Clashable = true;
								block.Touchable = true;
								block.Slidable = true;
								// Each block is moved up by a full board height so that
								// DropBlockAll drops the refilled board in from above.
								block.Y = puzzleBase.GetBlockPosY(j) - PuzzleBase.blockSize.Y * puzzleBase.VertCount;
							}
						}

						puzzleBase.InitBlockRandom();

						puzzleBase.DropBlockAll();

						dungeon.SetHeroWaitMessage(()=>
				          {
							if(!dungeon.IsMonster())
							{
								dungeon.BeginHeroMessage(
									GetHeroMsgWait(),
									new Rgba(128,128,128,128), -1, true);
							}
						});


						wnd.SetFinishMessageDelegate(null);	

						// Advances to 18, which starts the clock in the Game state.
						NextStep();
					});
				break;

			}


			System.Console.WriteLine("Tutorial:" + Step);
		}

		private void BeginArrow(float x, float y, bool bRight)
		{
			arrowPos.X = x;
			arrowPos.Y = y;
			arrowAnim.Resume();
			arrowAnim.Reset();
			arrowAnim.SetFrame(0, 0, 5);
			// Three keyframes: from 0, out to ±60, back to 0. The sign follows the direction.
			arrowAnim.SetFrame(1, bRight ? 60 : -60, 10, -2);
			arrowAnim.SetFrame(2, 0, 0);
			arrowAnim.SetForward();
			arrowSp.X = x;
			arrowSp.Y = y;
			// Flips the sprite for leftward arrows; the re-trigger in TaskAction relies on this to
			// keep the same direction.
			arrowSp.IsReverseX = !bRight;
		}
		
		private void StopArrow()
		{
			arrowAnim.Suspend();
		}

		/// <summary>
		/// Leaves Touchable unchanged; SetBlockTouchable controls that separately.
		/// </summary>
		private void DisableBlock()
		{
			for(int i=0;i< puzzleBase.GetBlockColumnList().Count;i++)
			{
				PuzzleColumn bc = puzzleBase.GetBlockColumn(i);
				
				for(int j=0;j< bc.Count;j++)
				{
					bc[j].Clashable = false;
					bc[j].Slidable = false;
				}
			}
		}
		private void SetBlockTouchable(bool touchable)
		{
			for(int i=0;i< puzzleBase.GetBlockColumnList().Count;i++)
			{
				PuzzleColumn bc = puzzleBase.GetBlockColumn(i);
				
				for(int j=0;j< bc.Count;j++)
				{
					PuzzleBlock block = bc[j];
					block.Touchable = touchable;
				}
			}
		}

	}
}
