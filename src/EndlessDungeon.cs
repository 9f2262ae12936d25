/*
 * Runs the hero's half of the endless puzzle mode: a hero sprite with its hit points, an
 * attack-turn counter, the scrolling dungeon backdrop, a monster list, a sliding speech banner, a
 * win sequence with a second animated figure, and special attacks that turn puzzle blocks into
 * Ojama. The owner calls Update and then Draw each frame, and Draw sets every depth before
 * drawing. When monsters hit, BeginDamage lets them attack, and their finish callback starts the
 * hero's counterattack chain or his death. UpdateAttackGauge counts turns down. For the partial
 * attack types, TargetingSpecialAttack must run before ProcSpecialAttack with the same type,
 * because it fills the cell list that ProcSpecialAttack converts.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
    public class EndlessDungeon : IDisposable
    {
		public enum TypeSpecialAttack
		{
			Random1,
			Random2,
			Random3,
			Random6,
			Vert1,
			Vert2,
			Vert3,
			/// <summary>
			/// Vert1 is 4, so Vert1+3 is 7, the value Vert6 would get anyway; Vert is an alias of
			/// the same value, so a case on Vert6 also matches Vert, and Horz1 continues at 8.
			/// </summary>
			Vert6 = Vert1+3,
			Vert = Vert6,
			Horz1,
			Horz2,
			Horz4,
			/// <summary>
			/// Horz1+3 is 11, so Horz7 and its alias Horz share 11; Cross follows at 12 and All at
			/// 13.
			/// </summary>
			Horz7 = Horz1+3,
			Horz = Horz7,
			Cross,
			All
		}

        /// <summary>
        /// Used only in DamageHero, as the second argument to gaugeHp.Begin.
        /// </summary>
        private const int attackGaugeRate = 10;

		/// <summary>
		/// A pool with one highlight effect per grid cell, filled in the constructor;
		/// BeginTargetEffect takes the first idle one, so the All type can light every cell at
		/// once.
		/// </summary>
		protected List<BlockBrightEffect> targetEffect = new List<BlockBrightEffect>();
		/// <summary>
		/// Set when UpdateAttackGauge first asks the parent to target during a countdown, and
		/// cleared when the counter reaches 0 or is reset, so targeting is requested once per
		/// countdown.
		/// </summary>
		private bool isTarget = false;
        protected EndlessMain parent;
        protected DungeonScroll dungeonSp;
        protected DungeonHero hero;
        /// <summary>
        /// The hero's real hit points, kept apart from gaugeHp's display; DamageHero lowers it and
        /// BeginHeroAttack checks it to decide on death.
        /// </summary>
        private int hitPoint = 0;
        /// <summary>
        /// Holds the last non-null death callback given to BeginHeroAttack; later calls with no
        /// callback reuse it.
        /// </summary>
        private OnFinishDeadDelegate deadProc;
        /// <summary>
        /// Drawn only while phaseMaou is above 1 and updated only once phaseWin is above 0, so it
        /// stays hidden outside the win sequence.
        /// </summary>
        private FrameAnimation sumakiAnim;
		private Animation maouAnimX;
		private Animation maouAnimY;
		/// <summary>
		/// A cursor that picks which cells, column or row the non-random special attacks hit;
		/// ProcSpecialAttack moves it forward, and InitializeHero sets it back to 0 unless in
		/// training.
		/// </summary>
		protected int ojamaIndex = 0;
		private float _Z;
		/// <summary>
		/// Base depth: Draw puts the dungeon at Z, the hero at Z-2, and the monsters and the second
		/// figure just behind the hero.
		/// </summary>
		public float Z { get { return _Z; } set { _Z = value; } }

        // ゲージ
        protected DungeonGauge gaugeAttack;
        protected HitPointGauge gaugeHp;
        /// <summary>
        /// Its Num is the attack-turn counter; Draw colours it red when Num is 3 or less.
        /// </summary>
        protected ComboEffect attackEffect;
        protected TextLabel attackLabel;
        protected TextLabel attackLabel2;
        // 勇者移動
        protected Animation heroAnimX;
        protected Animation heroAnimY;
        // パネル
        protected TextLabel nameLabel;

        // メッセージ
        private Rgba colorWhite = new Rgba(128,128,128,128);
        protected Sprite2D heroIcon;
        protected TextLabel heroLabel;
        protected Sprite2D heroPanel;
        /// <summary>
        /// Three-key slide for the speech banner; while it runs, Update moves the label, panel and
        /// icon together.
        /// </summary>
        protected Animation labelMoveAnim;
		/// <summary>
		/// Hero step of the win sequence, 0 to 3, advanced by UpdateWin.
		/// </summary>
		private int phaseWin = 0;
		/// <summary>
		/// Step of the second figure's win animation, 0 to 4; it becomes 1 when phaseWin leaves 0,
		/// and Draw shows the figure only from 2 on.
		/// </summary>
		private int phaseMaou = 0;
		protected TextLabel attackIconLabel;

		/// <summary>
		/// Grid cells (h as X, v as Y) chosen by TargetingSpecialAttack for the Random, Vert1–3 and
		/// Horz1–4 types; ProcSpecialAttack converts exactly these.
		/// </summary>
		private List<Vector2> targetIndex = new List<Vector2>();
        protected DungeonMonsterList monsterList;

        private bool _DispHeroGauge = false;
        public bool DispHeroGauge { get { return _DispHeroGauge; } set { _DispHeroGauge = value; } }
        private bool _DispMonsterGauge = false;
        public bool DispMonsterGauge { get { return _DispMonsterGauge; } set { _DispMonsterGauge = value; } }

        /// <summary>
        /// A black strip 376 pixels wide and the full screen tall, whose alpha comes from maskAnim
        /// while that animation runs.
        /// </summary>
        protected Sprite2D maskSp;
        protected IntAnimation maskAnim;
		private bool _IsTutorial = false;
		public bool IsTutorial { get { return _IsTutorial; } set { _IsTutorial = value; } }

		/// <summary>
		/// Reads the HP gauge, not the hitPoint field used for death checks.
		/// </summary>
		public int Value
		{
			get {
				return gaugeHp.Value;
			}
		}

		/// <summary>
		/// The hero sprite's current position, used as the source point of block change effects.
		/// </summary>
		public Vector2 HeroPos
		{ get {
				return new Vector2(hero.X, hero.Y);
			}
		}

		/// <summary>
		/// Reads the home position heroPos, not the sprite's current X; the setter moves both.
		/// </summary>
		public float HeroPosX
		{
			get {
				return heroPos.X;
			}
			set {
				heroPos.X = value;
				hero.X = heroPos.X;
			}
		}

		public float HeroPosY
		{
			get {
				return heroPos.Y;
			}
			set {
				heroPos.Y = value;
				hero.Y = heroPos.Y;
			}
		}

		/// <summary>
		/// Position the second figure is drawn at; Draw copies it into sumakiAnim each frame, and
		/// UpdateWin moves it.
		/// </summary>
		private float _MaouX;
		public float MaouX { get { return _MaouX; } set { _MaouX = value; } }
		private float _MaouY;
		public float MaouY { get { return _MaouY; } set { _MaouY = value; } }

		/// <summary>
		/// Home position: x is Width2D-238 when mirrored, else 182, and y is mid-screen; entry and
		/// win animations start or end from it.
		/// </summary>
		protected Vector2 heroPos;

		/// <summary>
		/// Turns between hero attacks, loaded into the counter by ResetAttackGauge; it starts from
		/// PuzzleBase.heroTurn and InitializeHero replaces it.
		/// </summary>
		protected int heroTurn;


		/// <summary>
		/// Assigns nothing: the hero, gauges, monster list and effects stay null with this
		/// constructor.
		/// </summary>
		public EndlessDungeon()
		{
		}

		/// <summary>
		/// Order matters: heroPos is needed by the gauge and label positions, gaugeHp and the hero
		/// animations must exist before InitializeHero resets them, parent must be set before
		/// InitializeHero reads sound data from it, and monsterList must exist before
		/// InitializeMonster.
		/// </summary>
		public EndlessDungeon(EndlessMain main,
			DungeonHero.HeroType heroType,
			int no,
			int hp,
			int turn,
			bool isTutorial=false)
		{
			IsTutorial = isTutorial;
			parent = main;

			// モンスター
			monsterList = new DungeonMonsterList(this);

			// With mirroring, the hero sits 238 pixels left of the right edge (210 + 28);
			// otherwise at x 182.
			heroPos.X = PuzzleMain.isMirror ? Display.Width2D -((210)/1)-28 : 182;
			heroPos.Y = Display.Height2D/2;

            // ゲージ
            gaugeHp = new HitPointGauge(hp);
            gaugeHp.X = heroPos.X+100;
            gaugeHp.Y = Display.Height2D/2 - 90;
			heroTurn = PuzzleBase.heroTurn;
			// The counter drops by 1 on each UpdateAttackGauge call.
			AttackGuageAdd = 1;

			// Non-Japanese text shifts the counter 16 pixels further left.
			float sx = heroPos.X + 110-42 -(IntlPath.IsJapanese() ? 0 : 16);
			float sy = Display.Height2D/2-200;

			attackEffect = new ComboEffect(GameScene.mellaviaFont, sx, sy);
			attackEffect.IsUsual = true;
			attackEffect.ScaleY = attackEffect.ScaleX = 5.0f;
			sx = heroPos.X + 46 - 104;
			sy = attackEffect.Y+(IntlPath.IsJapanese() ? 17 : 15);
			attackLabel = new TextLabel(GameScene.mellaviaFont, UIStringTable.Get(UIStringID.ID_PUZZLE_HERO_ATTACK), sx+0, sy);
			attackLabel.AlignH = TextLabel.TextAlign.Center;
			if (!IntlPath.IsJapanese()) {
				attackLabel.SpaceChar = -4;
			}

			attackLabel2 = new TextLabel(GameScene.mellaviaFont, UIStringTable.Get(UIStringID.ID_PUZZLE_HERO_DIG), sx+188, sy);
			attackLabel2.AlignH = TextLabel.TextAlign.Center;
			if (!IntlPath.IsJapanese()) {
				attackLabel2.SpaceChar = -6;
			}

			// Uses PuzzleBase.heroTurn; InitializeHero below runs it again with the turn argument,
			// which gives the final count.
			ResetAttackGauge(0, heroTurn);

			// パネルとか
			nameLabel = new TextLabel(GameScene.mellaviaFont, parent.GetHeroName(), heroPos.X, gaugeHp.Y - 50);
			nameLabel.AlignH = TextLabel.TextAlign.Center;

			dungeonSp = new DungeonScroll(parent.GetLevel());
			dungeonSp.IsTutorial = IsTutorial;

			// 勇者移動初期化
			heroAnimX = new Animation(2, true);
			heroAnimX.Suspend();
			heroAnimY = new Animation(2, true);
			heroAnimY.Suspend();

			// Hero and monster assets load asynchronously except in training mode or on the title
			// screen.
			bool bAsync = ModeSelectMenu.Stat!=ModeSelectMenu.MenuStat.Training && !TitleScene.IsTitle;

			// bVert is false, so outside the tutorial the hero starts 300 pixels to the side and
			// heroAnimX is armed to slide him home.
			InitializeHero(heroType, no, hp, turn, false, bAsync);

			// 勇者の台詞
			heroLabel = new TextLabel(GameScene.mellaviaFont, "魔王をつかまえたいッ!!", 2000, Display.Height2D/2-230);
			heroLabel.AlignH = TextLabel.TextAlign.Center;
			heroLabel.ScaleY = heroLabel.ScaleX = 2.0f;

			// Loads according to PuzzleMain.asyncLoad; its size is set only once loading finishes,
			// and it is parked at -200 until a message shows.
			heroPanel = new Sprite2D("/Application/C/puzzleData/TextPanel.png", PuzzleMain.asyncLoad);
			heroPanel.SetOnLoadDelegate(delegate () {
				heroPanel.SetDefaultSize();
			});
			heroPanel.X = heroPanel.Y = -200;

			labelMoveAnim = new Animation(3, true);
			labelMoveAnim.Suspend();

			// Makes one effect per grid cell, enough for the All type to highlight the whole
			// board.
			for(int i = 0; i < PuzzleBase.blockCountH*PuzzleBase.blockCountV; i++) {
				var effect = new BlockBrightEffect("puz_block_target");
				targetEffect.Add(effect);
			}

			// 魔王登場演出
			maouAnimX = new Animation(2, true);
			maouAnimY = new Animation(2, true);
			sumakiAnim = new FrameAnimation("/Application/C/HeroData/maou/01/puz_maou_01_sumaki_u.png", 4, 4, 1, 4, true, false);
			sumakiAnim.X = MaouX = heroPos.X;
			// The figure and MaouY start 300 pixels below the bottom edge.
			sumakiAnim.Y = MaouY = Display.Height2D + 300;

			// 全面マスク
			maskSp = new Sprite2D("/Application/CommonData/Image/white_pixel.png", false);
			maskSp.Color = new Rgba(0,0,0,128);
			maskSp.Width = 376;
			maskSp.Height = Display.Height2D;
			// X is half the width (188), or Width2D-188 when mirrored, putting the strip on the
			// hero's side.
			maskSp.X = PuzzleMain.isMirror ? Display.Width2D-maskSp.Width/2 : maskSp.Width/2;
			maskSp.Y = Display.Height2D / 2;
			// Invisible at first; UpdateWin resumes maskAnim, and Draw shows the strip only while
			// that animation runs.
			maskSp.A = 0;
			maskAnim = new IntAnimation(4);
			maskAnim.Suspend();

			// モンスターリストを作成
			InitializeMonster(bAsync);

			DispHeroGauge = true;
			DispMonsterGauge = true;

		}

		/// <summary>
		/// Frees the owned sprites, gauges and effects; DisposeHero and DisposeMonster also dispose
		/// the HeroSoundEffect and MonsterSoundEffect sound sets, and the effect list keeps null
		/// entries.
		/// </summary>
		public virtual  void Dispose()
        {
            dungeonSp.Dispose();
            dungeonSp = null;
            DisposeHero();
            sumakiAnim.Dispose();
            sumakiAnim = null;

			gaugeHp.Dispose();
            gaugeHp = null;
			heroPanel.Dispose();
			heroPanel = null;

			maskSp.Dispose();
			maskSp = null;

			DisposeMonster();
			monsterList = null;

			for (int i = 0; i < targetEffect.Count; i++){
				targetEffect[i].Dispose();
				targetEffect[i] = null;
			}
        }

		public virtual  void Update(float elapsedTime, bool bSpecialAttack=false)
        {
			// Clears HeroSoundEffect's damage sound count at the start of each frame, before
			// anything this frame can play a sound.
			HeroSoundEffect.ClearDamageSoundNum();
            hero.Update(elapsedTime);
            gaugeHp.Update(elapsedTime);
			attackEffect.Update(elapsedTime);
			// Recomputed every frame, so scrolling happens only while the parent is in the Game
			// state and the hero walks down; IsScroll set elsewhere is overwritten here.
			dungeonSp.IsScroll = (parent.Stat==PuzzleMain.PuzzleStat.Game && hero.stat==DungeonHero.HeroState.WalkDown);
            dungeonSp.Update(elapsedTime);
            // The second figure's frames advance only once the win sequence has passed its first
            // step.
            if (phaseWin>0)
            {
				sumakiAnim.Update(elapsedTime);
            }
            monsterList.Update(elapsedTime);
            // 台詞ラベル
            if (!labelMoveAnim.IsSuspend())
            {
                labelMoveAnim.Process();
                heroLabel.X = labelMoveAnim.GetNowValue();
                heroPanel.X = heroLabel.X - 36;
                // Puts the icon at the panel's left end, half the panel width left of the label.
                heroIcon.X = heroLabel.X - heroPanel.Width/2;
                // Suspending at the end keeps the banner at its last key, past the left edge,
                // until the next message.
                if (labelMoveAnim.IsEndAnimation()) labelMoveAnim.Suspend();
            }
			foreach (var effect in targetEffect){
				effect.Update(elapsedTime);
			}
        }

        /// <summary>
        /// Sets all depths each frame before drawing: the HUD at 100, the mask at 50, target
        /// markers at 40, the label at 35 with the panel at 36, and the hero, monsters and second
        /// figure around Z.
        /// </summary>
        public virtual void Draw(bool bSpecialAttack=false)
        {
			dungeonSp.Z = Z;
			attackEffect.Z = 100;
			attackLabel.Z = attackEffect.Z;
			attackLabel2.Z = attackEffect.Z;
			nameLabel.Z = attackEffect.Z;
			gaugeHp.Z = attackEffect.Z;
			hero.Z = Z-2;
			heroLabel.Z = 35;
			heroPanel.Z = heroLabel.Z + 1;
			heroIcon.Z = heroLabel.Z;
			maskSp.Z = 50;

            if (DispHeroGauge)
            {
                gaugeHp.Draw();

				nameLabel.Draw();

				// Counter digits are grey-white, and turn red by zeroing blue and green at 3 or
				// less, the same threshold that starts targeting.
				attackEffect.B = attackEffect.G = attackEffect.R = 128;
				if (attackEffect.Num <= 3) {
					attackEffect.B = attackEffect.G = 0;
				}
				attackEffect.Draw();
				attackLabel.Draw();
				attackLabel2.Draw();
            }
            // The speech banner and icon are hidden while the game is paused.
            if (!GameMain.IsPause){
				heroLabel.Draw();
				heroPanel.Draw();
				heroIcon.ScaleX = heroIcon.ScaleY = 1.5f;
				heroIcon.Draw();
			}
			hero.Draw();

			if (!maskAnim.IsSuspend())
			{
				maskSp.A = (byte)maskAnim.GetNowValue();
				maskSp.Draw();
			}

			
			// Draws the figure twice: once at MaouX/MaouY, then again shifted 5 right and 5 up
			// with Z raised by 0.5.
			if (phaseMaou>1)
			{
				sumakiAnim.X = MaouX;
				sumakiAnim.Y = MaouY;
				sumakiAnim.Z = hero.Z-1;
				sumakiAnim.R = sumakiAnim.G = sumakiAnim.B = 128;
				sumakiAnim.ScaleX = hero.ScaleX;
				sumakiAnim.ScaleY = hero.ScaleY;
				sumakiAnim.Draw();

				sumakiAnim.X += 5;
				sumakiAnim.Y -= 5;
				sumakiAnim.Z += 0.5f;
				sumakiAnim.R = sumakiAnim.G = sumakiAnim.B = 128;
				sumakiAnim.ScaleX = hero.ScaleX;
				sumakiAnim.ScaleY = hero.ScaleY;
				sumakiAnim.Draw();
			}

			dungeonSp.Draw();

			monsterList.Z = hero.Z-1;
			monsterList.Draw();


			// Target markers are also hidden during pause.
			if (!GameMain.IsPause){
				foreach (var effect in targetEffect){
					effect.Z = 40;
					effect.Draw();
				}
			}
        }

        public int GetAttackNum()
        {
            return attackEffect.Num;
        }

		public void SetAttackNum(int num)
		{
			attackEffect.Num = num;
		}

		public int AttackGuageAdd { get; set; }

		/// <summary>
		/// Counts one turn down and reports true only when the counter hits exactly 0. Example with
		/// 5 turns and a step of 1: 4 does nothing; 3 asks the parent to target once; 2 and 1 speed
		/// the markers with intervals 30*2/3=20 and 10; 0 returns true and clears isTarget.
		/// </summary>
		public bool UpdateAttackGauge()
		{
			// 必殺技のターゲット
			bool proc = false;
			bool endCombo = false;
			int num = attackEffect.Num;
			attackEffect.Num -= AttackGuageAdd;
			// False when AttackGuageAdd is 0, so the countdown effect is not restarted without a
			// change.
			endCombo = (attackEffect.Num!=num);
			if (attackEffect.Num == 0)
			{
				proc = true;
				isTarget = false;
			}
			else
			if (attackEffect.Num <= 3) {
				if (!isTarget) {
					parent.TargetingSpecialAttack();
					isTarget = true;
				} else {
					ChangeTargetEffect(30*attackEffect.Num/3);
				}
			}
			// Replays the counter effect each time the value changes at 3 or below, including at
			// 0.
			if (attackEffect.Num <= 3 && endCombo) {
				attackEffect.Start(attackEffect.Num, 15);
			}
			return proc;
		}

        /// <summary>
        /// Loads turnMax into the counter, makes it white, stops its effect and clears isTarget so
        /// the next countdown targets again.
        /// </summary>
        public void ResetAttackGauge(int turn, int turnMax)
        {
            attackEffect.Num = turnMax;
 			attackEffect.Color = new Rgba(128, 128, 128, 128);
			attackEffect.Stop();
			isTarget = false;
        }

		/// <summary>
		/// Monsters attack first; when their attack finishes, the hero counterattacks or dies, and
		/// proc is handed over as the death callback.
		/// </summary>
		public virtual  void BeginDamage(int val, MonsterType monsterType, Vector2 srcPos, Vector2 dstPos, int delay, OnFinishDeadDelegate proc=null)
		{
			monsterList.BeginAttack(monsterType, val, srcPos, dstPos, delay, delegate() {
				BeginHeroAttack(proc);
			});
		}

        /// <summary>
        /// Same chain with no death callback, so a callback kept from earlier is reused.
        /// </summary>
        public void BeginDamage()
        {
            monsterList.BeginAttack(delegate() {
				BeginHeroAttack();
			});
        }

        /// <summary>
        /// 勇者が攻撃する
        /// </summary>
		private void BeginHeroAttack(OnFinishDeadDelegate proc = null)
		{
			if (proc != null) deadProc = proc;
			// At 0 HP or less the hero dies instead of attacking; the death sound plays only if
			// hero.BeginDead accepted the request.
			if (hitPoint <= 0) {
				if (hero.BeginDead(deadProc)) {
					HeroSoundEffect.Play(parent.GetHeroSoundType(), HeroSoundEffect.SE.Dead);
				}
				return;
			}

            // No attack when every monster is disabled or the hero is mid special attack.
            if (!monsterList.IsDisableAll() && hero.stat != DungeonHero.HeroState.SpecialAttack)
            {
                DungeonMonster monster;
				monster = monsterList.GetMonsterAtFirst();
                DungeonHero.HeroAttackDir dir = DungeonHero.HeroAttackDir.Vert;
                // Turns the first monster's direction into the attack direction: Left or Right map
                // across, and any other direction gives Vert.
                if (monster.Dir == DungeonMonster.MonsterDir.Left)
                {
                    dir = DungeonHero.HeroAttackDir.Left;
                }
                else if (monster.Dir == DungeonMonster.MonsterDir.Right)
                {
                    dir = DungeonHero.HeroAttackDir.Right;
                }
                // When each swing finishes, the first monster is killed and HeroAttack starts the
                // next swing, so the hero keeps attacking until no enabled monster is left or a
                // special attack begins.
                if (hero.BeginAttack(dir, delegate() { 
                    monsterList.BeginDead(false);
					// dirのある攻撃に変更
					return HeroAttack();
                }))
				{
					// The attack sound plays only if hero.BeginAttack accepted the attack.
					HeroSoundEffect.Play(parent.GetHeroSoundType(), HeroSoundEffect.SE.Attack1);
				}
            }
        }

		/// <summary>
		/// Repeats BeginHeroAttack's attack step without the HP check, for chaining; it returns
		/// true whenever an attack was attempted, even if hero.BeginAttack refused it.
		/// </summary>
		bool HeroAttack()
		{
			if (!monsterList.IsDisableAll() && hero.stat != DungeonHero.HeroState.SpecialAttack)
			{
				// 次の番にやられる敵
				DungeonMonster monster;
				monster = monsterList.GetMonsterAtFirst();
				DungeonHero.HeroAttackDir dir = DungeonHero.HeroAttackDir.Vert;
				if (monster.Dir == DungeonMonster.MonsterDir.Left)
				{
					dir = DungeonHero.HeroAttackDir.Left;
				}
				else if (monster.Dir == DungeonMonster.MonsterDir.Right)
				{
					dir = DungeonHero.HeroAttackDir.Right;
				}
				if (hero.BeginAttack(dir, delegate() { 
					monsterList.BeginDead(false);
					// dirのある攻撃に変更
					return HeroAttack();
				})) {
					HeroSoundEffect.Play(parent.GetHeroSoundType(), HeroSoundEffect.SE.Attack1);
				}
				return true;
			}
			else return false;
		}

        /// <summary>
        /// モンスターの攻撃を受ける
        /// </summary>
		public void DamageHero(int damage, bool bDead=false)
		{
			int beginDamage = damage;
			// Unless bDead, damage is cut so the hero keeps 1 HP: with hitPoint 5 and damage 8,
			// beginDamage becomes 4 and hitPoint ends at 1; with bDead it ends at -3.
			if (!bDead && (hitPoint-damage)<=0) {
				beginDamage = hitPoint-1;
			}
			hitPoint -= beginDamage;

			// The gauge animates the damage actually applied, not the requested amount.
			gaugeHp.Begin(beginDamage, attackGaugeRate);

			if (hero.BeginDamage()) {
				HeroSoundEffect.Play(parent.GetHeroSoundType(), HeroSoundEffect.SE.Damage1);
			}
		}

        /// <summary>
        /// Starts the win sequence at step 0, with the hero walking down from his current Y to 150
        /// below the screen.
        /// </summary>
        public void BeginWin()
        {
			phaseWin = 0;
			heroAnimY.Reset();
			heroAnimY.Resume();
			heroAnimY.SetFrame(0, hero.Y, 60);
			heroAnimY.SetFrame(1, Display.Height2D+150, 0);
			heroAnimY.SetForward();

			hero.BeginWalkDown();
        }

        /// <summary>
        /// Call every frame after BeginWin; it returns true once the hero's sideways exit finishes,
        /// and on every call after that. Hero: 0 walks down off screen, 1 walks up past the top, 2
        /// resets the dungeon and drops back to mid-screen, 3 slides 320 pixels sideways. The
        /// figure and the mask run alongside.
        /// </summary>
        public bool UpdateWin(float elapsedTime)
        {
            bool ret = false;
            switch (phaseWin)
            {
                case 0: // 降りる
                    heroAnimY.Process(elapsedTime);
                    hero.Y = heroAnimY.GetNowValue();
                    if (heroAnimY.IsEndAnimation())
                    {
                        heroAnimY.Reset();
                        heroAnimY.SetFrame(0, hero.Y, 150);
                        heroAnimY.SetFrame(1, -150, 0);
                        hero.BeginWalkUp();
                        phaseWin++;
						// Starts the figure's track in step with the hero's ascent; the mask is
						// keyed 0, 0, 128, 0, so it darkens and clears again once its first hold
						// ends.
						phaseMaou = 1;
						sumakiAnim.Y = Display.Height2D+200;
						maouAnimY.Reset();
						maouAnimY.SetFrame(0, Display.Height2D+200, 5);
						// A short hold below the screen; MaouY is not updated in this step, and
						// Draw does not show the figure yet.
						maouAnimY.SetFrame(1, Display.Height2D+200, 0);

						maskAnim.Resume();
						maskAnim.SetFrame(0, 0, 144);
						maskAnim.SetFrame(1, 0, 6);
						maskAnim.SetFrame(2, 128, 6);
						maskAnim.SetFrame(3, 0, 0);
                    }
                    break;
                case 1: // リセットする
                    heroAnimY.Process(elapsedTime);
                    hero.Y = heroAnimY.GetNowValue();
                    if (heroAnimY.IsEndAnimation())
                    {
                        // The dungeon backdrop is reset while the hero is off screen above, then
                        // he reappears from below.
                        dungeonSp.Reset();
                        hero.Y = Display.Height2D + 150;
                        heroAnimY.Reset();
                        heroAnimY.SetFrame(0, hero.Y, 0);
                        heroAnimY.SetFrame(1, Display.Height2D/2, 0);
                        phaseWin++;
						
                    }
                    break;
                case 2: // 降りる
                    heroAnimY.Process(elapsedTime);
                    hero.Y = heroAnimY.GetNowValue();
                    if (heroAnimY.IsEndAnimation())
                    {
                        heroAnimX.Reset();
                        heroAnimX.Resume();
                        heroAnimX.SetFrame(0, hero.X, 60);
                        // The hero leaves toward the screen's near edge: 320 pixels left, or right
                        // when mirrored.
                        heroAnimX.SetFrame(1, hero.X+(PuzzleMain.isMirror ? 320 : -320), 0);
						hero.BeginWalkHorz(PuzzleMain.isMirror);
                        phaseWin++;
                    }
                    break;
                case 3:
                    heroAnimX.Process(elapsedTime);
                    hero.X = heroAnimX.GetNowValue();
                    if (heroAnimX.IsEndAnimation())
                    {
                        ret = true;
                    }
                    break;
            }
            switch (phaseMaou)
            {
                case 1:
                    maouAnimY.Process(elapsedTime);
                    if (maouAnimY.IsEndAnimation())
                    {
                        maouAnimY.Reset();
                        // The figure rises from 60 below the hero's Y to -150 with the same 150
                        // first key, following the hero up.
                        maouAnimY.SetFrame(0, hero.Y+60, 150);
                        maouAnimY.SetFrame(1, -150, 0);
                        phaseMaou++;
                    }
                    break;
                case 2:
                    maouAnimY.Process(elapsedTime);
                    MaouY = maouAnimY.GetNowValue();
                    if (maouAnimY.IsEndAnimation())
                    {
                        maouAnimY.Reset();
                        // The figure jumps below the screen and comes back to 30 below mid-screen.
                        maouAnimY.SetFrame(0, Display.Height2D+150+60, 0);
                        maouAnimY.SetFrame(1, Display.Height2D/2 + 30, 0);
                        phaseMaou++;
                    }
                    break;
                case 3:
                    maouAnimY.Process(elapsedTime);
                    MaouY = maouAnimY.GetNowValue();
                    if (maouAnimY.IsEndAnimation())
                    {
                        // Draw overwrites sumakiAnim.X with MaouX, so this X only serves as the
                        // base of the two keys below.
                        sumakiAnim.X = PuzzleMain.isMirror ? Display.Width2D-210 : 210;
                        // Rotates the figure to 270 degrees, or 90 when mirrored, for the sideways
                        // slide.
                        sumakiAnim.AngleDeg = PuzzleMain.isMirror ? 90 : 270;
                        maouAnimX.Reset();
                        maouAnimX.SetFrame(0, sumakiAnim.X+(PuzzleMain.isMirror ? -30 : 30), 60);
                        maouAnimX.SetFrame(1, sumakiAnim.X+(PuzzleMain.isMirror ? 290 : -290), 0);
                        phaseMaou++;
                    }
                    break;
                case 4:
                    maouAnimX.Process(elapsedTime);
                    MaouX = maouAnimX.GetNowValue();
                    break;
            }
            // The mask stops, and Draw stops showing it, once its last key is reached.
            if (!maskAnim.IsSuspend())
            {
                maskAnim.Process(elapsedTime);
                if (maskAnim.IsEndAnimation()) maskAnim.Suspend();
            }
            return ret;
        }

        /// <summary>
        /// モンスターをけす
        /// </summary>
        public void BeginMonsterDead()
        {
            monsterList.BeginDead(true);
        }

        /// <summary>
        /// 必殺技
        /// </summary>
        public void BeginSpecialAttack(OnFinishSpecialAttackDelegate proc= null)
        {
            // The skill sound always plays, whether or not the hero accepts the special attack.
            hero.BeginSpecialAttack(proc);
			HeroSoundEffect.Play(parent.GetHeroSoundType(), HeroSoundEffect.SE.Skill);
        }

		public void BeginWalkDown()
		{
            hero.BeginWalkDown();
		}

		public void BeginWalkHorz(bool isRight = false)
		{
			hero.BeginWalkHorz(isRight);
		}

        /// <summary>
        /// 行進
        /// </summary>
        public bool MoveHero(float elapsedTime, OnFinishHeroMoveDelegate proc=null)
        {
			bool last = false;
            if (!heroAnimX.IsSuspend()) {
				last = heroAnimX.IsEndAnimation();
                heroAnimX.Process(elapsedTime);
                hero.X = heroAnimX.GetNowValue();
				if (last!=heroAnimX.IsEndAnimation())	if (proc!=null)	proc();
				last = heroAnimX.IsEndAnimation();
				if (last) heroAnimX.Suspend();
            } else if (!heroAnimY.IsSuspend()) {
				last = heroAnimY.IsEndAnimation();
                heroAnimY.Process(elapsedTime);
                hero.Y = heroAnimY.GetNowValue();
				if (last!=heroAnimY.IsEndAnimation())	if (proc!=null)	proc();
				if (heroAnimY.IsEndAnimation()) heroAnimY.Suspend();
				last = heroAnimY.IsEndAnimation();
				if (last) heroAnimY.Suspend();
            }

			return heroAnimX.IsSuspend() && heroAnimY.IsSuspend();
        }

        /// <summary>
        /// 待機
        /// </summary>
		public void BeginWait(bool bWalk=false)
        {
			hero.BeginWait(-1, bWalk);
        }

		public void BeginShakeGauge(int val)
		{
		}

		public void ResetShakeGauge(int val)
		{
		}

		public void SetHeroWaitMessage(OnWaitToWalkDelegate proc)
		{
			hero.SetWaitToWalkDelegate(proc);
		}

		/// <summary>
		/// Creates a new hero and icon and places the hero in one of three ways: at home in the
		/// tutorial, 300 pixels to the side with heroAnimX armed, or dropped from above. Unless in
		/// training, it also resets the counter, HP gauge, damage, ojamaIndex and sounds.
		/// </summary>
		public void InitializeHero(DungeonHero.HeroType type, int no, int hp, int attackTurn, bool bVert=false, bool bAsync=false, bool bTraining=false)
		{
			hero = new DungeonHero(type, no, bAsync);
			heroIcon = new Sprite2D(DungeonHero.GetHeroPath(type, no), bAsync);
			heroIcon.SetOnLoadDelegate(delegate() { heroIcon.SetDefaultSize(); } );
			heroIcon.X = heroIcon.Y = -200;

			SetHeroWaitMessage(null);
			if (IsTutorial) {
				hero.X = heroPos.X;
				hero.Y = heroPos.Y;
			} else if (!bVert) {
				hero.X = heroPos.X + (PuzzleMain.isMirror ? 300 : -300);
				hero.Y = heroPos.Y;
				heroAnimX.Reset();
				heroAnimX.Resume();
				heroAnimX.SetFrame(0, hero.X, 30);
				heroAnimX.SetFrame(1, hero.X + (PuzzleMain.isMirror ? -300 : 300), 0);
				heroAnimX.SetForward();
			} else {
				// Vertical entry: with heroPos.Y at Height2D/2, the hero starts at y -100 and
				// heroAnimY moves him Height2D/2+100 down, back to home.
				hero.X = heroPos.X;
				hero.Y = heroPos.Y - Display.Height2D/2 - 100;
				heroAnimY.Reset();
				heroAnimY.Resume();
				heroAnimY.SetFrame(0, hero.Y, 22);
				heroAnimY.SetFrame(1, hero.Y+Display.Height2D/2+100, 0);
				heroAnimY.SetForward();
			}

			// hitPoint and heroTurn are set even in training, where the counter and gauge keep
			// their old values.
			hitPoint = hp;
			heroTurn = attackTurn;
			if (!bTraining) {
				ResetAttackGauge(0, heroTurn);
				// The guard lets this run when gaugeHp has not been created.
				if (gaugeHp != null) {
					gaugeHp.Reset(hp);
					gaugeHp.GaugeWidth = 300;
				}
				hero.ResetDamage();
				ojamaIndex = 0;

				// サウンド読み込み
				HeroSoundEffect.Load(parent.GetHeroSoundEntry());
			}
		}

		/// <summary>
		/// Both assets may be loading asynchronously; callers can wait on this before showing the
		/// hero.
		/// </summary>
		public bool IsHeroLoaded() {
			if (!hero.IsLoaded())	return false;
			if (!heroIcon.IsLoaded)  return false;
			return true;
		}

        public void DisposeHero()
        {
			hero.Dispose();
			hero = null;
			heroIcon.Dispose();
			heroIcon = null;

			// Also disposes the hero sound set, which InitializeHero reloads only when not in
			// training.
			HeroSoundEffect.Dispose();
        }

		public DungeonHero.HeroType GetHeroType() {
			return hero.Type;
		}

		public void BeginHeroMessage(string text, Rgba color, int index=-1, bool bReplace=true)
		{
			// Ignored for empty text, for the Maou hero type, or when a banner is moving and
			// bReplace is false.
			if (text.Length==0)	return;
			if (hero.Type == DungeonHero.HeroType.Maou)	return;
			if (!labelMoveAnim.IsSuspend() && !bReplace)	return;
			// With no index, one of six rows is chosen at random; the row's y is
			// Height2D/2-180+index*60, e.g. index 2 gives Height2D/2-60.
			if (index == -1)	index = PuzzleBase.sRandom.GetI()%6;
			float y = Display.Height2D/2-180+index*60;
			heroLabel.Y = y;
			heroLabel.Text = text;
			heroLabel.Color = color;
			heroPanel.Y = heroLabel.Y-12;
			heroPanel.Width = heroLabel.GetWidth()+100;
			heroIcon.Y = heroPanel.Y;
			labelMoveAnim.Resume();
			labelMoveAnim.Reset();
			// The banner enters from past the right edge, moves to Width2D minus half the label
			// width, then leaves past the left edge at -50 minus the width.
			labelMoveAnim.SetFrame(0, Display.Width2D+50+heroLabel.GetWidth(), 20, -1);
			labelMoveAnim.SetFrame(1, Display.Width2D-heroLabel.GetWidth()/2, 150, -99999999);
			labelMoveAnim.SetFrame(2, -50-heroLabel.GetWidth(), 0, -99999999);
			labelMoveAnim.SetForward();
		}

		public void SetHeroName(string text)
		{
			nameLabel.Text = text;
		}

		// 必殺技の画面分割数取得
		public TypeSpecialAttack GetTargetingSpecialAttack(TypeSpecialAttack type)
		{
			int index = ojamaIndex;
			// Cross is resolved by ojamaIndex's parity: even gives the column attack Vert6 and odd
			// the row attack Horz7; other types come back unchanged.
			if (type == TypeSpecialAttack.Cross) {
				index /= 2;
				if (ojamaIndex%2 == 0) {
					type = TypeSpecialAttack.Vert6;
				} else {
					type = TypeSpecialAttack.Horz7;
				}
			}
			return type;
		}

		/// <summary>
		/// Starts the first idle effect at the point; if every effect is busy, the request is
		/// dropped.
		/// </summary>
		public void BeginTargetEffect(float x, float y)
		{
			foreach (var effect in targetEffect){
				if (!effect.IsDraw){
					effect.Start(x, y, true);
					break;
				}
			}
		}

		public void StopTargetEffect()
		{
			foreach (var effect in targetEffect){
				if (effect.IsDraw)	effect.Stop();
			}
		}

		/// <summary>
		/// Changes only effects that are running.
		/// </summary>
		public void ChangeTargetEffect(int interval)
		{
			foreach (var effect in targetEffect){
				if (effect.IsDraw)	effect.ChangeRotInterval(interval);
			}
		}

		// 必殺技ターゲット
		public void TargetingSpecialAttack(TypeSpecialAttack type)
		{
			int num = 1;

			int index = ojamaIndex;
			// Cleared on every call, so the Vert6, Horz7 and All types leave it empty, and
			// ProcSpecialAttack converts its whole line or the whole board instead.
			targetIndex.Clear();

			if (type == TypeSpecialAttack.Cross) {
				// For Cross the line index is half of ojamaIndex: ojamaIndex 5 gives Horz7 on row
				// 2.
				index /= 2;
				if (ojamaIndex%2 == 0) {
					type = TypeSpecialAttack.Vert6;
				} else {
					type = TypeSpecialAttack.Horz7;
				}
			}

			switch (type) {
				case TypeSpecialAttack.Random1:
				case TypeSpecialAttack.Random2:
				case TypeSpecialAttack.Random3:
				case TypeSpecialAttack.Random6:
					{
						if (type==TypeSpecialAttack.Random2)	num = 2;
						if (type==TypeSpecialAttack.Random3)	num = 3;
						if (type==TypeSpecialAttack.Random6)	num = 6;

						// Keeps drawing random cells until num of them are found that are neither
						// the next-row block nor already Ojama, unless no such cell exists. The last
						// row is never picked. The same cell can be picked more than once.
						bool anyFree = false;
						for (int ch = 0; ch < parent.GetPuzzleBase().HorzCount && !anyFree; ch++) {
							for (int cv = 0; cv < parent.GetPuzzleBase().VertCount-1; cv++) {
								PuzzleBlock cell = parent.GetPuzzleBase().GetBlock(ch, cv);
								if (!cell.IsNext && cell.Type != BlockType.Ojama) { anyFree = true; break; }
							}
						}
						// With num forced to 0 the loop below is skipped; no cell is targeted, and
						// ProcSpecialAttack then converts nothing for this type.
						if (!anyFree)	num = 0;
						while (num>0) {
							int h = (PuzzleBase.sRandom.GetI()%parent.GetPuzzleBase().HorzCount);
							int v = (PuzzleBase.sRandom.GetI()%(parent.GetPuzzleBase().VertCount-1));
							PuzzleBlock block = parent.GetPuzzleBase().GetBlock(h, v);
							if (block.IsNext ||
								block.Type == BlockType.Ojama) {
								continue;
							}
							targetIndex.Add(new Vector2(h, v));
							BeginTargetEffect(parent.GetPuzzleBase().GetBlockPosX(h), parent.GetPuzzleBase().GetBlockPosY(v));
							num--;
						}
					}
					break;

				case TypeSpecialAttack.Vert1:
				case TypeSpecialAttack.Vert2:
				case TypeSpecialAttack.Vert3: {
					if (type==TypeSpecialAttack.Vert1)	num = 1;
					if (type==TypeSpecialAttack.Vert2)	num = 2;
					if (type==TypeSpecialAttack.Vert3)	num = 3;

					while (num>0) {
						// Walks cells down each column, over the HorzCount*(VertCount-1) cells
						// that leave out the last row. With HorzCount 6 and VertCount 8 there are
						// 42 cells; ojamaIndex 9 gives h 1, v 2, then h 1, v 3 for Vert2, and
						// index 42 wraps to (0,0).
						index %= (parent.GetPuzzleBase().HorzCount*(parent.GetPuzzleBase().VertCount-1));
						int h = (index/(parent.GetPuzzleBase().VertCount-1));
						int v = (index%(parent.GetPuzzleBase().VertCount-1));
						targetIndex.Add(new Vector2(h, v));
						BeginTargetEffect(parent.GetPuzzleBase().GetBlockPosX(h), parent.GetPuzzleBase().GetBlockPosY(v));
						index++;
						num--;
					}
					}
					break;

				case TypeSpecialAttack.Vert6: {
						// Highlights the whole column, all blockCountV rows, without filling
						// targetIndex.
						index %= (parent.GetPuzzleBase().HorzCount);
						for (int i = 0; i < PuzzleBase.blockCountV; i++ ) {
							BeginTargetEffect(parent.GetPuzzleBase().GetBlockPosX(index), parent.GetPuzzleBase().GetBlockPosY(i));
						}
					}
					break;

				case TypeSpecialAttack.Horz1:
				case TypeSpecialAttack.Horz2:
				case TypeSpecialAttack.Horz4: {
					if (type==TypeSpecialAttack.Horz1)	num = 1;
					if (type==TypeSpecialAttack.Horz2)	num = 2;
					if (type==TypeSpecialAttack.Horz4)	num = 4;

					while (num>0) {
						// Walks cells along each row: with HorzCount 6, index 9 gives h 3, v 1,
						// and Horz2 adds h 4, v 1.
						index %= (parent.GetPuzzleBase().HorzCount*(parent.GetPuzzleBase().VertCount-1));
						int h = (index%(parent.GetPuzzleBase().HorzCount));
						int v = (index/(parent.GetPuzzleBase().HorzCount));
						targetIndex.Add(new Vector2(h, v));
						BeginTargetEffect(parent.GetPuzzleBase().GetBlockPosX(h), parent.GetPuzzleBase().GetBlockPosY(v));
						index++;
						num--;
					}
				}
				break;

				case TypeSpecialAttack.Horz7: {
						// Highlights one row, never the last, across every column.
						index %= (parent.GetPuzzleBase().VertCount-1);
						for (int i = 0; i < parent.GetPuzzleBase().HorzCount; i++ )
						{
							BeginTargetEffect(parent.GetPuzzleBase().GetBlockPosX(i), parent.GetPuzzleBase().GetBlockPosY(index));
						}
				}
				break;

				case TypeSpecialAttack.All: {
					// Uses the static grid sizes, matching the size of the effect pool.
					for (int h = 0; h < PuzzleBase.blockCountH; h++ ) {
						for (int v = 0; v < PuzzleBase.blockCountV; v++ ) {
							BeginTargetEffect(parent.GetPuzzleBase().GetBlockPosX(h), parent.GetPuzzleBase().GetBlockPosY(v));
						}
					}
				}
				break;
			}
		}

		// 指定した必殺技で消滅した数を得る
		public int ProcSpecialAttack(TypeSpecialAttack type)
		{
			// Counts blocks actually turned into Ojama; blocks that are already Ojama are skipped
			// and not counted.
			int erase = 0;
			int index = ojamaIndex;

			// 必殺技の種類を確定
			if (type == TypeSpecialAttack.Cross) {
				index /= 2;
				if (ojamaIndex%2 == 0) {
					type = TypeSpecialAttack.Vert6;
				} else {
					type = TypeSpecialAttack.Horz7;
				}
			}

			// 必殺技
			switch (type) {
				case TypeSpecialAttack.Random1:
				case TypeSpecialAttack.Random2:
				case TypeSpecialAttack.Random3:
				case TypeSpecialAttack.Random6:
				case TypeSpecialAttack.Vert1:
				case TypeSpecialAttack.Vert2:
				case TypeSpecialAttack.Vert3:
				case TypeSpecialAttack.Horz1:
				case TypeSpecialAttack.Horz2:
				case TypeSpecialAttack.Horz4:
					// Converts the cells recorded by the last TargetingSpecialAttack call; the
					// type passed here only chooses this branch.
					foreach (Vector2 pos in targetIndex)
					{
						int h = (int)pos.X;
						int v = (int)pos.Y;
						PuzzleBlock block = parent.GetPuzzleBase().GetBlock(h, v);
						if (block.Type == BlockType.Ojama)	continue;

						block.BeginChangeEffect(HeroPos);
						block.ChangeType(BlockType.Ojama, 0);
						block.IsNutrient = false;
						erase++;
					}
					break;

				case TypeSpecialAttack.Vert6: {
						index %= (parent.GetPuzzleBase().HorzCount);
						// Converts every block GetBlockColumn returns for the column.
						foreach (PuzzleBlock block in parent.GetPuzzleBase().GetBlockColumn(index)) {
							if (block.Type == BlockType.Ojama)	continue;
							block.BeginChangeEffect(HeroPos);
							block.ChangeType(BlockType.Ojama, 0);
							block.IsNutrient = false;
							erase++;
						}
					}
					break;

				case TypeSpecialAttack.Horz7: {
						// Same row choice as the targeting step.
						index %= (parent.GetPuzzleBase().VertCount-1);
						for (int i = 0; i < parent.GetPuzzleBase().HorzCount; i++ )
						{
							PuzzleBlock block = parent.GetPuzzleBase().GetBlock(i, index);
							if (block.Type == BlockType.Ojama)	continue;
							block.BeginChangeEffect(HeroPos);
							block.ChangeType(BlockType.Ojama, 0);
							block.IsNutrient = false;
							erase++;
						}
				}
					break;

				case TypeSpecialAttack.All: {
						for (int i = 0; i < parent.GetPuzzleBase().HorzCount; i++ ) {
							PuzzleColumn column = parent.GetPuzzleBase().GetBlockColumn(i);
							foreach (PuzzleBlock block in column) {
								if (block.Type == BlockType.Ojama)	continue;
								block.BeginChangeEffect(HeroPos);
								block.ChangeType(BlockType.Ojama, 0);
								block.IsNutrient = false;
								erase++;
							}
						}
					}
					break;
			}
			// Moves the cursor past the cells just used, so the next attack continues with the
			// following cells; Cross has been resolved to Vert6 or Horz7, takes the default step
			// of 1, and so alternates column 0, row 0, column 1, row 1 and so on.
			switch (type)
			{
				case TypeSpecialAttack.Vert2:
				case TypeSpecialAttack.Horz2:
					ojamaIndex += 2;
					break;
				case TypeSpecialAttack.Vert3:
					ojamaIndex += 3;
					break;
				case TypeSpecialAttack.Horz4:
					ojamaIndex += 4;
					break;
				default:
					ojamaIndex += 1;
					break;
			}

			// Clears all highlights once the blocks are converted.
			StopTargetEffect();

			return erase;
		}

		/// <summary>
		/// For each block type the puzzle uses, builds a list of 20 monsters of the matching type,
		/// plus 20 of its prey type when preyTypeList is not -1; Moss among either picks sound set
		/// A, otherwise set B.
		/// </summary>
		public void InitializeMonster(bool bAsync=false, int setIndex=0)
		{
			bool bPlaceMoss = false;

			foreach (BlockType type in parent.GetPuzzleBase().GetUseBlockList()) {
				MonsterType monsterType = MonsterDef.BlockTypeToMonsterType(type);
				monsterList.CreateList(monsterType, 20, bAsync);
				if (monsterType == MonsterType.Moss)	bPlaceMoss = true;
				if (MonsterDef.preyTypeList[(int)monsterType]!=-1)
				{
					monsterType = (MonsterType)MonsterDef.preyTypeList[(int)monsterType];
					monsterList.CreateList(monsterType, 20, bAsync);
				}
				// Checked again because monsterType may now be the prey type.
				if (monsterType == MonsterType.Moss)	bPlaceMoss = true;
			}

			MonsterSoundEffect.Load(bPlaceMoss ? SoundDef.sSndDef_Monster_A : SoundDef.sSndDef_Monster_B, "/Application/SoundData/monster/");
		}

		public void DisposeMonster()
		{
			monsterList.Dispose();
			MonsterSoundEffect.Dispose();
		}

		public DungeonMonsterList GetMonsterList()
		{
			return monsterList;
		}

		public bool IsMonster()
		{
			return monsterList.IsMonster();
		}

		/// <summary>
		/// Update recomputes IsScroll every frame, so this lasts only until the next Update.
		/// </summary>
		public void BeginScroll()
		{
			dungeonSp.IsScroll = true;
		}

		public bool IsHeroBone()
		{
			return (hero.stat == DungeonHero.HeroState.Bone);
		}

		public bool IsHeroWait()
		{
			return (hero.stat == DungeonHero.HeroState.Wait);
		}

		public bool IsHeroWalkDown()
		{
			return (hero.stat == DungeonHero.HeroState.WalkDown);
		}

		public bool IsHeroSpecialAttack()
		{
			return (hero.stat == DungeonHero.HeroState.SpecialAttack);
		}

		public void SetDungeonTile(int heroIndex)
		{
			dungeonSp.SetTileNext(heroIndex);
		}

        /// <summary>
        /// Sets both flags; Close clears only IsEnter, so IsOpen stays true afterwards.
        /// </summary>
        public void Open()
        {
            dungeonSp.IsEnter = true;
            dungeonSp.IsOpen = true;
        }

        public void Close()
        {
            dungeonSp.IsEnter = false;
        }


	}
}
