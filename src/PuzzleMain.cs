/*
 * Abstract base for a puzzle game mode. It builds the shared screen parts: the pause overlay and
 * buttons, the start, strike, clear and game-over logos, the score labels, a pool of 20 combo
 * labels and a message window, and it disposes them again. A subclass creates puzzleBase in
 * InitStage and answers board events through the Handle methods. Each tick TaskAction runs
 * UpdateBase, and the board accepts input only while the message window is idle. TaskDraw renders
 * nothing until all textures have loaded, and the static fields hold settings shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public abstract class PuzzleMain : MellaviaTask
	{
		//---------------------------
		// Data Member
		//---------------------------
		public const float Z_LOADING = 2;

		/// <summary>
		/// Draw depths shared by the puzzle sprites and effects. Some are equal: the combo and
		/// target effects are both 40, and the dungeon mask and nutrient effect are both 50.
		/// </summary>
		public const float Z_PAUSE = 5;

		public const float Z_GAME_LOGO = 10;

		public const float Z_WINDOW = 15;

		public const float Z_TRAINING_PIC = 17;

		public const float Z_RESULT = 20;

		public const float Z_CAUTION = 25;

		public const float Z_PAUSE_BUTTON = 30;

		public const float Z_HERO_MESSAGE = 35;

		public const float Z_MONSTER_BORN = 37;

		public const float Z_EFFECT_COMBO = 40;

		public const float Z_EFFECT_TARGET = 40;

		public const float Z_EFFECT_CLASH = 41;

		public const float Z_EFFECT_CHANGE = 43;

		public const float Z_EFFECT_SLIDE = 45;

		public const float Z_EFFECT_UNION = 47;

		public const float Z_EFFECT_NUTRIENT = 50;

		public const float Z_EFFECT_DELETE = 60;

		public const float Z_PUZZLE_BLOCK = 430;

		public const float Z_PUZZLE_BASE = 450;

		public const float Z_DUNGEON_MASK = 50;

		public const float Z_DUNGEON_SCORE = 100;

		public const float Z_DUNGEON_TIME = 100;

		public const float Z_DUNGEON_METER = 200;

		public const float Z_DUNGEON_BASE = 500;

		/// <summary>
		/// Static settings are shared by every instance and keep their values from one game to the
		/// next.
		/// </summary>
		public static int hitPoint = 50;

		public static int timeLimit = 60;

		public static int stage = 1;

		public static bool preyAndBreed = false;

		public static bool comboSummon = false;

		public static bool hungryDead = false;

		public static bool isSilhouette = false;

		public static bool isMirror = false;

		/// <summary>
		/// Most sprites here and in the effect classes pass this as the second Sprite2D argument;
		/// the pause mask, touch and loading sprites pass false instead.
		/// </summary>
		public static bool asyncLoad = true;

		protected PuzzleBase puzzleBase;

		protected float time;

		protected float totaltime;

		/// <summary>
		/// Fixed pool filled with 20 labels in the constructor; BeginComboEffect reuses whichever
		/// label is idle.
		/// </summary>
		protected List<ComboLabelEffect> comboEffectList = new List<ComboLabelEffect>();

		protected Sprite2D pauseMask;

		protected Sprite2D pauseSp;

		protected IntAnimation pauseAnim;

		protected ModeButton pauseButton;

		protected ModeButton titleButton;

		protected ModeButton backButton;

		protected Sprite2D hiscoreSp;

		protected IntAnimation hiscoreAnim;

		protected Sprite2D scoreLabelSp;

		protected Sprite2D comboLabelSp;

		protected NumberLabel scoreSp;

		protected NumberLabel maxSp;

		protected uint heroNum = 0;

		protected uint score = 0;

		protected uint monsterNum = 0;

		protected int maxcombo = 0;

		protected int count = 0;

		protected bool bSpecialAttack = false;

		protected PuzzleMessage wnd;

		protected Sprite2D touchSp;

		protected Sprite2D loadSp;

		protected Animation touchAnim;

		protected PuzzleLogoEffect startEffect;

		protected PuzzleLogoEffect clearEffect;

		protected PuzzleLogoEffect gameOverEffect;

		protected PuzzleLogoEffect strikeEffect;

		public enum ResultStat
		{
			None = 0,

			Clear = 1,

			GameOver = 2
		}

		public enum PuzzleStat
		{
			Init = 0,

			Start = 1,

			Restart = 2,

			Game = 3,

			Clear = 4,

			GameOver = 5,

			Result = 6,

			Finish = 7
		}

		private ResultStat result = ResultStat.None;

		private int heroIndex = 0;

		/// <summary>
		/// This class only ever sets Init, once here and again at the end of the constructor.
		/// </summary>
		private PuzzleStat stat = PuzzleStat.Init;

		private static bool isTutorial = false;
		
		private static int tutorialIdx = 0;

		private bool isReturn = false;

		//---------------------------
		// Property
		//---------------------------
		public ResultStat Result
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
			}
		}

		public int HeroIndex
		{
			get
			{
				return heroIndex;
			}
			set
			{
				heroIndex = value;
			}
		}

		public PuzzleStat Stat
		{
			get
			{
				return stat;
			}
			set
			{
				stat = value;
			}
		}

		public static bool IsTutorial
		{
			get
			{
				return isTutorial;
			}
			set
			{
				isTutorial = value;
			}
		}

		public static int TutorialIdx
		{
			get
			{
				return tutorialIdx;
			}
			set
			{
				tutorialIdx = value;
			}
		}


		public bool IsReturn {
			get {
				return isReturn;
			}
			set {
				isReturn = value;
			}
		}

		//---------------------------
		// Function
		//---------------------------
		public PuzzleMain(int heroIndex = 0)
		{
			this.HeroIndex = heroIndex;
			GameScene.InitFont();

			// InitStage is abstract and runs before the subclass constructor body, so overrides
			// can't rely on fields that body sets. It must leave puzzleBase non-null, because
			// scoreSp below reads puzzleBase.TouchCount. The board origin is x 464, or 88 when
			// isMirror is set, at y 70.
			this.InitStage(!PuzzleMain.isMirror? 464 : 88, 70);

			// A single white pixel is stretched to the full screen on load and tinted black at
			// alpha 64. The pause image and both pause buttons sit at this Z minus 1.
			pauseMask = new Sprite2D("/Application/CommonData/Image/white_pixel.png", false);
			pauseMask.SetOnLoadDelegate( delegate {pauseMask.SetDefaultSize();
				pauseMask.Width = Display.Width2D; pauseMask.Height = Display.Height2D; } );
			pauseMask.X = Display.Width2D / 2;
			pauseMask.Y = Display.Height2D / 2;
			pauseMask.Color = new Rgba(0, 0, 0, 64);
			pauseMask.Z = Z_PAUSE;

			// The mirrored layout moves the pause controls and logos to the left: x 420 instead of
			// 794 or 800, and the pause button to Display.Width2D - 364 instead of 64.
			pauseButton = new ModeButton("/Application/C/puzzleData/PauseButton", PuzzleMain.isMirror? Display.Width2D - 364 : 64, 64, Z_PAUSE_BUTTON);
			pauseButton.TouchOffsetX = 6;
			pauseButton.TouchOffsetY = 6;
			pauseButton.TouchOffsetFrame = 1;
			pauseButton.SoundName = "se206_pause";

			titleButton = new ModeButton("/Application/C/puzzleData/PauseItemButton",PuzzleMain.isMirror?420:794, 330, pauseMask.Z - 1);
			titleButton.TouchOffsetX = 6;
			titleButton.TouchOffsetY = 6;
			titleButton.TouchOffsetFrame = 1;
			titleButton.SetDivide(PAD_BTN_START, 24);
			titleButton.SetTextLabel(UIStringTable.Get(UIStringID.ID_PAUSE_BUTTON1), TextLabel.TextAlign.Center);
			titleButton.LabelOfsY -= 56;
			backButton = new ModeButton("/Application/C/puzzleData/PauseItemButton", PuzzleMain.isMirror?420:794, 490, pauseMask.Z - 1);
			backButton.TouchOffsetX = 6;
			backButton.TouchOffsetY = 6;
			backButton.TouchOffsetFrame = 1;
			backButton.SetDivide(PAD_BTN_START, 24);
			backButton.SetTextLabel(UIStringTable.Get(UIStringID.ID_PAUSE_BUTTON2), TextLabel.TextAlign.Center);
			backButton.LabelOfsY -= 56;

			pauseSp = new Sprite2D("/Application/C/puzzleData/Pause.png", asyncLoad);
			pauseSp.SetOnLoadDelegate( delegate { pauseSp.SetDefaultSize(); } );
			pauseSp.X = PuzzleMain.isMirror?420:794;
			pauseSp.Y = 190;
			pauseSp.Z = pauseMask.Z - 1;
			pauseAnim = new IntAnimation(2, true);

			startEffect = new PuzzleLogoEffect("start");
			startEffect.X = PuzzleMain.isMirror?420:800;
			startEffect.Y = 360;
			startEffect.Z = Z_GAME_LOGO;
			startEffect.ScaleX = startEffect.ScaleY = 2;
			// The strike logo loads from a folder chosen by IntlPath.IsJapanese; the other logos
			// use the PuzzleLogoEffect default.
			strikeEffect = new PuzzleLogoEffect("Goodjob", (IntlPath.IsJapanese()) ? "/Application/C/puzzleData/" : "/Application/en/puzzleData/");
			strikeEffect.X = PuzzleMain.isMirror?420:800;
			strikeEffect.Y = 360;
			strikeEffect.Z = Z_GAME_LOGO;
			strikeEffect.ScaleX = strikeEffect.ScaleY = 2;
			clearEffect = new PuzzleLogoEffect("stageclear");
			clearEffect.X = PuzzleMain.isMirror?420:800;
			clearEffect.Y = 360;
			clearEffect.Z = Z_GAME_LOGO;
			clearEffect.ScaleX = clearEffect.ScaleY = 1.7f;
			gameOverEffect = new PuzzleLogoEffect("gameover");
			gameOverEffect.X = PuzzleMain.isMirror?420:800;
			gameOverEffect.Y = 360;
			gameOverEffect.Z = Z_GAME_LOGO;
			gameOverEffect.ScaleX = gameOverEffect.ScaleY = 2;

			scoreSp = new NumberLabel(GameScene.mellaviaFont, 6, puzzleBase.TouchCount, PuzzleMain.isMirror?1218:368, Display.Height2D - 38);
			scoreSp.Color = new Rgba(128, 128, 0, 128);
			scoreSp.AlignH = TextLabel.TextAlign.Right;
			scoreSp.ScaleX = scoreSp.ScaleY = 1.4f;
			scoreSp.SpaceChar = -2;
			scoreSp.Y = IntlPath.IsJapanese() ? Display.Height2D - 38 : Display.Height2D - 34;

			scoreLabelSp = new Sprite2D("/Application/C/puzzleData/Score.png", asyncLoad);
			scoreLabelSp.X = scoreSp.X - 280;
			scoreLabelSp.Y = Display.Height2D - 42;
			// Shows only the top half of Score.png: the UV starts at row 0, and both the sprite
			// height and the UV height are halved.
			scoreLabelSp.SetOnLoadDelegate( delegate { 
				scoreLabelSp.SetDefaultSize(); scoreLabelSp.TextureUV.Y = 0;
				scoreLabelSp.Height = scoreLabelSp.TextureUV.Height = scoreLabelSp.Height / 2;
			} );
			
			hiscoreSp = new Sprite2D("/Application/C/puzzleData/Hiscore.png", asyncLoad);
			hiscoreSp.SetOnLoadDelegate( delegate { hiscoreSp.SetDefaultSize(); } );
			hiscoreSp.X = scoreSp.X - 100;
			hiscoreSp.Y = scoreSp.Y - 40;
			hiscoreAnim = new IntAnimation(2, true);
			hiscoreAnim.SetFrame(0, 128, 30);
			hiscoreAnim.SetFrame(1, 0, 30);

			for (int i = 0; i < 20; i++) {

				ComboLabelEffect c = new ComboLabelEffect();
				c.Z = Z_EFFECT_COMBO;
				comboEffectList.Add(c);
			}
			touchSp = new Sprite2D("/Application/C/puzzleData/TouchStart.png", false);
			touchSp.SetOnLoadDelegate( delegate { touchSp.SetDefaultSize(); } );
			touchSp.X = Display.Width2D / 2;
			touchSp.Y = Display.Height2D / 2;
			touchSp.Z = Z_LOADING;
			touchSp.B = 0;

			loadSp = new Sprite2D("/Application/C/puzzleData/Loading.png", false);
			loadSp.SetOnLoadDelegate( delegate { loadSp.SetDefaultSize(); } );
			loadSp.X = Display.Width2D / 2;
			loadSp.Y = Display.Height2D / 2;
			loadSp.Z = Z_LOADING;

			touchAnim = new Animation(2, true, true, -2);
			touchAnim.SetFrame(0, 128, 30, -2);
			touchAnim.SetFrame(1, 0, 30);

			wnd = new PuzzleMessage(PuzzleMessage.WindowType.Game, IntlPath.IsJapanese());
			wnd.Z = Z_WINDOW;

			score = 0;
			// UseNutrient is static, so this applies to all blocks, not just this game's board.
			PuzzleBlock.UseNutrient = true;
			Phase = MellaviaPhase.Proc;
			this.Stat = PuzzleMain.PuzzleStat.Init;
		}

		/// <summary>
		/// Releases the board, the message window and every sprite, button and effect built in the
		/// constructor, then calls the base Dispose and forces a garbage collection. Combo entries
		/// are nulled in place, so the list keeps its 20 slots and the object must not be used
		/// afterwards.
		/// </summary>
		public override void Dispose(){
			GameScene.DisposeFont();
			puzzleBase.Dispose();
			puzzleBase = null;
			wnd.Dispose();
			wnd = null;

			pauseMask.Dispose();
			pauseMask = null;
			pauseSp.Dispose();
			pauseSp = null;
			pauseButton.Dispose();
			pauseButton = null;
			titleButton.Dispose();
			titleButton = null;
			backButton.Dispose();
			backButton = null;

			startEffect.Dispose();
			startEffect = null;
			clearEffect.Dispose();
			clearEffect = null;
			strikeEffect.Dispose();
			strikeEffect = null;
			gameOverEffect.Dispose();
			gameOverEffect = null;

			scoreLabelSp.Dispose();
			scoreLabelSp = null;
			hiscoreSp.Dispose();
			hiscoreSp = null;
			for (int i = 0; i < comboEffectList.Count; i++) {
				comboEffectList[i].Dispose();
				comboEffectList[i] = null;
			}
			touchSp.Dispose();
			touchSp = null;
			loadSp.Dispose();
			loadSp = null;
			base.Dispose();
			System.GC.Collect();
		}

		public override void TaskAction(){
			UpdateBase();
		}

		protected void UpdateBase(){
			// The board is enabled only while wnd.stat is None, so an open message window blocks
			// board input for that tick. The four logos and all combo labels are updated every
			// tick; the pause overlay is not updated here.
			puzzleBase.Enable = (wnd.stat == MessageWindow.State.None);
			puzzleBase.Update(elapsedTime);
			wnd.Update(elapsedTime);
			startEffect.Update(elapsedTime);
			clearEffect.Update(elapsedTime);
			gameOverEffect.Update(elapsedTime);
			strikeEffect.Update(elapsedTime);
			foreach (ComboLabelEffect l in comboEffectList) {
				l.Update(elapsedTime);
			}
		}

		public override void TaskDraw(){
			// Waiting for TextureManager.IsLoadedAll covers sprites that are still loading when
			// asyncLoad is set.
			if (!TextureManager.IsLoadedAll())
				return;
			puzzleBase.Draw();
			scoreSp.Draw();
			scoreLabelSp.Draw();
			foreach (ComboLabelEffect l in comboEffectList) {
				l.Draw();
			}
			wnd.Draw();
		}

		/// <summary>
		/// Called from the constructor, where the subclass must create puzzleBase.
		/// </summary>
		public abstract void InitStage(float x, float y);

		public abstract void InitZ();

		/// <summary>
		/// Board event callbacks. This class leaves them empty, except HandleDeleteBlock, which
		/// each subclass must implement.
		/// </summary>
		public virtual void HandleChangeBlock(List<PuzzleBlock> changeList)
		{
		}

		public virtual void HandleStopBlockAll()
		{
		}

		public virtual void HandleShakeBlock(int val)
		{
		}

		public virtual void HandleWaitBlock()
		{
		}

		public virtual void HandleTouchBlock(PuzzleBlock block)
		{
		}

		public virtual void TargetingSpecialAttack()
		{
		}

		public virtual void ProcSpecialAttack()
		{
		}

		public abstract void HandleDeleteBlock(PuzzleBlock block, int blockNum);

		/// <summary>
		/// By default, clear and game-over both end the task by switching Phase to Finish.
		/// </summary>
		protected virtual void ProcClear()
		{
			Phase = MellaviaPhase.Finish;
		}

		protected virtual void ProcGameOver()
		{
			Phase = MellaviaPhase.Finish;
		}

		public virtual void HandleStartCombo(int num, float x, float y)
		{
		}

		public virtual void HandleStopCombo(int comboCount)
		{
		}

		public virtual void HandleSlideStop()
		{
		}

		/// <summary>
		/// Starts the first idle label in the pool; when all 20 are showing, the request is
		/// dropped.
		/// </summary>
		public void BeginComboEffect(PuzzleBlock block, int num, Vector2 min, Vector2 max, int delay = 0)
		{
			foreach (ComboLabelEffect l in comboEffectList) {
				if (!l.IsDraw) {
					l.Start(block, num, min, max, delay);
					break;
				}
			}
		}

		public uint GetHeroNum()
		{
			return heroNum;
		}

		public void SetHeroNum(uint num)
		{
			heroNum = num;
		}

		public void SetScore(uint num)
		{
			score = num;
			scoreSp.UNum = score;
		}

		public uint GetScore()
		{
			return score;
		}

		public float GetTotalTime()
		{
			return totaltime;
		}

		public void SetTotalTime(float val)
		{
			totaltime = val;
		}

		/// <summary>
		/// SetScore and AddScore both keep the score field and scoreSp.UNum in step.
		/// </summary>
		public void AddScore(uint val)
		{
			score = score + val;
			scoreSp.UNum = score;
		}

		public void AddScore(MonsterType type)
		{
			AddScore(MonsterDef.GetMonsterPoint(type));
		}

		/// <summary>
		/// Turns a time into a bonus: under 15000 gives 1000, under 30000 gives 500, under 60000
		/// gives 300, under 90000 gives 100, under 120000 gives 50, and 120000 or more gives
		/// nothing. For example, 45000 fails the first two checks and adds 300.
		/// </summary>
		public void AddTimeScore(int nTime)
		{
			if (nTime < 15000) {
				AddScore(1000);
			} else if (nTime < 30000) {
				AddScore(500);
			} else if (nTime < 60000) {
				AddScore(300);
			} else if (nTime < 90000) {
				AddScore(100);
			} else {
				if (nTime >= 120000) {
					return;
				}
				AddScore(50);
			}
		}

		public virtual void SetTouchCount(int num)
		{
		}

		public void SetMaxCombo(int num)
		{
			maxcombo = num;
		}

		public int GetMaxCombo()
		{
			return maxcombo;
		}

		public uint GetMonsterNum()
		{
			return monsterNum;
		}

		public void SetMonsterNum(uint num)
		{
			monsterNum = num;
		}

		/// <summary>
		/// Clears the displayed score through scoreSp.Num and the max combo, then resets the board.
		/// </summary>
		public virtual void Reset()
		{
			scoreSp.Num = 0;
			maxcombo = 0;
			puzzleBase.Reset();
		}

		public int GetMonsterCount(MonsterType type)
		{
			return 0;
		}

		public void BeginStrikeLogo(int interval = 15, OnLogoEffectFadeOutDelegate proc = null)
		{
			// IsFadeOut is true only when proc is null; the start, clear and game-over logos below
			// follow the same rule.
			strikeEffect.IsFadeOut = (proc != null ? false : true);
			strikeEffect.Start(interval, proc);
		}

		public void BeginStartLogo(int interval = 15, OnLogoEffectFadeOutDelegate proc = null)
		{
			startEffect.IsFadeOut = (proc != null ? false : true);
			startEffect.Start(interval, proc);
		}

		public void BeginClearLogo(int interval = 15, OnLogoEffectFadeOutDelegate proc = null)
		{
			clearEffect.IsFadeOut = (proc != null ? false : true);
			clearEffect.Start(interval, proc);
		}

		public void BeginGameOverLogo(int interval = 15, OnLogoEffectFadeOutDelegate proc = null)
		{
			gameOverEffect.IsFadeOut = (proc != null ? false : true);
			gameOverEffect.Start(interval, proc);
		}

		public PuzzleBase GetPuzzleBase()
		{
			return puzzleBase;
		}
	}
}
