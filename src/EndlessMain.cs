/*
 * Runs one endless-mode puzzle session as a per-frame state machine over PuzzleStat: loading, hero
 * walk-in, timed play, stage clear, game over, result and finish. TaskAction advances the state
 * once per frame and then calls Update to tick the message window, dungeon, caution mask, result
 * panel, board and effects; TaskDraw draws them in call order. The board reports back through the
 * Handle* overrides, which add score, send damage to the dungeon and recount ojama blocks to
 * decide game over. HeroIndex is the shared progress counter: GetLevel takes it modulo 100 and
 * GetStage groups levels in tens. The info-backed getters read per-level hero data and fall back
 * to fixed defaults when info is null.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace Mellavia {
	/// <summary>
	/// エンドレスメインクラス
	/// エンドレスモードの中枢
	/// </summary>
	public class EndlessMain : PuzzleMain {

		//! 制限時間
		const int TimeMax = 300000;

		/// <summary>
		/// 勇者立ちの時間
		/// </summary>
		protected const int HeroWait = 240;

		/// <summary>
		/// ダンジョンクラス
		/// </summary>
		protected EndlessDungeon dungeon;

		/// <summary>
		/// エンドレスモードの情報
		/// </summary>
		protected EndlessInfo info;

		/// <summary>
		/// ステージのスプライト
		/// </summary>
		protected Sprite2D stageSp;

		/// <summary>
		/// ステージのラベル
		/// </summary>
		protected NumberLabel stageLabel;

		/// <summary>
		/// 警告クラス
		/// </summary>
		protected CautionMask cautionMask;

		/// <summary>
		/// リザルトクラス
		/// </summary>
		protected EndlessResult resultProc;

		/// <summary>
		/// 残り時間のラベル
		/// </summary>
		protected TimeLabel puzzleTime;

		/// <summary>
		/// 距離表記クラス
		/// </summary>
		protected DungeonMeter distMeter;

		/// <summary>
		/// ゲームオーバーか
		/// </summary>
		public bool bGameOver = false;

		/// <summary>
		/// ジャマ数
		/// </summary>
		protected int ojamaNum = 0;

		/// <summary>
		/// 読み込み完了したか
		/// </summary>
		protected bool bLoaded = false;

		/// <summary>
		/// 勇者のステータスを更新するか
		/// </summary>
		protected bool updateHero = false;

		/// <summary>
		/// モンスターを読み込むか
		/// </summary>
		protected bool isLoadMonster = false;

		/// <summary>
		/// モンスターを初期化したか
		/// </summary>
		protected bool isInitMonster = false;

		/// <summary>
		/// 警告が掛かっているか
		/// </summary>
		protected bool isCaution = false;

		/// <summary>
		/// 初期化したか
		/// </summary>
		private bool bInit = false;

		/// <summary>
		/// モード切り替え種類のカウンター
		/// </summary>
		private int changeIndex = 0;

		/// <summary>
		/// 勇者のアニメーション
		/// </summary>
		protected Animation heroWait;

		/// <summary>
		/// スペシャルアタックの種類
		/// </summary>
		private EndlessDungeon.TypeSpecialAttack attackType;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EndlessMain() : this(null, 0, 0) {
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EndlessMain(EndlessInfo endlessInfo, int heroIndex = 0, int startHeroIndex = 0) : base(heroIndex) {
			// A null info makes every hero getter below return its built-in default, and the test
			// scene always forces that path.
			info = endlessInfo;
			if (TestScene.isTest) info = null;
			// InitDungeon runs first because InitZ later reads dungeon.Z; puzzleTime and distMeter
			// are built before InitTime because InitTime writes to both.
			InitDungeon();
			puzzleTime = new TimeLabel(GameScene.mellaviaFont, PuzzleMain.isMirror ? 1150 : 312, 24);
			puzzleTime.ScaleX = puzzleTime.ScaleY = 1;
			distMeter = new DungeonMeter(this);
			InitTime();
			InitResult(startHeroIndex);
			cautionMask = new CautionMask();
			cautionMask.Z = 25;
			// The size is only known once the texture arrives, so SetDefaultSize runs in the load
			// delegate rather than here.
			stageSp = new Sprite2D("/Application/C/UI/ModeSelect/stage.png", asyncLoad);
			stageSp.SetOnLoadDelegate(() => {
				stageSp.SetDefaultSize();
			});
			stageSp.X = PuzzleMain.isMirror ? 1075 : 220;
			stageSp.Y = 50;
			// The label sits 100 to the right of the stage sprite; its shown number is replaced by
			// GetStage() when loading finishes.
			stageLabel = new NumberLabel(GameScene.mellaviaFont, 3, heroIndex + 1, stageSp.X + 100, stageSp.Y - 2);
			stageLabel.AlignH = TextLabel.TextAlign.Center;
			stageLabel.DrawZero = false;
			stageLabel.ScaleX = stageLabel.ScaleY = 1.3f;
			// The vertical offset depends on the UI language, sitting slightly higher for Japanese
			// text.
			if (IntlPath.IsJapanese()) {
				stageLabel.Y = stageSp.Y - 2;
			}
			else {
				stageLabel.Y = stageSp.Y + 2;
			}
			// Two-frame timer whose first frame lasts HeroWait; in the Game state, once it ends
			// the hero is told to wait and the same frames are set up again.
			heroWait = new Animation(2, true);
			heroWait.SetFrame(0, 0, HeroWait);
			heroWait.SetFrame(1, 1, 0);
			// The clear effect stays on screen after a stage clear; only the all-clear path turns
			// fade-out back on.
			clearEffect.IsFadeOut = false;
			// InitZ reads puzzleBase, dungeon, distMeter, stageSp, stageLabel and puzzleTime, so
			// it must run after all of them exist.
			InitZ();
			bGameOver = false;
			// Picks one of 12 consecutive opening messages starting at ID_MAOU_LOADING_01; the tutorial
			// always uses the first, so the string table must keep those 12 entries contiguous.
			int strID = PuzzleBase.sRandom.GetI() % 12;
			if (IsTutorial) strID = 0;
			wnd.BeginMessage(UIStringTable.Get((UIStringID)((int)UIStringID.ID_MAOU_LOADING_01 + strID)), PuzzleMessage.FaceType.Maou1, 5);
			// Fixed holds the loading message open; the Init state releases it once every texture
			// is loaded.
			wnd.Fixed = true;
			// Arms the synchronous loader that TaskAction pumps with SyncLoad on every frame.
			TextureManager.InitSyncLoad();
		}

		/// <summary>
		/// リザルトの初期化
		/// </summary>
		protected virtual void InitResult(int startHeroIndex) {
			resultProc = new EndlessResult(true);
			resultProc.Z = 20;
			// The header uses the starting index, e.g. startHeroIndex 23 gives level 23 and "STAGE
			// 3" followed by that hero's level name.
			resultProc.SetResultStart("STAGE " + GetStage(startHeroIndex) + "　" + GetHeroLevelName(startHeroIndex));
		}

		/// <summary>
		/// ダンジョンクラスの初期化
		/// </summary>
		protected virtual void InitDungeon() {
			// These defaults are overwritten by NextHero; with info absent hp comes back as the
			// current hitPoint, so hitPoint is left as it was.
			DungeonHero.HeroType type = DungeonHero.HeroType.Hero;
			int colorNo = 0, hp = 1, turn = PuzzleBase.heroTurn;
			NextHero(ref type, ref colorNo, ref hp, ref turn);
			hitPoint = hp;
			dungeon = new EndlessDungeon(this, type, colorNo, hp, turn, false);
			dungeon.DispHeroGauge = dungeon.DispMonsterGauge = false;
			// The walk direction follows the mirror setting, matching the mirrored positions of
			// the labels.
			dungeon.BeginWalkHorz(!PuzzleMain.isMirror);
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public override void Dispose() {
			// Owned children are disposed and cleared before base.Dispose runs.
			dungeon.Dispose();
			dungeon = null;
			cautionMask.Dispose();
			cautionMask = null;
			resultProc.Dispose();
			resultProc = null;
			distMeter.Dispose();
			distMeter = null;
			stageSp.Dispose();
			stageSp = null;
			base.Dispose();
		}

		/// <summary>
		/// 処理部分。タスクマネージャで呼ばれる。
		/// </summary>
		public override void TaskAction() {
			// The loader is pumped in every state, so the IsLoadedAll checks in Init and Restart
			// can eventually pass.
			TextureManager.SyncLoad();
			switch (Stat) {
				// 準備中
				case PuzzleMain.PuzzleStat.Init:
					touchAnim.Process(elapsedTime);
					// Unlocking the window lets the loading message close; leaving Init also needs
					// that message to have ended.
					if (TextureManager.IsLoadedAll()) wnd.Fixed = false;
					if (TextureManager.IsLoadedAll() && wnd.IsEndMessageWindow()) {
						// bLoaded lets TaskDraw go past the message window and loading indicator.
						bLoaded = true;
						touchAnim.Suspend();
						wnd.BeginMessage(GetMaouMsgStart(), PuzzleMessage.FaceType.Maou1, 5);
						Stat = PuzzleMain.PuzzleStat.Start;
						Fade.StartBlackIn();
						stageLabel.Num = GetStage();
						PlayStageBGM();
					}
					break;

				case PuzzleMain.PuzzleStat.Restart:
					// Three cases: a boss caution has finished, no reload or caution is pending,
					// or monsters are being reloaded. While the caution is still playing none of
					// them applies, so the state waits.
					if (cautionMask.IsEndCaution() && isCaution) {
						dungeon.BeginWalkDown();
						if (IsBoss()) PlayBossBGM();
						wnd.BeginMessage(GetMaouMsgStart(), PuzzleMessage.FaceType.Maou1, 5);
						Stat = PuzzleMain.PuzzleStat.Start;
						isCaution = false;
						BeginStartLogo(10, () => {
							return wnd.IsEndMessageWindow();
						});
					}
					else if (!isLoadMonster && !isCaution) {
						Stat = PuzzleMain.PuzzleStat.Start;
						BeginStartLogo(10);
					}
					// 敵キャラクター読込み
					else if (!isCaution) {
						// Monsters are rebuilt only after the fade has completed; the second
						// branch then waits for their textures before fading back in.
						if (!isInitMonster && Fade.IsComplete()) {
							ChangeUseBlock();
							dungeon.DisposeMonster();
							// A collection is forced between disposing the old monster and loading
							// the new one.
							System.GC.Collect();
							// ChangeUseBlock has just incremented changeIndex, so this parity
							// picks the monster set that matches the block set it chose.
							dungeon.InitializeMonster(false, changeIndex % 2);
							isInitMonster = true;
						}
						else if (isInitMonster && TextureManager.IsLoadedAll()) {
							Fade.StartBlackIn();
							// Clearing both flags sends the next frame down the direct-to-Start
							// branch.
							isInitMonster = isLoadMonster = false;
						}
					}
					break;

				case PuzzleMain.PuzzleStat.Start:
					// When the walk-in ends the hero speaks at once, except on levels that are
					// multiples of ten, whose comment waits for the game to begin (with a sound).
					dungeon.MoveHero(elapsedTime, () => {
						if (GetLevel() % 10 != 0) {
							dungeon.BeginHeroMessage(GetHeroComment(), new Rgba(128, 128, 128, 128), 1, true);
						}
						dungeon.BeginWait(false);
					});
					// Play starts only once the hero stands waiting and the maou's message has
					// closed.
					if (dungeon.IsHeroWait() && wnd.IsEndMessageWindow()) {
						Stat = PuzzleMain.PuzzleStat.Game;
						// The board stays disabled here; the Game state turns it back on each
						// frame when no window, start effect or special attack is blocking it.
						puzzleBase.Enable = false;
						dungeon.DispHeroGauge = dungeon.DispMonsterGauge = true;
						dungeon.BeginDamage();
						puzzleBase.DropBlockAll();
						puzzleBase.DeleteBlock();
						// Only the first hero gets the start logo here; later heroes get it from
						// the Restart state.
						if (!bInit) BeginStartLogo(10);
						bInit = true;
						if (GetLevel() % 10 == 0) {
							dungeon.BeginHeroMessage(GetHeroComment(), new Rgba(128, 128, 128, 128), 1, true);
							PuzzleSoundEffect.Play("se186_comm_open");
						}
						dungeon.BeginWalkDown();
						dungeon.BeginScroll();
						dungeon.Open();
						// The idle line is shown only while no monster is present.
						dungeon.SetHeroWaitMessage(() => {
							if (!dungeon.IsMonster()) {
								dungeon.BeginHeroMessage(GetHeroMsgWait(), new Rgba(128, 128, 128, 128), -1, true);
							}
						});
						HeroSoundEffect.Play(GetHeroSoundType(), HeroSoundEffect.SE.Start);
						cautionMask.Stop();
					}
					break;

				case PuzzleMain.PuzzleStat.Game:
					if (dungeon.IsHeroWalkDown()) {
						// The timer only advances while the hero is walking down.
						heroWait.Process(elapsedTime);
						if (heroWait.IsEndAnimation()) {
							dungeon.BeginWait(true);
							heroWait.Reset();
							heroWait.SetFrame(0, 0, HeroWait);
							heroWait.SetFrame(1, 1, 0);
						}
					}
					// Polls the pause button; it only acts while the game is not already paused.
					BeginPause();
					// time is per hero and is reset by InitTime; totaltime keeps growing and feeds
					// the normal result screen.
					time += elapsedTime;
					totaltime += elapsedTime;
					puzzleTime.SetTimeMilliSeconds(time);
					// GetLeftTime clamps at zero, so this fires once time passes the limit, e.g.
					// limit 300000 and time 300016 give 0.
					if (GetLeftTime() == 0) {
						bGameOver = true;
						dungeon.BeginMonsterDead();
					}
					// The high-score indicator only animates while the current score beats the
					// stored one.
					if (score > GetHiscore()) {
						hiscoreAnim.Process(elapsedTime);
					}
					distMeter.Update(elapsedTime, time);
					// Input is allowed only with no message window, the start effect finished and
					// no special attack running.
					puzzleBase.Enable = wnd.stat == MessageWindow.State.None && startEffect.IsEndEffect() && !bSpecialAttack;
					// ゲームオーバー
					if (bGameOver) {
						// Uses one final message per stage band: level 0–9 gives GAMEOVER_01, 10–19
						// gives GAMEOVER_02, and so on.
						wnd.BeginMessage(UIStringTable.Get((UIStringID)((int)UIStringID.ID_MAOU_GAMEOVER_01 + GetLevel() / 10)),
							 PuzzleMessage.FaceType.Maou2, 5);
						// The Stat change to GameOver keeps this branch from running again on
						// later frames.
						Stat = PuzzleMain.PuzzleStat.GameOver;
						Result = PuzzleMain.ResultStat.GameOver;
						//プレイヤーの敗北。
						HeroSoundEffect.Play(GetHeroSoundType(), HeroSoundEffect.SE.Find);
						dungeon.BeginMonsterDead();

						dungeon.BeginHeroMessage(GetHeroMsgFind(), new Rgba(128, 128, 0, 128), 5, true);
						dungeon.BeginWin();
						dungeon.Close();
						BeginGameOverLogo(15, () => {
							return wnd.IsEndMessageWindow();
						});
						// The game-over tune plays once without looping.
						SoundDef.PlayBGM("/Application/SoundData/bgm/19_GameOver_(091021).mp3", fadetime: 0, loop: false);
					}
					// もし0になったなら、撃破と見なす
					else if (dungeon.Value <= 0) {
						if (!IsBoss()) {
							// Non-boss defeats pick one of 10 consecutive hero-dead messages at
							// random; bosses use the message from info.
							int strID = PuzzleBase.sRandom.GetI() % 10;
							wnd.BeginMessage(UIStringTable.Get((UIStringID)((int)UIStringID.ID_MAOU_HERO_DEAD_01 + strID)),
								 PuzzleMessage.FaceType.Maou1, 5);
						}
						else {
							wnd.BeginMessage(GetMaouMsgDead(), PuzzleMessage.FaceType.Maou1, 5);
						}
						// The damage callback in HandleDeleteBlock is where Fixed is set back to
						// false.
						wnd.Fixed = true;
						Stat = PuzzleMain.PuzzleStat.Clear;
						puzzleBase.ClearBlockTarget();
						dungeon.SetHeroWaitMessage(null);
						dungeon.BeginHeroMessage(GetHeroMsgDead(), new Rgba(128, 16, 16, 128), 5, true);
						dungeon.StopTargetEffect();
						if (IsBoss()) PlayClearBGM();
						if (IsBoss()) {
							// bLast is true only on stage 10, so the clear logo's predicate can
							// only pass for the final boss; the Clear state also waits for the
							// clear effect only in that case.
							bool bLast = (GetStage() == 10);
							BeginClearLogo(15, () => {
								return bLast && wnd.IsEndMessageWindow();
							});
						}
						else {
							BeginStrikeLogo(15, () => {
								return wnd.IsEndMessageWindow();
							});
						}
						// heroNum counts defeated heroes and is passed to the result screen.
						heroNum++;
					}
					// Leaving Game through either branch shuts off input and both gauges on the
					// same frame.
					if (Stat == PuzzleMain.PuzzleStat.Clear || Stat == PuzzleMain.PuzzleStat.GameOver) {
						puzzleBase.Enable = false;
						dungeon.DispHeroGauge = dungeon.DispMonsterGauge = false;
					}
					break;

				// ステージクリア
				case PuzzleMain.PuzzleStat.Clear:
					// Advance once the message has closed, and also wait for the clear effect on
					// the stage-10 boss or the strike effect on a normal hero; other bosses wait
					// only for the message.
					if (wnd.IsEndMessageWindow() && !(IsBoss() && GetStage() == 10 && !clearEffect.IsEndEffect()) && !(!IsBoss() && !strikeEffect.IsEndEffect())) {
						// IsBoss is read before HeroIndex++, so isLoadMonster records whether the
						// hero just beaten was a boss.
						isLoadMonster = IsBoss();
						isInitMonster = false;
						resultProc.SetResultEnd("STAGE " + GetStage() + "　" + GetHeroLevelName());
						// The saved hero count only grows, so a replay from an earlier index never
						// lowers it.
						HeroIndex++;
						if (HeroIndex > libdef.g_pSaveData.save_sys_data.heroNum) {
							libdef.g_pSaveData.save_sys_data.SetHeroNum(HeroIndex);
						}
						// An index of 100 or 200 ends the run with the clear result.
						if (IsAllClear(HeroIndex)) {
							Stat = PuzzleMain.PuzzleStat.Result;
							Result = PuzzleMain.ResultStat.Clear;
							SetupResult(true);
							updateHero = false;
							clearEffect.IsFadeOut = true;
							// The rank message is shown only after the result panel has faded in.
							resultProc.FadeIn(() => {
								// The rank enum value is used as an offset from
								// ID_MAOU_RESULT_SS, so the rank values and the message IDs must
								// stay aligned.
								int rank = (int)resultProc.GetRank();
								wnd.BeginMessage(UIStringTable.Get((UIStringID)((int)UIStringID.ID_MAOU_RESULT_SS + rank)),
									PuzzleMessage.FaceType.Maou1, 5);
							});
						}
						else if (isLoadMonster) {
							Stat = PuzzleMain.PuzzleStat.Finish;
							Fade.StartBlackOut();
							SoundDef.StopBGM();
						}
						else {
							// HeroIndex was already advanced, so NextHero and GetLevel now
							// describe the next hero.
							DungeonHero.HeroType type = DungeonHero.HeroType.Hero;
							int colorNo = 0, hp = 1, turn = PuzzleBase.heroTurn;
							NextHero(ref type, ref colorNo, ref hp, ref turn);
							hitPoint = hp;
							Stat = PuzzleMain.PuzzleStat.Restart;
							dungeon.SetHeroName(GetHeroName());
							dungeon.DisposeHero();
							System.GC.Collect();
							dungeon.InitializeHero(type, colorNo, hp, turn, true, false, false);
							dungeon.AttackGuageAdd = 1;
							dungeon.SetDungeonTile(GetLevel());
							puzzleBase.Enable = false;
							bSpecialAttack = false;
							// Resets the per-hero clock and the distance meter; the session total
							// is kept.
							InitTime();
							puzzleTime.StopBlink();
							if (isLoadMonster) Fade.StartBlackOut(-1, -1);
							// A boss hero first gets a 210 caution; Restart waits for it to end
							// before walking down, while a normal hero walks down now.
							if (IsBoss()) {
								cautionMask.Start(210);
								isCaution = true;
								SoundDef.PlayBGM("/Application/SoundData/bgm/13_YushaRush_(091021).mp3", fadetime: 0);
							}
							else {
								dungeon.BeginWalkDown();
								PlayStageBGM();
							}
							// Progress is saved after every ordinary hero change.
							SaveData.Save();
						}
					}
					break;

				// ゲームオーバー
				case PuzzleMain.PuzzleStat.GameOver:
					// The hero's win animation keeps running until the game-over message closes.
					dungeon.UpdateWin(elapsedTime);
					if (wnd.IsEndMessageWindow()) {
						Stat = PuzzleMain.PuzzleStat.Result;
						resultProc.SetResultEnd("STAGE " + GetStage() + "　" + GetHeroLevelName());
						resultProc.FadeIn();
						SetupResult(true);
						// updateHero keeps the win animation running on the result screen after a
						// game over.
						updateHero = true;
					}
					break;

				// リザルト画面
				case PuzzleMain.PuzzleStat.Result:
					if (updateHero) dungeon.UpdateWin(elapsedTime);
					if (wnd.IsEndMessageWindow()) {
						if (resultProc.Phase == EndlessResult.ResultPhase.Wait) {
							// After a game over the result waits for a touch release; after a
							// clear it leaves as soon as the panel reaches Wait.
							if (!(Result == PuzzleMain.ResultStat.GameOver && !libdef.g_Touch.touchScreen(TouchStatus.Up))) {
								Stat = PuzzleMain.PuzzleStat.Finish;
								Fade.StartBlackOut();
								SoundDef.StopBGM();
								// The high score is saved only when beaten, on the way out.
								if (score > GetHiscore()) {
									SetHiscore(score);
								}
							}
						}
					}
					break;

				// 終了処理
				case PuzzleMain.PuzzleStat.Finish:
					// Once the fade-out completes, bGameOver picks the finishing routine; both end
					// the task phase.
					if (Fade.IsComplete()) {
						if (!bGameOver) ProcClear();
						else ProcGameOver();
					}
					break;
			}
			// Child updates always run after the state logic, in every state.
			Update();
		}

		/// <summary>
		/// 各タスクの更新処理
		/// </summary>
		protected void Update() {
			wnd.Update(elapsedTime);
			// The board is frozen during a special attack, while the dungeon is told about it.
			dungeon.Update(elapsedTime, bSpecialAttack);
			cautionMask.Update(elapsedTime);
			resultProc.Update(elapsedTime);
			if (!bSpecialAttack) {
				puzzleBase.Update(elapsedTime);
			}
			startEffect.Update(elapsedTime);
			clearEffect.Update(elapsedTime);
			gameOverEffect.Update(elapsedTime);
			strikeEffect.Update(elapsedTime);
			for (int i = 0; i < comboEffectList.Count; i++) {
				comboEffectList[i].Update(elapsedTime);
			}
			puzzleTime.Update(elapsedTime);
		}

		/// <summary>
		/// 追加の処理。ポーズを処理する。
		/// </summary>
		public override void TaskAction2() {
			// Pause handling runs after the base class's own secondary processing.
			base.TaskAction2();
			ProcPause();
		}

		/// <summary>
		/// 描画処理。タスクマネージャで呼ばれる。
		/// </summary>
		public override void TaskDraw() {
			// The message window and loading indicator are drawn before the bLoaded check so the
			// loading screen still shows.
			wnd.Draw();
			DrawLoading();
			if (!bLoaded) return;
			// The fade layer is drawn while fading, throughout Finish, and when the last fade call
			// passed -1, so a black-out from the hero change stays visible.
			if (!Fade.IsComplete() || Stat == PuzzleMain.PuzzleStat.Finish || Fade.GetLastArg() == -1) Fade.Draw();
			puzzleBase.Draw();
			if (Stat == PuzzleMain.PuzzleStat.Game) {
				DrawPause();
			}
			scoreSp.Draw();
			scoreLabelSp.Draw();
			stageSp.Draw();
			stageLabel.Draw();
			if (score > GetHiscore()) {
				hiscoreSp.A = (byte)hiscoreAnim.GetNowValue();
				hiscoreSp.Draw();
			}
			dungeon.Draw(bSpecialAttack);
			//! 色
			puzzleTime.Color = GetTimeColor();
			distMeter.Draw();
			// ポーズ画面でないとき
			if (!GameMain.IsPause) {
				for (int i = 0; i < comboEffectList.Count; i++) {
					comboEffectList[i].Draw();
				}
			}
			if (!GameMain.IsPause) {
				startEffect.Draw();
				clearEffect.Draw();
				gameOverEffect.Draw();
				strikeEffect.Draw();
			}
			// The result panel and caution mask are drawn last in call order.
			resultProc.Draw();
			cautionMask.Draw();
		}

		/// <summary>
		/// ステージの初期化
		/// </summary>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		public override void InitStage(float x, float y) {
			// Levels are grouped in tens: bands 0, 1, 4, 5, 8 and 9 use Stage1 and all others use
			// Stage2, e.g. level 25 gives band 2 and Stage2.
			switch (GetLevel() / 10) {
				case 0:
				case 1:
				case 4:
				case 5:
				case 8:
				case 9:
					puzzleBase = new Stage1(this, x, y);
					break;
				default:
					puzzleBase = new Stage2(this, x, y);
					break;
			}
		}

		/// <summary>
		/// 各スプライトのZ値の初期化
		/// </summary>
		public override void InitZ() {
			puzzleBase.Z = Z_PUZZLE_BASE;
			dungeon.Z = Z_DUNGEON_BASE;
			// The distance meter sits above the score group, which shares Z 100 with the timer.
			distMeter.Z = 200;
			scoreSp.Z = 100;
			scoreLabelSp.Z = scoreSp.Z;
			hiscoreSp.Z = scoreSp.Z;
			stageSp.Z = scoreSp.Z;
			stageLabel.Z = scoreSp.Z;
			puzzleTime.Z = 100;
		}

		/// <summary>
		/// 左記残り時間を取得
		/// </summary>
		/// <returns>残り時間</returns>
		protected float GetLeftTime() {
			// Remaining time in milliseconds, never negative, e.g. limit 300000 and time 120000
			// give 180000.
			float t = GetHeroTime() - time;
			if (t < 0) t = 0;
			return t;
		}

		/// <summary>
		/// 時間の初期化
		/// </summary>
		protected void InitTime() {
			// Resets the per-hero clock, shows the full limit and restarts the distance meter.
			time = 0;
			puzzleTime.SetTimeMilliSeconds(GetLeftTime());
			distMeter.Initialize();
		}

		/// <summary>
		/// 制限時間の色を取得
		/// </summary>
		/// <returns>残り時間の色</returns>
		protected Rgba GetTimeColor() {
			// Grey above 30000 ms left, red at or below it.
			return GetLeftTime() > 30000 ? new Rgba(0x80, 0x80, 0x80, 0x80) : new Rgba(0x80, 0x00, 0x00, 0x80);
		}

		/// <summary>
		/// ポーズを開始
		/// </summary>
		protected void BeginPause() {
			if (!GameMain.IsPause) {
				pauseButton.Update(elapsedTime);
				// Since this only runs while unpaused, the toggle always enters pause; the
				// animation takes the pause sprite's alpha from 128 down to 0.
				if (pauseButton.Process() == ButtonSprite2D.State.OK) {
					GameMain.IsPause = !GameMain.IsPause;
					pauseAnim.Reset();
					pauseAnim.SetFrame(0, 128, 30);
					pauseAnim.SetFrame(1, 0, 30);
					pauseSp.A = 128;
				}
			}
		}

		/// <summary>
		/// ポーズの処理
		/// </summary>
		protected void ProcPause() {
			// Choosing title in the test scene returns to the test menu and unpauses; otherwise
			// the high score is saved for Normal and Extra menus and the game fades out to return.
			if (IsProcPause()) {
				if (UpdatePause()) {
					if (TestScene.isTest) {
						GameMenu.g_Menu.NextMenu = GameMenu.MenuType.TEST;
						GameMain.IsPause = !GameMain.IsPause;
					}
					else {
						if (ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal || ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Extra) {
							if (score > GetHiscore()) {
								SetHiscore(score);
							}
						}
						IsReturn = true;
						Fade.StartBlackOut();
						SoundDef.StopBGM();
					}
				}
			}
		}

		/// <summary>
		/// ポーズの処理を行うかどうか
		/// </summary>
		/// <returns>true:行う</returns>
		protected virtual bool IsProcPause() {
			// Pause input is handled only after a fade completes, while paused and during Game.
			if (!Fade.IsComplete()) return false;
			if (!GameMain.IsPause) return false;
			if (Stat != PuzzleMain.PuzzleStat.Game) return false;
			return true;
		}

		/// <summary>
		/// ポーズの更新処理
		/// </summary>
		/// <returns></returns>
		protected bool UpdatePause() {
			// Returns true when title is pressed; the back button unpauses directly, and both are
			// polled on the same frame.
			bool bTitle = false;
			pauseAnim.Process(elapsedTime);
			pauseSp.A = (byte)pauseAnim.GetNowValue();
			titleButton.Update(elapsedTime);
			if (titleButton.Process() == ButtonSprite2D.State.OK) {
				bTitle = true;
			}
			backButton.Update(elapsedTime);
			if (backButton.Process() == ButtonSprite2D.State.OK) {
				GameMain.IsPause = !GameMain.IsPause;
			}
			return bTitle;
		}

		/// <summary>
		/// ポーズの描画処理
		/// </summary>
		protected void DrawPause() {
			if (!GameMain.IsPause) {
				pauseButton.Draw();
			}
			else {
				pauseMask.Draw();
				pauseSp.Draw();
				titleButton.Draw();
				backButton.Draw();
			}
		}

		/// <summary>
		/// ロード中の表示
		/// </summary>
		protected void DrawLoading() {
			// Hidden once touchAnim is suspended at the end of loading and during fades; shows the
			// loading sprite until textures finish, then the touch prompt.
			if (touchAnim.IsSuspend()) return;
			if (!Fade.IsComplete()) return;
			if (!TextureManager.IsLoadedAll()) {
				loadSp.A = (byte)touchAnim.GetNowValue();
				loadSp.Draw();
			}
			else {
				touchSp.A = (byte)touchAnim.GetNowValue();
				touchSp.Draw();
			}
		}

		/// <summary>
		/// リザルトの準備
		/// </summary>
		/// <param name="bNormal">通常か</param>
		protected void SetupResult(bool bNormal) {
			//リザルト画面の計算
			if (bNormal) {
				resultProc.SetHeroNum(heroNum);
				resultProc.SetTime(totaltime);
			}
			else {
				resultProc.SetTime(time);
			}
			// The rank depends on the selected mode, offset by 10.
			resultProc.SetRank(EndlessResult.CalcRank(score, bNormal, (int)ModeSelectMenu.Mode - 10));
			resultProc.SetMonsterNum(monsterNum);
			resultProc.SetMaxCombo((uint)maxcombo);
			resultProc.SetScore(score);
		}

		/// <summary>
		/// ブロックに触れる
		/// </summary>
		/// <param name="block">ブロック</param>
		public override void HandleTouchBlock(PuzzleBlock block) {
			// Every touched block is worth one point.
			AddScore(1);
		}

		/// <summary>
		/// ブロックの消去処理
		/// </summary>
		/// <param name="block">接触したブロック</param>
		/// <param name="blockNum">消したブロック数</param>
		public override void HandleDeleteBlock(PuzzleBlock block, int blockNum) {
			// Touch-monster blocks skip this and get only the flat block-count score at the end.
			if (block.IsTouchMonster()) {
			}
			else if (block.IsMonster()) {
				MonsterType type = MonsterDef.BlockTypeToMonsterType(block.Type);
				// The combo count lowers the threshold; with blockUnionMin 3, four blocks and
				// combo 1 give 4 - 3 + 1 + 1 = 3 hits, delayed by 0, 2 and 4.
				if (blockNum + puzzleBase.GetComboCount() >= PuzzleBase.blockUnionMin) {
					int wait = 2;
					for (int i = 0, sum = 0; i < blockNum - PuzzleBase.blockUnionMin + puzzleBase.GetComboCount() + 1; i++, sum += wait) {
						// Each hit adds the monster's score, a combo bonus of at most 15 when the
						// combo exceeds 1, and one to monsterNum.
						dungeon.BeginDamage(MonsterDef.GetMonsterPower(type), type, block.Pos, dungeon.HeroPos, sum, () => {
							//!タイムスコア
							AddTimeScore((int)time);
							wnd.Fixed = false;
							System.Console.WriteLine("Hero is dead...");
							HeroSoundEffect.DisposePlayer();
							distMeter.EnableHero = false;
						});
						AddScore(type);
						if (puzzleBase.GetComboCount() > 1) {
							uint update = (uint)puzzleBase.GetComboCount();
							if (update > 15) update = 15;
							AddScore(update);
						}
						monsterNum++;
					}
				}
				// 火魔人で3個以上消すと泥が消える
				if (blockNum >= 3 && block.Type == BlockType.Dragon) {
					// Every Clay and Ojama block on the board is deleted with a clash effect and
					// scores one point.
					for (int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
						PuzzleColumn column = puzzleBase.GetBlockColumn(i);
						for (int j = 0; j < column.Count; j++) {
							PuzzleBlock target = column[j];
							if (target.Type != BlockType.Clay && target.Type != BlockType.Ojama) continue;
							target.Stat = BlockStat.Delete;
							target.BeginClashEffect(false);
							AddScore(1);
						}
					}
				}
			}
			// Every deletion path ends with one point per removed block.
			AddScore((uint)blockNum);
		}

		/// <summary>
		/// ブロックの変更処理
		/// </summary>
		/// <param name="changeList">変更されるブロックのリスト</param>
		public override void HandleChangeBlock(List<PuzzleBlock> changeList) {
			for (int i = 0; i < changeList.Count; i++) {
				PuzzleBlock block = changeList[i];
				// Only blocks that actually upgrade have their state and nutrient flag reset and
				// their nutrient recalculated.
				if (block.ChangeHigherType(0)) {
					block.Stat = BlockStat.None;
					block.IsNutrient = false;
					block.CalcNutrient();
				}
			}
		}

		/// <summary>
		/// ブロック停止時の処理
		/// ダメージガージの減少と勇者死亡の判定を行なう。
		/// </summary>
		public override void HandleStopBlockAll() {
			dungeon.ResetShakeGauge(0);
			// ジャマブロックの数を計算し、ゲームオーバーか確認
			CountOjamaBlock();
			// Once set, bGameOver stays true; it is only ever recalculated while false.
			if (!bGameOver) bGameOver = IsGameOver();
		}

		/// <summary>
		/// 画面揺らし時の処理
		/// </summary>
		/// <param name="val">新たに追加する値</param>
		public override void HandleShakeBlock(int val) {
			// Shaking the board feeds the dungeon's shake gauge.
			dungeon.BeginShakeGauge(val);
		}

		/// <summary>
		/// 画面揺らしが止まったときの処理
		/// ゲージを満タンにする
		/// </summary>
		public override void HandleWaitBlock() {
			// When shaking stops, the gauge is refilled to 100.
			dungeon.ResetShakeGauge(100);
		}

		/// <summary>
		/// スライドバブルが止まったときの処理
		/// ゲームオーバーの処理を行なう
		/// </summary>
		public override void HandleSlideStop() {
			// The game-over check is repeated after slide bubbles stop, since they can change the
			// ojama layout.
			if (!bGameOver) bGameOver = IsGameOver();
		}

		/// <summary>
		/// クリア時の処理
		/// </summary>
		protected override void ProcClear() {
			Phase = MellaviaTask.MellaviaPhase.Finish;
			System.Console.WriteLine("Clear!");
		}

		/// <summary>
		/// ゲームオーバー時の処理
		/// </summary>
		protected override void ProcGameOver() {
			Phase = MellaviaTask.MellaviaPhase.Finish;
			System.Console.WriteLine("GameOver!");
		}

		/// <summary>
		/// ユーザーのタッチ数を設定
		/// </summary>
		/// <param name="num">タッチ数</param>
		public override void SetTouchCount(int num) {
			// A full attack gauge starts a special attack only if none is already running; when it
			// resolves, the board shakes and the ojama count and game over are checked again.
			base.SetTouchCount(num);
			if (dungeon.UpdateAttackGauge() && !dungeon.IsHeroSpecialAttack()) {
				dungeon.BeginHeroMessage(GetHeroMsgSkill(), new Rgba(128, 128, 128, 128), -1, true);
				dungeon.BeginSpecialAttack(() => {
					bSpecialAttack = false;
					PuzzleSoundEffect.Play("se106_skill_spin");
					ProcSpecialAttack();
					puzzleBase.BeginShake();
					CountOjamaBlock();
					if (!bGameOver) bGameOver = IsGameOver();
				});
			}
		}

		/// <summary>
		/// スペシャルアタックを狙う
		/// </summary>
		public override void TargetingSpecialAttack() {
			// Stores attackType, which ProcSpecialAttack uses later, so targeting must come first.
			attackType = GetHeroAttack();
			dungeon.TargetingSpecialAttack(attackType);
		}

		/// <summary>
		/// スペシャルアタックを狙っているかを取得
		/// </summary>
		public EndlessDungeon.TypeSpecialAttack GetTargetingSpecialAttack() {
			// Queries the current target without changing the stored attackType.
			return dungeon.GetTargetingSpecialAttack(GetHeroAttack());
		}

		/// <summary>
		/// スペシャルアタック
		/// </summary>
		public override void ProcSpecialAttack() {
			// After the attack the gauge restarts from zero, with the hero's turn count.
			dungeon.ProcSpecialAttack(attackType);
			dungeon.BeginMonsterDead();
			dungeon.ResetAttackGauge(0, GetHeroTurn());
		}

		/// <summary>
		/// コンボ開始時の処理
		/// </summary>
		/// <param name="num">コンボ数</param>
		/// <param name="x">爆発の原点X</param>
		/// <param name="y">爆発の原点Y</param>
		public override void HandleStartCombo(int num, float x, float y) {
			base.HandleStartCombo(num, x, y);
		}

		/// <summary>
		/// コンボ終了時の処理
		/// </summary>
		/// <param name="comboCount">コンボ数</param>
		public override void HandleStopCombo(int comboCount) {
			base.HandleStopCombo(comboCount);
			// Ending a combo empties the shake gauge.
			dungeon.ResetShakeGauge(0);
		}

		/// <summary>
		/// ジャマブロックの数を数える
		/// </summary>
		private void CountOjamaBlock() {
			// Counts blocks that are or will become ojama, skipping next-row blocks and blocks
			// that are deleting or waiting.
			ojamaNum = 0;
			for (int i = 0; i < puzzleBase.GetBlockColumnList().Count; i++) {
				PuzzleColumn column = puzzleBase.GetBlockColumn(i);
				for (int j = 0; j < column.Count; j++) {
					PuzzleBlock block = column[j];
					if (block.IsNext) continue;
					if (block.Stat == BlockStat.Delete) continue;
					if (block.Stat == BlockStat.Wait) continue;
					if (block.Type == BlockType.Ojama || block.NextType == BlockType.Ojama) ojamaNum++;
				}
			}
		}

		/// <summary>
		/// ゲームオーバーか
		/// </summary>
		/// <returns>ゲームオーバー</returns>
		public bool IsGameOver() {
			// Game over comes when ojama blocks fill all but three cells of the board minus one
			// row, e.g. a 6-by-12 board allows 63 and 64 ends the game.
			if (ojamaNum <= puzzleBase.HorzCount * (puzzleBase.VertCount - 1) - 3) return false;
			return true;
		}

		/// <summary>
		/// 使用ブロックのリセット
		/// </summary>
		private void ChangeUseBlock() {
			puzzleBase.ResetUseBlockList();
			// Even counts use Moss, Insect and Lizard; odd counts use Element, Lilith and Lady;
			// Clay is added only when ojamaRate is positive.
			++changeIndex;
			if (changeIndex % 2 == 0) {
				puzzleBase.AddUseBlock(BlockType.Moss);
				puzzleBase.AddUseBlock(BlockType.Insect);
				puzzleBase.AddUseBlock(BlockType.Lizard);
			}
			else {
				puzzleBase.AddUseBlock(BlockType.Element);
				puzzleBase.AddUseBlock(BlockType.Lilith);
				puzzleBase.AddUseBlock(BlockType.Lady);
			}
			if (PuzzleBase.ojamaRate > 0) puzzleBase.AddUseBlock(BlockType.Clay);
			puzzleBase.SetupUseBlockDic();
			puzzleBase.ReInitUseBlock();
			// Blocks already on the board swap to their counterpart in the other set, and Demon
			// and Golem swap too, so the board matches the new set.
			foreach (PuzzleColumn column in puzzleBase.GetBlockColumnList()) {
				foreach (PuzzleBlock block in column) {
					switch (block.Type) {
						case BlockType.Moss:
							block.Type = BlockType.Element;
							break;
						case BlockType.Element:
							block.Type = BlockType.Moss;
							break;
						case BlockType.Insect:
							block.Type = BlockType.Lilith;
							break;
						case BlockType.Lilith:
							block.Type = BlockType.Insect;
							break;
						case BlockType.Lizard:
							block.Type = BlockType.Lady;
							break;
						case BlockType.Lady:
							block.Type = BlockType.Lizard;
							break;
						case BlockType.Demon:
							block.Type = BlockType.Golem;
							break;
						case BlockType.Golem:
							block.Type = BlockType.Demon;
							break;
					}
				}
			}
		}

		/// <summary>
		/// 次の主人公を取得する
		/// </summary>
		/// <param name="type">主人公のタイプ</param>
		/// <param name="no">主人公の番号</param>
		/// <param name="hp">主人公の攻撃力</param>
		/// <param name="turn">主人公のスキル表示まで必要なターン数</param>
		public void NextHero(ref DungeonHero.HeroType type, ref int no, ref int hp, ref int turn) {
			// Without info the hero is the default type with colour 1 and the current hitPoint;
			// with info the values come from the level table, with hp capped at 999.
			if (info == null) {
				type = DungeonHero.HeroType.Hero;
				no = 1;
				hp = hitPoint;
				turn = PuzzleBase.heroTurn;
			}
			else {
				type = GetHeroType();
				no = GetHeroColor();
				hp = GetHeroHitPoint();
				turn = GetHeroTurn();
				if (hp > 999) hp = 999;
			}
		}

		/// <summary>
		/// 主人公のタイプを取得
		/// </summary>
		/// <returns>主人公のタイプ</returns>
		public DungeonHero.HeroType GetHeroType() {
			return (DungeonHero.HeroType)(info != null ? (int)info.GetHeroType(GetLevel()) : 0);
		}

		/// <summary>
		/// 色の番号(色の種類)を取得
		/// </summary>
		/// <returns>番号</returns>
		public int GetHeroColor() {
			return info != null ? info.GetColor(GetLevel()) : 1;
		}

		/// <summary>
		/// サウンドの種類を取得
		/// </summary>
		/// <returns></returns>
		public int GetHeroSoundType() {
			return info != null ? info.GetSoundType(GetLevel()) : 0;
		}

		/// <summary>
		/// サウンドの取得
		/// </summary>
		/// <returns>サウンド</returns>
		public Sound.Entry[] GetHeroSoundEntry() {
			return info != null ? info.GetSoundEntry(GetLevel()) : SoundDef.sSndDef_Hero_A;
		}

		/// <summary>
		/// ボスかどうかを確認
		/// </summary>
		public bool IsBoss() {
			return info != null ? info.IsBoss(GetLevel()) : false;
		}

		/// <summary>
		/// 主人公の攻撃力を取得
		/// </summary>
		/// <returns>攻撃力</returns>
		public int GetHeroHitPoint() {
			return info != null ? info.GetHitPoint(GetLevel()) : hitPoint;
		}

		/// <summary>
		/// スキルまでに必要なターン数を取得
		/// </summary>
		/// <returns>スキルターン</returns>
		public int GetHeroTurn() {
			return info != null ? info.GetTurn(GetLevel()) : PuzzleBase.heroTurn;
		}

		/// <summary>
		/// 時間を取得
		/// </summary>
		/// <returns>時間</returns>
		public int GetHeroTime() {
			// The table gives minutes, e.g. 3 gives 180000 ms; the Extra menu always overrides
			// this with 90000.
			int t = info != null ? info.GetTime(GetLevel()) * 60 * 1000 : TimeMax;
			if (ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Extra) t = 90000;
			return t;
		}

		/// <summary>
		/// 攻撃の種類を取得
		/// </summary>
		/// <returns>攻撃の種類</returns>
		public EndlessDungeon.TypeSpecialAttack GetHeroAttack() {
			// Without info the attack type falls back to the enum value 3.
			return (EndlessDungeon.TypeSpecialAttack)(info != null ? (int)info.GetAttack(GetLevel()) : 3);
		}

		/// <summary>
		/// 主人公の名前を取得
		/// </summary>
		/// <returns>主人公の名前</returns>
		public string GetHeroName() {
			return info != null ? info.GetFullName(GetLevel()) : "サトル";
		}

		/// <summary>
		/// 主人公の姿を取得
		/// </summary>
		/// <returns>主人公の姿</returns>
		public int GetHeroLevel() {
			return info != null ? info.GetLevel(GetLevel()) : 1;
		}
		public int GetHeroLevel(int heroIndex) {
			// Same level reduction as GetLevel, applied to an explicit index.
			return info != null ? info.GetLevel(heroIndex % 100) : 1;
		}

		/// <summary>
		/// 主人公の姿を含む名前を取得
		/// </summary>
		/// <returns>主人公の姿を含む名前</returns>
		public string GetHeroLevelName() {
			return info != null ? "LV." + GetHeroLevel() + " " + info.GetName(GetLevel()) : "サトル";
		}
		public string GetHeroLevelName(int heroIndex) {
			// Builds the name for an explicit index, used for the starting header before HeroIndex
			// applies.
			return info != null ? "LV." + GetHeroLevel(heroIndex) + " " + info.GetName(GetLevel(heroIndex)) : "サトル";
		}

		/// <summary>
		/// 主人公のコメントを取得
		/// </summary>
		/// <returns>主人公のコメント</returns>
		public string GetHeroComment() {
			return info != null ? info.GetMsgComment(GetLevel()) : "ボクに　セカイを　すくえというのか！";
		}

		/// <summary>
		/// 主人公の死亡台詞を取得
		/// </summary>
		/// <returns>主人公の死亡台詞</returns>
		public string GetHeroMsgDead() {
			return info != null ? info.GetMsgDead(GetLevel()) : "セカイ…が…";
		}

		/// <summary>
		/// 主人公の発見台詞を取得
		/// </summary>
		/// <returns>主人公の発見台詞</returns>
		public string GetHeroMsgFind() {
			return info != null ? info.GetMsgFind(GetLevel()) : "みつけたぞ！";
		}

		/// <summary>
		/// 主人公のスキル台詞を取得
		/// </summary>
		/// <returns>主人公のスキル台詞</returns>
		public string GetHeroMsgSkill() {
			return info != null ? info.GetMsgSkill(GetLevel()) : "すっちゃえ！";
		}

		/// <summary>
		/// 主人公の定常時の台詞を取得
		/// </summary>
		/// <returns>主人公の定常時の台詞</returns>
		public string GetHeroMsgWait() {
			return info != null ? info.GetMsgWait(GetLevel()) : "どっちかなぁ";
		}
		/// <summary>
		/// 魔王の開始時の台詞を取得
		/// </summary>
		/// <returns>魔王の開始時の台詞</returns>
		public string GetMaouMsgStart() {
			return info != null ? info.GetMsgMaouStart(GetLevel()) : "まおう";
		}

		/// <summary>
		/// 魔王の死亡時の台詞を取得
		/// </summary>
		/// <returns>魔王の死亡時の台詞</returns>
		public string GetMaouMsgDead() {
			return info != null ? info.GetMsgMaouDead(GetLevel()) : "まおう";
		}

		/// <summary>
		/// ステージのBGMを再生
		/// </summary>
		protected void PlayStageBGM() {
			// Each pair of level bands shares a tune, except band 8 alone; band 9 and above use
			// the last tune.
			switch (GetLevel() / 10) {
				case 0:
				case 1:
					SoundDef.PlayBGM("/Application/SoundData/bgm/04_Area1-1_(091021)_LOOP.mp3", fadetime: 0);
					break;
				case 2:
				case 3:
					SoundDef.PlayBGM("/Application/SoundData/bgm/05_Area1-2_(091021)_LOOP.mp3", fadetime: 0);
					break;
				case 4:
				case 5:
					SoundDef.PlayBGM("/Application/SoundData/bgm/06_Area2-1_(091021)_LOOP.mp3", fadetime: 0);
					break;
				case 6:
				case 7:
					SoundDef.PlayBGM("/Application/SoundData/bgm/07_Area2-2_(091021)_LOOP.mp3", fadetime: 0);
					break;
				case 8:
					SoundDef.PlayBGM("/Application/SoundData/bgm/08_Area3-1_(091021)_LOOP.mp3", fadetime: 0);
					break;
				default:
					SoundDef.PlayBGM("/Application/SoundData/bgm/09_Area3-2_(091021)_LOOP.mp3", fadetime: 0);
					break;
			}
		}

		/// <summary>
		/// ボスBGMを再生
		/// </summary>
		protected void PlayBossBGM() {
			// Band 9 has its own boss tune, bands 4 to 8 share one, and all others use the default
			// invasion tune.
			switch (GetLevel() / 10) {
				case 9:
					SoundDef.PlayBGM("/Application/SoundData/bgm/16_BossInvade_(091021)_LOOP.mp3", fadetime: 0);
					break;
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
					SoundDef.PlayBGM("/Application/SoundData/bgm/15_YushaRushInvade_(091021)_LOOP.mp3", fadetime: 0);
					break;
				default:
					SoundDef.PlayBGM("/Application/SoundData/bgm/14_YushaInvade_(091021)_LOOP.mp3", fadetime: 0);
					break;
			}
		}

		/// <summary>
		/// クリアBGM再生
		/// </summary>
		protected void PlayClearBGM() {
			// Band 9 ends with the area-clear tune, every other band with the stage-clear tune;
			// neither loops.
			if (GetLevel() / 10 == 9) {
				SoundDef.PlayBGM("/Application/SoundData/bgm/18_AreaClear_(091021).mp3", fadetime: 0, loop: false);
			}
			else {
				SoundDef.PlayBGM("/Application/SoundData/bgm/23_StageClear_(091021).mp3", fadetime: 0, loop: false);
			}
		}

		/// <summary>
		/// レベルの取得
		/// </summary>
		/// <returns>レベル</returns>
		public int GetLevel() {
			return GetLevel(HeroIndex);
		}

		/// <summary>
		/// 指定のレベルの取得
		/// </summary>
		/// <param name="heroIndex">主人公の番号</param>
		/// <returns>レベル</returns>
		public int GetLevel(int heroIndex) {
			// E.g. HeroIndex 123 gives level 23, so a second run through repeats the same level
			// data.
			return heroIndex % 100;
		}

		/// <summary>
		/// ステージの取得
		/// </summary>
		/// <returns>ステージ</returns>
		public int GetStage() {
			return GetStage(HeroIndex);
		}

		/// <summary>
		/// ステージの取得
		/// </summary>
		/// <param name="heroIndex">主人公の番号</param>
		/// <returns>ステージ</returns>
		public int GetStage(int heroIndex) {
			// Levels 0–9 are stage 1, and so on up to level 99 as stage 10, e.g. level 23 gives
			// stage 3.
			return GetLevel(heroIndex) / 10 + 1;
		}

		/// <summary>
		/// 全てクリアしているかを確認
		/// </summary>
		/// <param name="heroIndex">主人公の番号</param>
		private bool IsAllClear(int heroIndex) {
			// Only indexes 100 and 200 count as a full clear.
			if (heroIndex == 100 || heroIndex == 200) return true;
			return false;
		}

		/// <summary>
		/// ハイスコアを取得
		/// </summary>
		/// <returns>ハイスコア</returns>
		public uint GetHiscore() {
			// The Normal menu has its own slot; every other menu shares the extra slot.
			if (ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal) {
				return libdef.g_pSaveData.save_sys_data.score_normal;
			}
			else {
				return libdef.g_pSaveData.save_sys_data.score_extra;
			}
		}

		/// <summary>
		/// ハイスコアを設定
		/// </summary>
		/// <param name="val">スコア</param>
		public void SetHiscore(uint val) {
			// Writes to the same slot GetHiscore reads, chosen by the current menu.
			if (ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Normal) {
				libdef.g_pSaveData.save_sys_data.score_normal = val;
			}
			else {
				libdef.g_pSaveData.save_sys_data.score_extra = val;
			}
		}
	}
}
