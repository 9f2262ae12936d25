/*
 * Runs a scripted tutorial on top of the endless puzzle mode. TutorialMain1 keeps a Step counter
 * that moves forward from puzzle callbacks: block deleted, all blocks stopped and touch count.
 * Each advance shows a message, and that message's finish delegate reshapes the board.
 * TutorialStage1 lays out a fixed, locked clay board and hands out only clay until step 4.
 * TutorialDungeon builds a reduced dungeon whose monster attacks end with an empty callback.
 * Static puzzle settings that TutorialStage1 saves are put back in its Dispose.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	/// <summary>
	/// Drives the tutorial through PuzzleStat Init, Start, Game and Finish, and uses Step for
	/// progress inside Game.
	/// </summary>
	public class TutorialMain1 : EndlessMain
	{
		private PuzzleLogoEffect startLogo;
		private PuzzleLogoEffect clearLogo;
		/// <summary>
		/// Step is 0 before loading ends. NextStep raises it to 1 through 5: step 4 is free play
		/// and step 5 is the clear sequence.
		/// </summary>
		private int step;

		public int Step
		{
			get { return this.step; }
			set { this.step = value; }
		}

		/// <summary>
		/// Counts SetTouchCount calls made during step 4. It is never reset.
		/// </summary>
		int touchCount = 0;

		/// <summary>
		/// Centres both logos at double scale, turns nutrients off, starts fully blacked out and
		/// begins synchronous texture loading that TaskAction pumps each frame.
		/// </summary>
		public TutorialMain1()
		{
			this.Step = 0;
			this.dungeon.HeroPosY = Display.Height2D / 2;
			this.dungeon.GetMonsterList().IsAttack = false;

			this.startLogo = new PuzzleLogoEffect("mission_start");
			this.startLogo.X = Display.Width2D / 2;
			this.startLogo.Y = Display.Height2D / 2;
			this.startLogo.Z = 10.0f;
			this.startLogo.ScaleX = this.startLogo.ScaleY = 2.0f;

			this.clearLogo = new PuzzleLogoEffect("mission_clear");
			this.clearLogo.X = Display.Width2D / 2;
			this.clearLogo.Y = Display.Height2D / 2;
			this.clearLogo.Z = 10.0f;
			this.clearLogo.ScaleX = this.clearLogo.ScaleY = 2.0f;
			// The clear logo stays on screen after its effect, until the Finish fade-out covers
			// it.
			this.clearLogo.IsFadeOut = false;

			PuzzleBlock.UseNutrient = false;
			PuzzleBase.nutrientRate = 0;

			Fade.StartBlackOut(0, 0);

			TextureManager.InitSyncLoad();
		}

		/// <summary>
		/// Replaces the dungeon with TutorialDungeon with both gauges hidden; that class always
		/// builds the Maou hero whatever type is passed here.
		/// </summary>
		protected override void InitDungeon()
		{
			this.dungeon = new TutorialDungeon(
					this,
					DungeonHero.HeroType.Hero,
					1,
					PuzzleMain.hitPoint,
					PuzzleBase.heroTurn,
					true);
			this.dungeon.DispHeroGauge = this.dungeon.DispMonsterGauge = false;
		}

		public override void Dispose()
		{
			this.startLogo.Dispose();
			this.startLogo = null;
			this.clearLogo.Dispose();
			this.clearLogo = null;

			base.Dispose();
		}

		/// <summary>
		/// Per-frame state machine; the dungeon, board, window, combo and fade updates at the end
		/// run in every state.
		/// </summary>
		public override void TaskAction()
		{
			TextureManager.SyncLoad();

			switch (this.Stat)
			{
				case PuzzleStat.Init:
					this.touchAnim.Process(this.elapsedTime);

					if (TextureManager.IsLoadedAll()) wnd.Fixed = false;	// 読込終わるまで開き禁止

					// Start needs both the loaded textures and the closed intro message; NextStep
					// then moves Step from 0 to 1 and shows the first message.
					if (TextureManager.IsLoadedAll() && wnd.IsEndMessageWindow())	// 初期化終わった！
					{
						bLoaded = true;
						this.touchAnim.Suspend();

						this.Stat = PuzzleStat.Start;

						this.NextStep();

						this.dungeon.BeginWait(false);

						Fade.StartBlackIn(-1, 0);

						SoundDef.PlayBGM("/Application/SoundData/bgm/20_Briefing_(091021)_LOOP.mp3", 0.0f, true, 0, 0);
					}
					break;
				// When the step-1 message closes, the board takes input and drops its blocks;
				// their landing drives HandleStopBlockAll.
				case PuzzleStat.Start:	// MESSAGE 表示中
					if (this.wnd.IsEndMessageWindow())
					{
						this.Stat = PuzzleStat.Game;
						this.puzzleBase.Enable = true;
						this.puzzleBase.DropBlockAll();
					}
					break;

				case PuzzleStat.Game:
					switch (this.Step)
					{
						// In free play the board takes input only while no message is open and the
						// start logo has finished.
						case 4:
							this.startLogo.Update(this.elapsedTime);
							this.puzzleBase.Enable = (this.wnd.stat == MessageWindow.State.None && this.startLogo.IsEndEffect());
							break;
						// Once the clear logo ends, the screen fades out and stops the music, and
						// the result is set to Clear for Finish.
						case 5:
							this.clearLogo.Update(this.elapsedTime);
							if (clearLogo.IsEndEffect())
							{
								Fade.StartBlackOut(-1, 0);
								SoundDef.StopBGM(1.0f);
								this.Stat = PuzzleStat.Finish;
								this.Result = ResultStat.Clear;
							}
							break;
						// Steps 1–3: input is blocked while a message is showing.
						default:
							this.puzzleBase.Enable = (this.wnd.stat == MessageWindow.State.None);
							break;
					}
					break;
				// Waits for the fade-out to finish before ProcClear runs.
				case PuzzleStat.Finish:
					if (!Fade.IsComplete())
					{
						break;
					}

					this.ProcClear();

					TitleScene.IsTitle = false;
					// Training progress is raised to at least 1 and never lowered.
					if (libdef.g_pSaveData.save_sys_data.training < 1)
						libdef.g_pSaveData.save_sys_data.training = 1;
					break;

				case PuzzleStat.Restart:
					break;
			}

			// Pause handling applies only outside the title screen and during Start or Game.
			if (
				!TitleScene.IsTitle &&
				(
					this.Stat == PuzzleStat.Start ||
					this.Stat == PuzzleStat.Game
				)
			)
			{
				this.BeginPause();
			}

			this.dungeon.Update(this.elapsedTime);
			this.puzzleBase.Update(this.elapsedTime);
			this.wnd.Update(this.elapsedTime);
			foreach (ComboLabelEffect c in this.comboEffectList)
			{
				c.Update(this.elapsedTime);
			}
			Fade.Process();
		}

		public override void TaskDraw()
		{
			this.wnd.Draw();
			DrawLoading();
			// Until loading ends, only the window and loading display are drawn; even the fade is
			// skipped.
			if (!bLoaded) return;

			Fade.Draw();

			this.puzzleBase.Draw();
			this.dungeon.Draw();

			foreach (ComboLabelEffect c in this.comboEffectList)
			{
				c.Draw();
			}

			this.startLogo.Draw();
			this.clearLogo.Draw();

			if (!TitleScene.IsTitle &&
				(
					this.Stat == PuzzleStat.Start ||
					this.Stat == PuzzleStat.Game
				)
			)
			{
				this.DrawPause();
			}
		}

		/// <summary>
		/// Pause needs a finished fade, the global pause flag, and state Start or Game.
		/// </summary>
		protected override bool IsProcPause()
		{
			if (!Fade.IsComplete()) return false;
			if (!GameMain.IsPause) return false;
			if (this.Stat != PuzzleStat.Game && this.Stat != PuzzleStat.Start) return false;
			return true;
		}

		public override void InitStage(float x, float y)
		{
			this.puzzleBase = new TutorialStage1(this, x, y);
		}

		/// <summary>
		/// A deletion during step 1 moves to step 2.
		/// </summary>
		public override void HandleDeleteBlock(PuzzleBlock block, int blockNum)
		{
			base.HandleDeleteBlock(block, blockNum);

			if (this.Step == 1)
			{
				this.NextStep();
			}
		}

		/// <summary>
		/// Each time the board settles below step 4, the tutorial advances. Example: the first drop
		/// at step 1 gives step 2; after the player's clash at step 2, the next settle gives step
		/// 3.
		/// </summary>
		public override void HandleStopBlockAll()
		{
			base.HandleStopBlockAll();

			if (this.Step < 4)
			{
				this.NextStep();
			}

			switch(this.Step)
			{
				case 2:
					// Step 2 unlocks the block at column 2, row 2 and marks it for training.
					this.puzzleBase.GetBlock(2, 2).Clashable = true;	// 左の衝突OK
					this.puzzleBase.GetBlock(2, 2).IsTraining = true;
					break;
			}
		}

		/// <summary>
		/// The num argument is ignored. Ten calls during step 4, with the clear logo idle, end free
		/// play and disable the board.
		/// </summary>
		public override void SetTouchCount(int num)
		{
			if (this.Step == 4)
			{
				touchCount++;
			}
			if (this.touchCount >= 10 && this.clearLogo.IsStop())
			{
				NextStep();
				puzzleBase.Enable = false;
			}
		}

		/// <summary>
		/// Increments Step, then shows a Maou message for steps 1, 3, 4 and 5; step 2 has none.
		/// Each delegate clears itself so it runs once.
		/// </summary>
		private void NextStep()
		{
			this.Step++;

			switch (this.Step)
			{
				case 1:
					this.wnd.BeginMessage(
						UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_1a),
						PuzzleMessage.FaceType.Maou1, 5f);

					break;
				case 3:
					this.wnd.BeginMessage(
						UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_1b),
						PuzzleMessage.FaceType.Maou1, 5f);

					this.wnd.SetFinishMessageDelegate(
						() =>
						{
							// Locks every block, then unlocks only column 2, row 1 for the next
							// clash.
							for (int i = 0; i < this.puzzleBase.GetBlockColumnList().Count; i++)
							{
								PuzzleColumn column = this.puzzleBase.GetBlockColumn(i);
								for (int j = 0; j < column.Count; j++)
								{
									PuzzleBlock block = column[j];
									block.Clashable = false;
									block.Slidable = false;
								}
							}
							this.puzzleBase.GetBlock(2, 1).Clashable = true;
							this.puzzleBase.GetBlock(2, 1).IsTraining = true;
							this.wnd.SetFinishMessageDelegate(null);
						});
					break;
				case 4:
					this.wnd.BeginMessage(
						UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_1c),
						PuzzleMessage.FaceType.Maou1, 5f);

					this.wnd.SetFinishMessageDelegate(
						() =>
						{
							// Unlocks each block and moves it up by VertCount block heights. Row
							// j's Y becomes its target Y minus blockSize.Y×VertCount, so
							// DropBlockAll lets the new random board fall into place.
							for (int i = 0; i < this.puzzleBase.GetBlockColumnList().Count; i++)
							{
								PuzzleColumn column = this.puzzleBase.GetBlockColumn(i);
								for (int j = 0; j < column.Count; j++)
								{
									PuzzleBlock block = column[j];
									block.Clashable = true;
									block.Slidable = true;
									block.X = this.puzzleBase.GetBlockPosX(i);
									block.Y = this.puzzleBase.GetBlockPosY(j) - PuzzleBase.blockSize.Y * this.puzzleBase.VertCount;
								}
							}
							this.puzzleBase.InitBlockRandom();
							this.puzzleBase.DropBlockAll();
							this.dungeon.BeginMonsterDead();
							this.startLogo.Start(15, null);
							// The board stays disabled until TaskAction's step-4 branch sees the
							// start logo finished.
							this.puzzleBase.Enable = false;
							this.wnd.SetFinishMessageDelegate(null);
						});
					break;
				case 5:
					this.wnd.BeginMessage(
						UIStringTable.Get(UIStringID.ID_MAOU_TUTORIAL_1d),
						PuzzleMessage.FaceType.Maou1, 5f);

					// The clear logo starts after the last message fades out. Its condition
					// returns true once the music stops or the screen is touched down.
					this.wnd.SetFinishFadeOutDelegate(
						() =>
						{
							this.clearLogo.Start(15,
								() =>
								{
									return (!SoundDef.IsPlayBGM() || libdef.g_Touch.touchScreen(Sce.PlayStation.Core.Input.TouchStatus.Down));
								});
							this.wnd.SetFinishFadeOutDelegate(null);
							SoundDef.PlayBGM("/Application/SoundData/bgm/23_StageClear_(091021).mp3", 0.0f, false, 0, 0);
						});
					break;
			}

			System.Console.WriteLine("Tutorial:" + this.Step);
		}
	}

	/// <summary>
	/// Sets up fields directly instead of passing arguments on; the hero is always Maou, and names
	/// show only outside training mode and the title screen.
	/// </summary>
	public class TutorialDungeon : EndlessDungeon
	{
		public TutorialDungeon(
			EndlessMain main,
			DungeonHero.HeroType heroType,
			int no,
			int hp,
			int turn,
			bool isTutorial = true)
		{
			this.IsTutorial = isTutorial;

			this.parent = main;
			this.monsterList = new DungeonMonsterList(this);

			// Mirrored layout puts the hero at Width2D − 238, otherwise at 182.
			this.heroPos.X = PuzzleMain.isMirror ? Display.Width2D - 210 - 28 : 182;
			this.heroPos.Y = Display.Height2D / 2;

			this.gaugeHp = new HitPointGauge(hp);
			this.gaugeHp.X = this.heroPos.X + 100;
			this.gaugeHp.Y = Display.Height2D / 2 - 90;

			this.dungeonSp = new DungeonScroll(parent.GetLevel());
			this.dungeonSp.IsTutorial = this.IsTutorial;

			this.heroAnimX = new Animation(2, true, false, 0);
			this.heroAnimX.Suspend();
			this.heroAnimY = new Animation(2, true, false, 0);
			this.heroAnimY.Suspend();

			bool isViewName = (ModeSelectMenu.Stat != ModeSelectMenu.MenuStat.Training && !TitleScene.IsTitle);

			this.InitializeHero(
					DungeonHero.HeroType.Maou,
					no,
					hp,
					turn,
					false,
					isViewName,
					true);

			this.InitializeMonster(isViewName);
		}

		public override void Dispose()
		{
			this.dungeonSp.Dispose();
			this.dungeonSp = null;

			this.DisposeHero();

			this.gaugeHp.Dispose();
			this.gaugeHp = null;

			this.DisposeMonster();
			this.monsterList = null;
		}

		/// <summary>
		/// Updates the hero, scroll, monsters and target effects; the HP gauge is not updated.
		/// </summary>
		public override void Update(float elapsedTime, bool bSpecialAttack = false)
		{
			this.hero.Update(elapsedTime);
			this.dungeonSp.Update(elapsedTime);
			this.monsterList.Update(elapsedTime);
			foreach (BlockBrightEffect be in this.targetEffect)
			{
				be.Update(elapsedTime);
			}
		}

		/// <summary>
		/// Layering: the hero is 5 below the dungeon Z, and the monsters are one below the hero.
		/// </summary>
		public override void Draw(bool bSpecialAttack = false)
		{
			this.hero.Z = this.Z - 5;
			this.hero.Draw();

			this.dungeonSp.Z = this.Z;
			this.dungeonSp.Draw();

			this.monsterList.Z = this.hero.Z - 1;
			this.monsterList.Draw();
		}

		/// <summary>
		/// モンスターの攻撃
		/// </summary>
		/// <param name="val">攻撃力</param>
		/// <param name="monsterType">モンスター種類</param>
		public override void BeginDamage(int val, MonsterType monsterType, Vector2 srcPos, Vector2 dstPos, int delay, OnFinishDeadDelegate proc = null)
		{
			// モンスター攻撃
			this.monsterList.BeginAttack(monsterType, val, srcPos, dstPos, delay,
				() =>
				{
				});
		}
	}

	/// <summary>
	/// Saves the static ojama-slide flag and nutrient rate, zeroes the rate, and restores both in
	/// Dispose.
	/// </summary>
	public class TutorialStage1 : PuzzleBase
	{
		private bool slideOjamaBlockOld;
		private int nutrientRateOld;

		public TutorialStage1(PuzzleMain parent, float _x, float _y) : base(parent, _x, _y)
		{
			this.slideOjamaBlockOld = PuzzleBase.slideOjamaBlock;
			this.nutrientRateOld = PuzzleBase.nutrientRate;
			PuzzleBase.nutrientRate = 0;
		}

		public override void Dispose()
		{
			PuzzleBase.slideOjamaBlock = this.slideOjamaBlockOld;
			PuzzleBase.nutrientRate = this.nutrientRateOld;

			base.Dispose();
		}

		/// <summary>
		/// Weights go down from the top item. Example, ojamaRate 20: Clay 100, Insect 80, Moss
		/// 80−80/2=40. With rate 0: Insect 100, Moss 50.
		/// </summary>
		protected override void SetupUseBlock()
		{
			this.useBlockList.Add(BlockType.Moss);			// もり
			this.useBlockList.Add(BlockType.Insect);		// むし
			if(PuzzleBase.ojamaRate > 0)
				this.useBlockList.Add(BlockType.Clay);		// ねんど

			int num = 100 - ojamaRate;

			if(PuzzleBase.ojamaRate > 0)
				this.useBlockDic.Add(BlockType.Clay, 100);
			int j = ojamaRate > 0 ? useBlockList.Count - 2 : useBlockList.Count - 1;
			for (int i = j; i >= 0; i--)
			{
				this.useBlockDic.Add(this.useBlockList[i], num - ( (j-i) * (num/(j+1))));
			}
		}

		/// <summary>
		/// Returns clay when the parent is not TutorialMain1 or Step ≤ 3; after that it uses the
		/// normal random choice.
		/// </summary>
		public override BlockType GetNextBlockType(PuzzleBlock block)
		{
			TutorialMain1 tutorialMain = this.Parent as TutorialMain1;
			if (tutorialMain == null)
			{
				return BlockType.Clay;
			}

			if (tutorialMain.Step <= 3)	// 説明中はねんどのみ
			{
				return BlockType.Clay;
			}
			return base.GetNextBlockType(block);
		}

		/// <summary>
		/// Makes every block clay and locked, then places moss at columns 1, 2 and 3 on rows 1, 3
		/// and 1.
		/// </summary>
		protected override void InitBlock()
		{
			base.InitBlock();

			for (int i = 0; i < this.columnList.Count; i++)
			{
				PuzzleColumn column = this.columnList[i];
				for (int j = 0; j < column.Count; j++)
				{
					PuzzleBlock block = column[j];
					block.Type = BlockType.Clay;
					block.Slidable = false;
					block.Clashable = false;

					switch(i)
					{
						case 1:
							if (j == 1)	// 01もり
							{
								block.Type = BlockType.Moss;
							}
							break;
						case 2:
							if (j == 1)	// 11ねんど
							{
								block.Type = BlockType.Clay;
							}
							if (j == 3)	// 13もり
							{
								block.Type = BlockType.Moss;
							}
							if (j == 2)	// 12ねんど
							{
								block.Type = BlockType.Clay;
							}
							break;
						case 3:
							if (j == 1)	// 21もり
							{
								block.Type = BlockType.Moss;
							}
							break;
					}
				}
			}
		}
	}
}
