/*
 * Runs one boss-attack round as a per-frame state machine on top of the endless puzzle mode.
 * TaskAction moves Stat from Init through Start and Game, then either to Clear and Result or to
 * GameOver, and finally to Finish, while TaskDraw renders the same shared state. An elapsed-time
 * counter caps the round at TimeMax and drives the timer and meter. The static bossIndex picks
 * which slot of the saved boss score and time tables is compared during play and written after a
 * clear.
 */
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public class
	BossAttackMain : EndlessMain
	{
		/// <summary>
		/// 600000 ms, ten minutes; it is both the distMeter limit and the cap whose crossing ends
		/// the Game state.
		/// </summary>
		const int
			TimeMax = 10 * 60 * 1000;			// ms

		Sprite2D
			timeLabel;

		/// <summary>
		/// Static, so it carries over between rounds; it indexes score_boss and time_boss in the
		/// save data, both for the live high-score check and for the records written in Result.
		/// </summary>
		public static int
			bossIndex = 0;

		/// <summary>
		/// Chains to the main constructor with no EndlessInfo and hero index 0.
		/// </summary>
		public
		BossAttackMain() : this( null )
			{ }

		public
			BossAttackMain( EndlessInfo endlessInfo,
											int heroIndex = 0 ) : base( endlessInfo, heroIndex )
		{
			time = 0;
			puzzleTime.SetTimeMilliSeconds( time );
			distMeter.Limit = TimeMax;
			// The texture may load asynchronously, so the label is sized only in the load
			// callback, once the image exists.
			timeLabel = new Sprite2D( @"/Application/C/puzzleData/Time.png", asyncLoad );
			timeLabel.SetOnLoadDelegate( delegate() {
				timeLabel.SetDefaultSize();
			} );
			timeLabel.X = puzzleTime.X - 120;
			// The label sits 120 units left of the timer; the vertical nudge is +1 for Japanese
			// text and -2 otherwise.
			timeLabel.Y = puzzleTime.Y + ( IntlPath.IsJapanese() ? 1 : -2 );
			timeLabel.ScaleX = timeLabel.ScaleY = 0.7f;
			// Starts a load batch that TaskAction advances by calling SyncLoad each frame; Init
			// waits on IsLoadedAll before the round begins.
			Mellavia.TextureManager.InitSyncLoad();
		}

		public override void
			Dispose()
		{
			timeLabel.Dispose();
			timeLabel = null;
			base.Dispose();
		}

		protected override void
			InitResult( int startHeroIndex )
		{
			// Swaps in a plain EndlessResult drawn at Z 20; startHeroIndex is not used here.
			resultProc = new EndlessResult( false );
			resultProc.Z = 20;
		}

		public override void
		TaskAction()
		{
			// Runs in every state so pending texture loads keep progressing.
			Mellavia.TextureManager.SyncLoad();

			switch( Stat )
			{
				case PuzzleMain.PuzzleStat.Init:
						touchAnim.Process( elapsedTime );
						if( TextureManager.IsLoadedAll() ) wnd.Fixed = false;
						// Init ends only when all textures are loaded and the current message has
						// closed; bLoaded then lets TaskDraw render the game.
						if( TextureManager.IsLoadedAll()
							&& wnd.IsEndMessageWindow() )
						{
							bLoaded = true;
							touchAnim.Suspend();
							wnd.BeginMessage( UIStringTable.Get( UIStringID.ID_MAOU_BOSS_START ),
															PuzzleMessage.FaceType.Maou1, 5 );
							Stat = PuzzleMain.PuzzleStat.Start;
							PlayStageBGM();
							resultProc.SetResultStart( GetHeroName() );
							Fade.StartBlackIn();
						} break;

				case PuzzleMain.PuzzleStat.Start:
						// When the hero finishes moving it is put into waiting, which is the
						// condition the check below polls.
						dungeon.MoveHero( elapsedTime, delegate()
								{
									dungeon.BeginWait( false );
								});
						// 登場演出
						if( dungeon.IsHeroWait()
								&& wnd.IsEndMessageWindow() )
						{
							Stat = PuzzleMain.PuzzleStat.Game;
							puzzleBase.Enable = true;
							dungeon.DispMonsterGauge = dungeon.DispHeroGauge = true;
							dungeon.BeginDamage();
							puzzleBase.DropBlockAll();
							puzzleBase.DeleteBlock();
							BeginStartLogo( 15 );
							PuzzleSoundEffect.Play( @"se186_comm_open" );
							dungeon.BeginHeroMessage( GetHeroComment(),
								new Sce.PlayStation.Core.Rgba( 128, 128, 128, 128 ),
								1 );
							dungeon.BeginWalkDown();
							dungeon.BeginScroll();
							dungeon.Open();
							dungeon.SetHeroWaitMessage( delegate()
									{
										if( !dungeon.IsMonster() )
										{
											dungeon.BeginHeroMessage( GetHeroMsgWait(),
													new Sce.PlayStation.Core.Rgba( 128, 128, 128, 128 ),
													-1 );
										}
									});
							cautionMask.Stop();
						} break;

				case PuzzleMain.PuzzleStat.Game:
						if( dungeon.IsHeroWalkDown() )
						{
							heroWait.Process( elapsedTime );
							if( heroWait.IsEndAnimation() )
							{
								dungeon.BeginWait( true );
								heroWait.Reset();
								// Re-arms heroWait so BeginWait(true) fires again each time the
								// 240-long first key runs out.
								heroWait.SetFrame( 0, 0.0f, 240, -99999999, null );
								heroWait.SetFrame( 1, 1.0f, 0, -99999999, null );
							}
						}

						// The pause button is polled only while the game is not paused.
						if( !GameMain.IsPause )
						{
							pauseButton.Update( elapsedTime );
							if( pauseButton.Process() == ButtonSprite2D.State.OK )
							{
								GameMain.IsPause = !GameMain.IsPause;
								pauseAnim.Reset();
								pauseAnim.SetFrame( 0, 128, 30, -99999999, null );
								pauseAnim.SetFrame( 1, 0, 30, -99999999, null );
								pauseSp.A = 128;
							}
						}

						// Recomputed every frame: input is accepted only with no open message
						// window, the start effect finished and no special attack running.
						puzzleBase.Enable = ( wnd.stat == MessageWindow.State.None
								&& startEffect.IsEndEffect()
								&& !bSpecialAttack ? true : false );
						time += elapsedTime;
						if( time > TimeMax )
						{
							// タイマー制限
							time = TimeMax;
							wnd.BeginMessage( UIStringTable.Get( UIStringID.ID_MAOU_BOSS_TIMEOVER ),
															PuzzleMessage.FaceType.Maou2, 5 );
							Stat = PuzzleMain.PuzzleStat.GameOver;
							Result = PuzzleMain.ResultStat.GameOver;
							puzzleBase.Enable = false;
							dungeon.DispMonsterGauge = dungeon.DispHeroGauge = false;
							updateHero = false;
						}
						puzzleTime.SetTimeMilliSeconds( time );
						distMeter.Update( elapsedTime, time );
						// ハイスコアの演出
						if( score > libdef.g_pSaveData.save_sys_data.score_boss[bossIndex] )
						{
							hiscoreAnim.Process( elapsedTime );
						}

						// 想定外牧場になった
						if( bGameOver
								|| ojamaNum >= puzzleBase.HorzCount * ( puzzleBase.VertCount - 1 ) )
						{
							wnd.BeginMessage( UIStringTable.Get( UIStringID.ID_MAOU_BOSS_GAMEOVER ),
								PuzzleMessage.FaceType.Maou2, 5 );
							Stat = PuzzleMain.PuzzleStat.GameOver;
							Result = PuzzleMain.ResultStat.GameOver;
							puzzleBase.Enable = false;
							dungeon.DispMonsterGauge = dungeon.DispHeroGauge = false;
							dungeon.BeginMonsterDead();
							dungeon.BeginHeroMessage( GetHeroMsgFind(),
									new Sce.PlayStation.Core.Rgba( 128, 128, 0, 128 ),
									5 );
							dungeon.BeginWin();
							dungeon.Close();
							BeginGameOverLogo( 15, delegate()
									{
										return false;
									} );
							SoundDef.PlayBGM( @"/Application/SoundData/bgm/19_GameOver_(091021).mp3" );
							updateHero = true;
						}
						// ダンジョンコアぶっこわれただよ
						else if( dungeon.Value <= 0 )
						{
							wnd.BeginMessage( UIStringTable.Get( UIStringID.ID_MAOU_BOSS_CLEAR ),
								PuzzleMessage.FaceType.Maou1, 5 );
							wnd.Fixed = true;
							Stat = PuzzleMain.PuzzleStat.Clear;
							Result = PuzzleMain.ResultStat.Clear;
							puzzleBase.Enable = false;
							puzzleBase.ClearBlockTarget();
							dungeon.BeginHeroMessage( GetHeroMsgDead(),
									new Sce.PlayStation.Core.Rgba( 128, 16, 16, 128 ), 5 );
							dungeon.DispMonsterGauge = dungeon.DispHeroGauge = false;
							dungeon.StopTargetEffect();
							BeginStrikeLogo( 15, delegate()
									{
										return wnd.IsEndMessageWindow();
									} );
							PlayClearBGM();
						}
						break;

				case PuzzleMain.PuzzleStat.Clear:
						// Result starts only after both the strike effect and the clear message
						// have finished.
						if( strikeEffect.IsEndEffect()
								&& wnd.IsEndMessageWindow() )
						{
							Stat = PuzzleMain.PuzzleStat.Result;
							resultProc.FadeIn();
							SetupResult( false );
							updateHero = false;
							resultProc.FadeIn( delegate()
									{
										PuzzleMessage.FaceType
												type = ( PuzzleMessage.FaceType )resultProc.GetRank();
										// The rank is used as an offset from ID_MAOU_RESULT_SS.
										// The string IDs must stay in rank order.
										wnd.BeginMessage( UIStringTable.Get( UIStringID.ID_MAOU_RESULT_SS + (int)type ),
											PuzzleMessage.FaceType.Maou1, 5 );
									} );
							// リザルト終了フェードまでしたら次の処理へ
						} break;

					case PuzzleMain.PuzzleStat.GameOver:
						// The win animation keeps updating only if the game-over branch set
						// updateHero; the time-over branch leaves it false.
						if( updateHero) dungeon.UpdateWin( elapsedTime );
						if( wnd.IsEndMessageWindow() )
						{
							Stat = PuzzleMain.PuzzleStat.Finish;
							Mellavia.Fade.StartBlackOut();
							SoundDef.StopBGM( 1.0f );
						}
						break;

					case PuzzleMain.PuzzleStat.Result:
						if( updateHero ) dungeon.UpdateWin( elapsedTime );
						if( wnd.IsEndMessageWindow()
								&& resultProc.Phase == EndlessResult.ResultPhase.Wait )
						{
							// Records are written once, in the frame Stat moves to Finish, so only
							// a cleared round updates them.
							Stat = PuzzleMain.PuzzleStat.Finish;
							Mellavia.Fade.StartBlackOut();
							SoundDef.StopBGM( 1.0f );

							//結果により、保存データを記録
							if( score > libdef.g_pSaveData.save_sys_data.score_boss[bossIndex] )
							{
								libdef.g_pSaveData.save_sys_data.score_boss[bossIndex] = score;
							}
							// A stored time of 0 counts as no record, so the first clear always
							// saves; later, only a shorter time replaces it, e.g. 250000 replaces
							// 300000.
							if( libdef.g_pSaveData.save_sys_data.time_boss[bossIndex] == 0
									|| time < libdef.g_pSaveData.save_sys_data.time_boss[bossIndex] )
							{
								libdef.g_pSaveData.save_sys_data.time_boss[bossIndex] = time;
							}

						} break;

					case PuzzleMain.PuzzleStat.Finish:
							// Nothing proceeds until the black-out fade started on leaving
							// GameOver or Result has completed.
							if( !Fade.IsComplete() )
							{
								break;
							}
							// bGameOver is set only by the game itself, not by the time-over
							// branch. A time-over is recognised by its GameOver result.
							if( !bGameOver && Result != PuzzleMain.ResultStat.GameOver ) ProcClear();
							else ProcGameOver();
							break;
			}

			Update();
		}

		/* 		画面描画処理 */
		public override void
		TaskDraw()
		{
			// Draws in a fixed sequence each frame: message window, prompts, fade, puzzle, HUD,
			// dungeon, effects, result and caution mask.
			wnd.Draw();

			// ゲーム初期化中
			if( !touchAnim.IsSuspend()
				&& Mellavia.Fade.IsComplete() )
			{
				if( !Mellavia.TextureManager.IsLoadedAll() )
				{
					loadSp.A = (byte)touchAnim.GetNowValue();
					loadSp.Draw();
				}
				else
				{
					touchSp.A = (byte)touchAnim.GetNowValue();
					touchSp.Draw();
				}
			}

			// Until Init sets bLoaded nothing below is drawn.
			if( !bLoaded ) return;

			// The fade layer is drawn while fading, throughout Finish, or when the last fade
			// argument was -1.
			if( !Mellavia.Fade.IsComplete()
					|| Stat == PuzzleMain.PuzzleStat.Finish
					|| Mellavia.Fade.GetLastArg() == -1 ) Mellavia.Fade.Draw();

			puzzleBase.Draw();
			if( Stat == PuzzleMain.PuzzleStat.Game )
			{
				DrawPause();
			}

			scoreSp.Draw();
			scoreLabelSp.Draw();
			// ハイスコア
			if( score > libdef.g_pSaveData.save_sys_data.score_boss[bossIndex] )
			{
				hiscoreSp.A = (byte)hiscoreAnim.GetNowValue();
				hiscoreSp.Draw();
			}

			dungeon.Draw( bSpecialAttack );
			puzzleTime.Draw();
			// Copies the timer's Z each frame so the label stays on the timer's layer.
			timeLabel.Z = puzzleTime.Z;
			timeLabel.Draw();
			distMeter.Draw();
			if( !GameMain.IsPause )
			{
				for( int i = 0; i < comboEffectList.Count; ++i )
				{
					comboEffectList[i].Draw();
				}
			}

			// 各種エフェクト表示
			if( !GameMain.IsPause )
			{
				startEffect.Draw();
				clearEffect.Draw();
				gameOverEffect.Draw();
				strikeEffect.Draw();
			}
			resultProc.Draw();
			cautionMask.Draw();
		}
	}
}
