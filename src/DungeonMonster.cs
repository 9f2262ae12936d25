using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	/// <summary>
	/// Controls one monster: its sprite set, spawn glide, attacks, walking, hit shake and death,
	/// and, for the dragon, the flame effect.
	/// </summary>
	public class DungeonMonster : libdef, IDisposable
	{
		public enum AnimationType
		{
			AttackUp = 0,	// 上方向攻撃
			AttackLR,		// 左右攻撃
			Dead,			// 死亡
			WalkUp,			// 上・下歩行
			WalkLR,			// 左右歩行
			
			Max,
		};
		/// <summary>
		/// One sprite for each AnimationType value below Max. The enum order is the array index, so
		/// new values must be added before Max.
		/// </summary>
		private FrameAnimation[] anim = new FrameAnimation[(int)AnimationType.Max];
		public int hp = 3; // 体力
		private const int AttackUp = (int)AnimationType.AttackUp;
		private const int AttackLR = (int)AnimationType.AttackLR;
		private const int Dead = (int)AnimationType.Dead;
		private const int WalkUp = (int)AnimationType.WalkUp;
		private const int WalkLR = (int)AnimationType.WalkLR;
		private const int Max = (int)AnimationType.Max;

		public enum MonsterDir
		{
			Vert = 0,
			Left,
			Right,
		}

		// 表示パス
		private const string path = "/Application/C/MonsterData/";

		// 画像サフィックス
		private const string atkv = "_attack_v";
		private const string atkh = "_attack_h";
		private const string dead = "_dead";
		private const string wlkv = "_walk_u";
		private const string wlkh = "_walk_h";

		// 初期出現アニメーション
		private Animation bornXAnim, bornYAnim, waitAnim;
		private bool isReverse;		// 反転
		
		// 歩行アニメーション
		private Animation moveXAnim, moveYAnim;
		private Animation soundAnim;

		// ダメージ時
		private Animation damageAnim;
		
		private AnimationType animType;
		public AnimationType AnimType
		{
			get { return animType; }
			set { animType = value; }
		}
		private MonsterDir monsterDir;
		public MonsterDir Dir
		{
			get { return monsterDir; }
			set { monsterDir = value; }
		}
		private MonsterType monsterType;
		public MonsterType Type
		{
			get { return monsterType; }
			set { monsterType = value; }
		}
		private int damageValue;
		public int Damage
		{
			get { return damageValue; }
			set { damageValue = value; }
		}
		private DungeonMonsterList parentList;
		private DungeonMonsterList Parent
		{
			get { return parentList; }
			set { parentList = value; }
		}
		private float posX;
		public float X
		{
			get { return posX; }
			set { posX = value; }
		}
		private float posY;
		public float Y
		{
			get { return posY; }
			set { posY = value; }
		}
		private float posZ;
		public float Z
		{
			get { return posZ; }
			set { posZ = value; }
		}
		private float scaleX;
		public float ScaleX
		{
			get { return scaleX; }
			set { scaleX = value; }
		}
		private float scaleY;
		public float ScaleY
		{
			get { return scaleY; }
			set { scaleY = value; }
		}
		private bool enable;
		public bool Enable
		{
			get { return enable; }
			set { enable = value; }
		}
		private int posIdx;
		public int PosIdx
		{
			get { return posIdx; }
			set { posIdx = value; }
		}
		private EffectDragonFlame effectFrame = null;
		private float baseX;
		public float BaseX
		{
			get { return baseX; }
			set { baseX = value; }
		}
		private float baseY;
		public float BaseY
		{
			get { return baseY; }
			set { baseY = value; }
		}

		private OnFinishAnimDelegate onFinishAnimDelegate = null;

		public DungeonMonster(DungeonMonsterList parent, MonsterType monstertType,
		                      bool bAsync = false)
		{
			Type = monstertType;
			
			Parent = parent;

			// The type name is used as the start of the image file names.
			string resPath = this.Type.ToString().Replace("MonsterType.", "");
			switch (monstertType) {
			case MonsterType.Moss:
				//死亡または上歩行または待機はループをかけない
				//上攻撃またはダメージはループをかけない
				anim[AttackUp] = new FrameAnimation(path + resPath + atkv + ".png", 14, 2, 7, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkh + ".png", 14, 2, 7, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 10, 2, 5, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkv + ".png", 13, 5, 3, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkh + ".png", 13, 5, 3, 2,
				                                  false, bAsync);
				break;
			case MonsterType.Element:
				// Element reuses its vertical images for the left-right slots.
				anim[AttackUp] = new FrameAnimation(path + resPath + atkv + ".png", 6, 3, 2, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkv + ".png", 6, 3, 2, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 11, 5, 3, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkv + ".png", 7, 4, 2, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkv + ".png", 7, 4, 2, 2,
				                                  false, bAsync);
				break;
			case MonsterType.Insect:
				anim[AttackUp] = new FrameAnimation(path + resPath + atkv + ".png", 16, 4, 4, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkh + ".png", 16, 4, 4, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 10, 5, 2, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkv + ".png", 8, 4, 2, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkh + ".png", 8, 4, 2, 2,
				                                  false, bAsync);
				break;
			case MonsterType.Lizard:
				anim[AttackUp] = new FrameAnimation(path + resPath + atkv + ".png", 7, 4, 2, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkh + ".png", 7, 4, 2, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 11, 4, 3, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkv + ".png", 16, 4, 4, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkh + ".png", 16, 4, 4, 2,
				                                  false, bAsync);
				break;
			case MonsterType.Lilith:
				anim[AttackUp] = new FrameAnimation(path + resPath + atkv + ".png", 10, 5, 2, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkh + ".png", 10, 5, 2, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 20, 5, 4, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkv + ".png", 11, 4, 3, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkh + ".png", 11, 4, 3, 2,
				                                    false, bAsync);
				break;
			case MonsterType.Demon:
				anim[AttackUp] = new FrameAnimation(path + resPath + atkv + ".png", 13, 5, 3, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkh + ".png", 8, 4, 2, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 21, 6, 4, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkv + ".png", 20, 5, 4, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkh + ".png", 20, 5, 4, 2,
				                                  false, bAsync);
				break;
			case MonsterType.Dragon:
				// The dragon has only side-view images, so both attack slots and both walk slots
				// load the _h files.
				anim[AttackUp] = new FrameAnimation(path + resPath + atkh + ".png", 4, 4, 1, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkh + ".png", 4, 4, 1, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 10, 5, 2, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkh + ".png", 28, 4, 7, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkh + ".png", 28, 4, 7, 2,
				                                  false, bAsync);
				// Only the dragon creates the flame effect. Every other use checks Type or null
				// first.
				effectFrame = new EffectDragonFlame();
				break;
			case MonsterType.Golem:
				anim[AttackUp] = new FrameAnimation(path + resPath + atkv + ".png", 12, 4, 3, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkh + ".png", 12, 4, 3, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 28, 6, 5, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkv + ".png", 11, 4, 3, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkh + ".png", 13, 5, 3, 2,
				                                  false, bAsync);
				break;
			case MonsterType.Lady:
				anim[AttackUp] = new FrameAnimation(path + resPath + atkv + ".png", 15, 5, 3, 2,
				                                    false, bAsync);
				anim[AttackLR] = new FrameAnimation(path + resPath + atkh + ".png", 14, 5, 3, 2,
				                                    false, bAsync);
				anim[Dead] = new FrameAnimation(path + resPath + dead + ".png", 13, 5, 3, 2,
				                                    false, bAsync);
				anim[WalkUp] = new FrameAnimation(path + resPath + wlkv + ".png", 8, 4, 2, 2,
				                                  false, bAsync);
				anim[WalkLR] = new FrameAnimation(path + resPath + wlkh + ".png", 8, 4, 2, 2,
				                                    false, bAsync);
				break;
			}
			// A new monster starts disabled and draws nothing until BeginAnim or ChangeAnim
			// enables it.
			AnimType = AnimationType.AttackLR;
			Enable = false;
			ScaleX = ScaleY = 2;
			bornXAnim = new Animation(2, true);
			bornXAnim.Suspend();
			bornYAnim = new Animation(2, true);
			bornYAnim.Suspend();
			waitAnim = new Animation(2, true);
			waitAnim.Suspend();
			moveXAnim = new Animation(2, true);
			moveXAnim.Suspend();
			moveYAnim = new Animation(2, true);
			moveYAnim.Suspend();
			// soundAnim is the only timer that is not suspended at the start.
			soundAnim = new Animation(2, true);
			damageAnim = new Animation(7, false);
			damageAnim.Suspend();
		}
		
		public void Dispose()
		{
			// Every sprite slot is disposed, so each MonsterType handled in the constructor must
			// fill all five slots.
			for (int i=0; i<Max; i++) {
				anim[i].Dispose();
				anim[i] = null;
			}
			if (effectFrame!=null) {
				effectFrame.Dispose();
				effectFrame = null;
			}
		}

		public void Update(float elapsedTime)
		{
			if (!Enable) return;
			// The hit shake runs on top of every other state, including the wait and the glide,
			// because Draw adds its value to X whatever AnimType is.
			if (!damageAnim.IsSuspend()) {
				damageAnim.Process(elapsedTime);
				if (damageAnim.IsEndAnimation()) damageAnim.Suspend();
			}

			// 待機アニメ
			if (!waitAnim.IsSuspend()) {
				waitAnim.Process(elapsedTime);
				if (waitAnim.IsEndAnimation()) {
					waitAnim.Suspend();
				}
			
			// 出現アニメ
			} else if (!bornXAnim.IsSuspend() && !bornYAnim.IsSuspend()) {
				bornXAnim.Process(elapsedTime);
				bornYAnim.Process(elapsedTime);
				X = bornXAnim.GetNowValue();
				Y = bornYAnim.GetNowValue();
				if (bornXAnim.IsEndAnimation() && bornYAnim.IsEndAnimation()) {
					bornXAnim.Suspend();
					bornYAnim.Suspend();
					// The attack sprite restarts from its first frame only now, after the glide,
					// so the strike lines up with the damage below.
					anim[(int)AnimType].Setup(2, false, false);
					// The glide has just ended, so the attack lands here: the hero takes Damage
					// once per BeginAnim, even when Parent.IsAttack is false.
					Parent.Parent.DamageHero(Damage, true);
					// The dragon's flame and the attack sound start only when the list is
					// attacking, so a glide that ends in any other state stays silent.
					if (AnimType==AnimationType.AttackLR &&
					    Type==MonsterType.Dragon &&
					    Parent.IsAttack) {
						effectFrame.Begin();
					}
					if (Parent.IsAttack)
						MonsterSoundEffect.Play(Type, MonsterSoundEffect.SE.Attack);
				}
			
			// 攻撃・死亡アニメ
			} else if (AnimType==AnimationType.Dead ||
			           AnimType==AnimationType.AttackLR ||
			           AnimType==AnimationType.AttackUp) {
				// While the list is not attacking, the monster skips its attack frames and walks
				// straight away. The Dead animation always plays to the end.
				bool bMove = !Parent.IsAttack;
				if (AnimType==AnimationType.Dead || Parent.IsAttack) {
					anim[(int)AnimType].Update(elapsedTime);
				}
				// Looping animations never count as finished here, so the callback and the return
				// to walking only follow a one-shot attack or death.
				if (IsEndAnimation() && !anim[(int)AnimType].IsLoop()) {
					if (AnimType==AnimationType.Dead) {
						// A finished death disables the monster, so neither Update nor Draw runs
						// for it again.
						Enable = false;
					}
					if (onFinishAnimDelegate!=null) {
						// The callback is cleared after it runs, so it fires once per BeginAnim or
						// ChangeAnim.
						onFinishAnimDelegate();
						onFinishAnimDelegate = null;
					}
					// 死亡アニメの場合は移動処理をしない
					if (!(AnimType==AnimationType.Dead)) {
						bMove = true;
					}
				}
				// A dragon keeps its attack pose until the flame effect has suspended itself, so
				// walking does not start in the middle of the breath.
				if (bMove &&
				    (Type!=MonsterType.Dragon ||
				     effectFrame.IsSuspend())) {
					// 攻撃が終われば移動へ戻る
					switch(AnimType) {
					case AnimationType.AttackUp:
						ChangeAnim(AnimationType.WalkUp, null, true);
						break;
					case AnimationType.AttackLR:
						ChangeAnim(AnimationType.WalkLR, null, true);
						break;
					}
					// The walk always starts from the current position toward the place the list
					// picks for this monster.
					MoveTo(new Vector2(X, Y), Parent.CalcMovePos(this));
				}
			
			// 移動アニメ
			} else if (AnimType==AnimationType.WalkLR ||
			           AnimType==AnimationType.WalkUp) {
				anim[(int)AnimType].Update(elapsedTime);
				moveXAnim.Process(elapsedTime);
				moveYAnim.Process(elapsedTime);
				soundAnim.Process(elapsedTime);
				// soundAnim is re-armed each time its short cycle ends, so it keeps repeating
				// while the monster walks.
				if (soundAnim.IsEndAnimation()) {
					soundAnim.Reset();
					soundAnim.SetFrame(0, 0.0f, 5, -99999999);
					soundAnim.SetFrame(1, 0.0f, 0, -99999999);
				}
				X = moveXAnim.GetNowValue();
				Y = moveYAnim.GetNowValue();
			}
			// The flame is advanced after the state branches, so a Begin call made this frame also
			// advances the effect in this same frame.
			if (Type==MonsterType.Dragon && effectFrame!=null && !effectFrame.IsSuspend()) {
				effectFrame.Update(elapsedTime);
			}
		}
		
		public void Draw()
		{
			if (!Enable) return;
			float dispZ = Z;
			byte alpha = 255;
			// While gliding in, the sprite is drawn at depth 37 with alpha 64. Once it is in place
			// it uses Z with alpha 128, never 255.
			if (!bornXAnim.IsSuspend() && !bornYAnim.IsSuspend()) {
				dispZ = 37;
				alpha = 64;
			} else {
				dispZ = Z;
				alpha = 128;
			}
			// The shake offset is added only at draw time, so the stored X stays unchanged and the
			// movement animations are not disturbed.
			anim[(int)AnimType].X = X + damageAnim.GetNowValue();
			anim[(int)AnimType].Y = Y;
			anim[(int)AnimType].Z = dispZ;
			anim[(int)AnimType].A = alpha;
			anim[(int)AnimType].ScaleX = ScaleX;
			anim[(int)AnimType].ScaleY = ScaleY;
			anim[(int)AnimType].ReverseH(isReverse);
			anim[(int)AnimType].Draw();
			if (Type==MonsterType.Dragon && effectFrame!=null && !effectFrame.IsSuspend()) {
				// The effect copies the monster's facing and depth every frame, so it follows the
				// dragon without holding a reference to it.
				effectFrame.IsReverse = isReverse;
				effectFrame.X = X;
				effectFrame.Y = Y;
				effectFrame.Z = dispZ;
				effectFrame.Draw();
			}
		}
		
		// アニメーションが終了したかどうか
		public bool IsEndAnimation()
		{
			return anim[(int)AnimType].IsEndAnimation();
		}
		
		// ダメージ開始
		public void BeginDamage()
		{
			// A monster with zero hp does not shake. Nothing in this class lowers hp, so the
			// caller must keep it up to date.
			if (hp==0) return;
			damageAnim.Resume();
			damageAnim.Reset();
			// The offsets 0, +6, -6, +6, -6, +6, 0 fill all seven slots made by new Animation(7,
			// false) in the constructor, giving a 6-unit horizontal shake that settles back at 0.
			damageAnim.SetFrame(0, 0.0f, 1, 0);
			damageAnim.SetFrame(1, 6.0f, 2, 0);
			damageAnim.SetFrame(2, -6.0f, 2, 0);
			damageAnim.SetFrame(3, 6.0f, 2, 0);
			damageAnim.SetFrame(4, -6.0f, 2, 0);
			damageAnim.SetFrame(5, 6.0f, 1, 0);
			damageAnim.SetFrame(6, 0.0f, 0, 0);
			damageAnim.SetForward();
		}
		
		// 出現
		public void BornTo(Vector2 srcPos, Vector2 dstPos)
		{
			bornXAnim.Reset();
			// Both axes use the same two 15-step frames, so X and Y reach the target together and
			// the end check in Update sees them finish at the same time.
			bornXAnim.SetFrame(0, srcPos.X, 15, 0);
			bornXAnim.SetFrame(1, dstPos.X, 15, 0);
			bornXAnim.SetForward();
			bornXAnim.Resume();
			
			bornYAnim.Reset();
			bornYAnim.SetFrame(0, srcPos.Y, 15, 0);
			bornYAnim.SetFrame(1, dstPos.Y, 15, 0);
			bornYAnim.SetForward();
			bornYAnim.Resume();
		}
		
		// 移動
		public void MoveTo(Vector2 srcPos, Vector2 dstPos)
		{
			moveXAnim.Reset();
			moveXAnim.Resume();
			// Each move lasts 60 steps from the source to the destination on both axes. Every call
			// restarts the move from the given source.
			moveXAnim.SetFrame(0, srcPos.X, 60, -99999999);
			moveXAnim.SetFrame(1, dstPos.X, 0, -99999999);
			
			moveYAnim.Reset();
			moveYAnim.Resume();
			moveYAnim.SetFrame(0, srcPos.Y, 60, -99999999);
			moveYAnim.SetFrame(1, dstPos.Y, 0, -99999999);
			
			// 単純な効果音アニメもついでにリセット
			soundAnim.Reset();
			soundAnim.SetFrame(0, 0.0f, 5, -99999999);
			soundAnim.SetFrame(1, 0.0f, 0, -99999999);
		}
		
		// アニメーションを行う
		public void BeginAnim(AnimationType type, int damage, Vector2 srcPos, Vector2 dstPos,
		                      bool bReverse, int delay, OnFinishAnimDelegate proc = null)
		{
			// BeginAnim does not call Setup on the sprite. Its frames are restarted only when the
			// glide ends in Update.
			AnimType = type;
			Enable = true;
			Damage = damage;
			onFinishAnimDelegate = proc;
			
			X = srcPos.X;
			Y = srcPos.Y;
			
			// 出現アニメ状態にしておく
			waitAnim.Reset();
			// delay sets how long the monster waits before gliding in. Monsters started in the
			// same frame can be staggered this way.
			waitAnim.SetFrame(0, 0.0f, delay, 0);
			waitAnim.SetFrame(1, 1.0f, 0, 0);
			waitAnim.SetForward();
			waitAnim.Resume();

			BornTo(srcPos, dstPos);
			// The facing is stored after BornTo but before the next Draw, so the first drawn frame
			// already faces the right way.
			isReverse = bReverse;
		}
		
		public void ChangeAnim(AnimationType type,
		                       OnFinishAnimDelegate proc = null, bool bLoop=false)
		{
			// Asking for the animation that is already playing changes nothing: the frames are not
			// restarted, the callback is not replaced and the flame is not relaunched.
			if (AnimType!=type) {
				// アニメ切り替え
				AnimType = type;
				Enable = true;
				anim[(int)AnimType].Setup(2, bLoop, false);
				// A null proc keeps any callback that is already pending instead of clearing it.
				if (proc!=null) onFinishAnimDelegate = proc;
				// Only the dragon owns effectFrame, so this must stay limited to Type Dragon.
				if (AnimType==AnimationType.AttackLR && Type==MonsterType.Dragon) {
					effectFrame.Begin();
				}
			}
		}
		
		// 攻撃可できるアニメーションかどうか
		public bool IsAttackAnim()
		{
			// A monster can be attacked only after its wait and glide are over and while it is not
			// dying.
			return
				waitAnim.IsSuspend()
				&& bornXAnim.IsSuspend()
				&& bornYAnim.IsSuspend()
				&& AnimType!=AnimationType.Dead;
		}

	}

	/// <summary>
	/// A staged dragon breath made of three flame pieces. Each stage of dispAnim chooses which
	/// pieces are updated and drawn.
	/// </summary>
	public class EffectDragonFlame : libdef, IDisposable
	{
		private FrameAnimation[] flameAnim_a = new FrameAnimation[3];
		private FrameAnimation[] flameAnim_b = new FrameAnimation[2];
		private FrameAnimation[] flameAnim_c = new FrameAnimation[2];
		private IntAnimation dispAnim;
		private float posX;
		public float X
		{
			get { return posX; }
			set { posX = value; }
		}
		private float posY;
		public float Y
		{
			get { return posY; }
			set { posY = value; }
		}
		private float posZ;
		public float Z
		{
			get { return posZ; }
			set { posZ = value; }
		}
		private bool isReverse;
		public bool IsReverse
		{
			get { return isReverse; }
			set { isReverse = value; }
		}
		
		public EffectDragonFlame()
		{
			string path;
			int adef = 3;
			bool bAsync = false;
			//火炎-弱
			path = "/Application/C/MonsterData/effect/dragonflame_a_first.png";
			flameAnim_a[0] = new FrameAnimation(path, 4, 4, 1, 2, false, bAsync);
			path = "/Application/C/MonsterData/effect/dragonflame_a_middle.png";
			// The middle and first pieces use adef (3) where the others use 2.
			flameAnim_a[1] = new FrameAnimation(path, 3, 3, 1, adef, false, bAsync);
			path = "/Application/C/MonsterData/effect/dragonflame_a_end.png";
			flameAnim_a[2] = new FrameAnimation(path, 3, 3, 1, 2, false, bAsync);
			//火炎-中
			path = "/Application/C/MonsterData/effect/dragonflame_b_first.png";
			flameAnim_b[0] = new FrameAnimation(path, 3, 3, 1, adef, false, bAsync);
			path = "/Application/C/MonsterData/effect/dragonflame_b_middle.png";
			flameAnim_b[1] = new FrameAnimation(path, 3, 3, 1, 2, false, bAsync);
			//火炎-強
			path = "/Application/C/MonsterData/effect/dragonflame_c_first.png";
			flameAnim_c[0] = new FrameAnimation(path, 3, 3, 1, adef, false, bAsync);
			path = "/Application/C/MonsterData/effect/dragonflame_c_middle.png";
			flameAnim_c[1] = new FrameAnimation(path, 4, 4, 1, 2, false, bAsync);
			
			// 効果表示アニメを無効に
			dispAnim = new IntAnimation(7, false);
			dispAnim.Suspend();
		}
		
		public void Dispose()
		{
			for (int i=0; i<flameAnim_a.Length; i++) {
				flameAnim_a[i].Dispose();
				flameAnim_a[i] = null;
			}
			for (int i=0; i<flameAnim_b.Length; i++) {
				flameAnim_b[i].Dispose();
				flameAnim_b[i] = null;
			}
			for (int i=0; i<flameAnim_c.Length; i++) {
				flameAnim_c[i].Dispose();
				flameAnim_c[i] = null;
			}
		}

		public void Update(float elapsedTime)
		{
			if (dispAnim.IsSuspend()) return;
			dispAnim.Process(elapsedTime);
			switch (dispAnim.GetNowValue()) {
			case 0:
				// 火炎放射（弱）
				flameAnim_a[0].Update(elapsedTime);
				break;
			case 1:
				// 火炎放射（弱）（中）
				flameAnim_a[1].Update(elapsedTime);
				flameAnim_b[0].Update(elapsedTime);
				break;
			case 2:
				// 火炎放射（弱）（中）（強）
				flameAnim_a[1].Update(elapsedTime);
				flameAnim_b[0].Update(elapsedTime);
				flameAnim_c[0].Update(elapsedTime);
				break;
			case 3:
				// 火炎放射（弱）（中）（強）
				flameAnim_a[1].Update(elapsedTime);
				flameAnim_b[1].Update(elapsedTime);
				flameAnim_c[1].Update(elapsedTime);
				break;
			case 4:
				// 火炎放射（弱）（中）（強）
				flameAnim_a[2].Update(elapsedTime);
				flameAnim_b[1].Update(elapsedTime);
				flameAnim_c[1].Update(elapsedTime);
				break;
			case 5:
				// 火炎放射（強）
				flameAnim_c[1].Update(elapsedTime);
				break;
			case 6:
				// 停止中
				break;
			}
			// The effect suspends itself at the end, and DungeonMonster reads this through
			// IsSuspend to know when the dragon may walk again.
			if (dispAnim.IsEndAnimation()) dispAnim.Suspend();
		}
		
		public void Draw()
		{
			if (dispAnim.IsSuspend()) return;
			// The flame starts 100 units in front of the dragon, and each stronger piece sits 44
			// units further out. Facing left, for example, gives.
			float addX = IsReverse ? 100 : -100;
			flameAnim_a[0].X = flameAnim_a[1].X
				= flameAnim_a[2].X
				= X + addX;
			flameAnim_b[0].X = flameAnim_b[1].X = IsReverse ? X+addX + 44 : X+addX - 44;
			flameAnim_c[0].X = flameAnim_c[1].X =IsReverse ? X+addX + 88 : X+addX - 88;
			flameAnim_a[0].Y = flameAnim_a[1].Y
				= flameAnim_a[2].Y
				= Y;
			flameAnim_b[0].Y = flameAnim_b[1].Y = Y;
			flameAnim_c[0].Y = flameAnim_c[1].Y = Y;
			flameAnim_a[0].Z = flameAnim_a[1].Z
				= flameAnim_a[2].Z = Z;
			flameAnim_b[0].Z = flameAnim_b[1].Z = Z;
			flameAnim_c[0].Z = flameAnim_c[1].Z = Z;
			flameAnim_a[0].ReverseH(IsReverse);
			flameAnim_a[1].ReverseH(IsReverse);
			flameAnim_a[2].ReverseH(IsReverse);
			flameAnim_b[0].ReverseH(IsReverse);
			flameAnim_b[1].ReverseH(IsReverse);
			flameAnim_c[0].ReverseH(IsReverse);
			flameAnim_c[1].ReverseH(IsReverse);
			switch (dispAnim.GetNowValue()) {
			case 0:
				// 火炎放射（弱）
				flameAnim_a[0].Draw();
				break;
			case 1:
				// 火炎放射（弱）（中）
				flameAnim_a[1].Draw();
				flameAnim_b[0].Draw();
				break;
			case 2:
				// 火炎放射（弱）（中）（強）
				flameAnim_a[1].Draw();
				flameAnim_b[0].Draw();
				flameAnim_c[0].Draw();
				break;
			case 3:
				// 火炎放射（弱）（中）（強）
				flameAnim_a[1].Draw();
				flameAnim_b[1].Draw();
				flameAnim_c[1].Draw();
				break;
			case 4:
				// 火炎放射（弱）（中）（強）
				flameAnim_a[2].Draw();
				flameAnim_b[1].Draw();
				flameAnim_c[1].Draw();
				break;
			case 5:
				// 火炎放射（強）
				flameAnim_c[1].Draw();
				break;
			case 6:
				// 停止中
				break;
			}
		}
		
		// ドラゴンの攻撃-火炎放射の展開
		public void Begin()
		{
			// Begin restarts the stage timer and every flame piece, so calling it again during a
			// breath starts the breath over.
			dispAnim.Reset();
			dispAnim.Resume();
			dispAnim.SetFrame(0, 0, 4, -99999999);
			dispAnim.SetFrame(1, 1, 4, -99999999);
			dispAnim.SetFrame(2, 2, 9, -99999999);
			dispAnim.SetFrame(3, 4, 2, -99999999);
			dispAnim.SetFrame(4, 5, 2, -99999999);
			dispAnim.SetFrame(5, 6, 2, -99999999);
			dispAnim.SetFrame(6, 7, 0, -99999999);
			dispAnim.SetForward();
			flameAnim_a[0].Setup(2, false, false);
			flameAnim_a[1].Setup(2, false, false);
			flameAnim_a[2].Setup(2, false, false);
			flameAnim_b[0].Setup(2, false, false);
			flameAnim_b[1].Setup(2, false, false);
			flameAnim_c[0].Setup(2, false, false);
			flameAnim_c[1].Setup(2, false, false);
		}
		
		// 停止中かどうか
		public bool IsSuspend()
		{
			return dispAnim.IsSuspend();
		}

	}

}
