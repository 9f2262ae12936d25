/*
 * Represents one puzzle block. It keeps the block's grid info (position, type, state), a sprite, a
 * set of overlay effects and several frame animations. The owning column calls Update once per
 * frame to advance the animations, then Draw to render the sprite and overlays. A fall is started
 * by MoveTo, and Move is then called each frame until it returns true. BeginShake puts the block
 * in DropWait, and Update itself calls MoveTo once the shake has run out. Type changes are
 * deferred: ChangeType stores NextType, and Update assigns it to Type after a short wait. Parent
 * must be set before any method that walks Parent.Parent is called.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public class PuzzleBlock : IDisposable
	{
		private BlockSprite			sprite;
		private BlockInfo			info;
		private MonsterType			monsterType;
		/// <summary>
		/// Start of the current fall; only MoveTo writes it.
		/// </summary>
		private Vector2				srcPos = new Vector2(0.0f, 0.0f);
		/// <summary>
		/// Target of a fall. BeginShake stores only Y here, and Update later passes that Y to
		/// MoveTo.
		/// </summary>
		private Vector2				dstPos = new Vector2(0.0f, 0.0f);
		/// <summary>
		/// Extra drawing offset that Draw adds to the sprite position; the shake writes its X.
		/// </summary>
		private Vector2				ofs = new Vector2(0.0f, 0.0f);
		private Animation			moveAnim;
		/// <summary>
		/// Brightness keyframes used on the sprite while the block is in the Wait state.
		/// </summary>
		private IntAnimation		waitAnim;
		/// <summary>
		/// Times the DropWait phase. Its values are never drawn; only its end or suspension is
		/// checked.
		/// </summary>
		private Animation			shakeAnim;
		/// <summary>
		/// Produces the visible sideways jitter that is written to OffsetX.
		/// </summary>
		private Animation			shakeAnim2;
		/// <summary>
		/// Delay before shakeAnim2 starts, so that neighbouring blocks do not jitter in step.
		/// </summary>
		private Animation			shakeWaitAnim;
		/// <summary>
		/// Scale offset added to 1.0 for the sprite and for the nutrient, target and training
		/// overlays.
		/// </summary>
		private Animation			scaleAnim;
		/// <summary>
		/// Counts down to the moment Update replaces Type with NextType.
		/// </summary>
		private Animation			changeWaitAnim;
		private BlockBlinkEffect	nutrientEffect;
		private BlockTwinkleEffect[]	twinkleEffect = new BlockTwinkleEffect[2];
		private BlockBlinkEffect[]	nutrientScaleEffect = new BlockBlinkEffect[2];
		private BlockClashEffect	clashEffect;
		private BlockChangeEffect	changeEffect;
		private BlockBlinkEffect	deleteEffect;
		private BlockUnionEffect	unionEffect;
		private BlockBlinkEffect	targetEffect;
		private BlockBlinkEffect	frameEffect;
		private Sprite2D			pickSp;
		private Animation			pickAnim;
		/// <summary>
		/// Brightness fade between 48 and 128, run whenever Enable changes.
		/// </summary>
		private IntAnimation		enableAnim;
		private PuzzleColumn		parent;
		private bool				visible;
		private bool				isChange;
		private BlockType			nextType;
		private bool				touchable;
		private bool				slidable;
		private bool				clashable;
		private bool				droppable;
		private bool				istarget;

		public PuzzleColumn Parent {
			get {
				return parent;
			}
			set {
				parent = value;
			}
		}

		public bool	Visible {
			get {
				return visible;
			}
			set {
				visible = value;
			}
		}

		public bool IsChange {
			get {
				return isChange;
			}
			set {
				isChange = value;
			}
		}

		public bool	bSearch = false;
		public bool	bSlide = false;

		public Vector2 Pos {
			get {
				return info.pos;
			}
		}

		/// <summary>
		/// The setter keeps the sprite in step, although Draw rewrites sprite.X with the offsets
		/// added before drawing.
		/// </summary>
		public float X {
			get {
				return info.pos.X;
			}
			set {
				info.pos.X = value;
				sprite.X = info.pos.X;
			}
		}

		public float Y {
			get {
				return info.pos.Y;
			}
			set {
				info.pos.Y = value;
				sprite.Y = info.pos.Y;
			}
		}

		public float Z {
			get {
				return sprite.Z;
			}
			set {
				sprite.Z = value;
			}
		}

		/// <summary>
		/// The size comes from the sprite, which sets its default size once its texture has loaded.
		/// </summary>
		public float Width {
			get {
				return sprite.Width;
			}
			set {
			}
		}

		public float Height {
			get {
				return sprite.Height;
			}
			set {
			}
		}

		public BlockStat Stat {
			get {
				return info.stat;
			}
			set {
				info.stat = value;

				if(info.stat == BlockStat.Drop ||
				   info.stat == BlockStat.None)
				{
					// 通常状態ならばオフセットをクリアしておく
					OffsetX = 0.0f;
				}
			}
		}

		/// <summary>
		/// Assigning a type also resets NextType, so no pending change survives. The texture
		/// refresh is skipped while the block is in Wait.
		/// </summary>
		public BlockType Type {
			get {
				return info.type;
			}
			set {
				info.type = value;
				monsterType = MonsterDef.BlockTypeToMonsterType(info.type);
				SetTexture(info.type);
				NextType = info.type;
			}
		}

		public BlockType NextType {
			get {
				return nextType;
			}
			set {
				nextType = value;
			}
		}

		/// <summary>
		/// A preview block: Draw shows it dark at 48, and both HitTest and IsDelete reject it.
		/// </summary>
		public bool IsNext {
			get {
				return info.isNext;
			}
			set {
				info.isNext = value;
				SetTexture(info.type);
			}
		}

		public int Index_X
		{
			get {
				return info.x;
			}
			set {
				info.x = value;
			}
		}

		public int Index_Y
		{
			get {
				return info.y;
			}
			set {
				info.y = value;
			}
		}

		public float OffsetX {
			get {
				return ofs.X;
			}
			set {
				ofs.X = value;
			}
		}

		public float OffsetY {
			get {
				return ofs.Y;
			}
			set {
				ofs.Y = value;
			}
		}

		// 目標の座標
		public Vector2 DstPos {
			get {
				return dstPos;
			}
		}

		public float DstPosX {
			get {
				return dstPos.X;
			}
			set {
				dstPos.X = value;
			}
		}

		public float DstPosY {
			get {
				return dstPos.Y;
			}
			set {
				dstPos.Y = value;
			}
		}

		private bool	enable = false;
		/// <summary>
		/// The fade only restarts on a real change. Going to true runs the brightness from 48 to
		/// 128 over 15 frames; going to false runs it the other way. Because the constructor sets
		/// this from false to true, a new block fades in. Once the fade is suspended, Draw uses a
		/// fixed 48 for disabled blocks.
		/// </summary>
		public bool		Enable {
			get {
				return enable;
			}
			set {
				if(enable != value)
				{
					enable = value;
					// 点滅開始
					enableAnim.Resume();
					enableAnim.Reset();
					if(enable)
					{
						enableAnim.SetFrame(0, 48, 15);
						enableAnim.SetFrame(1, 128, 15);
					} else {
						enableAnim.SetFrame(0, 128, 15);
						enableAnim.SetFrame(1, 48, 15);
					}
				}
			}
		}

		public bool Touchable {
			get {
				return touchable;
			}
			set {
				touchable = value;
			}
		}

		public bool Slidable {
			get {
				return slidable;
			}
			set {
				slidable = value;
			}
		}

		public bool Clashable {
			get {
				return clashable;
			}
			set {
				clashable = value;
			}
		}

		public bool Droppable {
			get {
				return droppable;
			}
			set {
				droppable = value;
			}
		}

		private bool	isNutrient = false;
		/// <summary>
		/// Turning this on restarts the blink and both twinkles; turning it off stops them.
		/// </summary>
		public bool		IsNutrient {
			get {
				return isNutrient;
			}
			set {
				isNutrient = value;
				if(isNutrient)
				{
					BeginNutrientEffect();
				} else {
					StopNutrientEffect();
				}
			}
		}

		public bool		IsTarget {
			get {
				return istarget;
			}
			set {
				istarget = value;
			}
		}

		private bool	isTraining = false;
		/// <summary>
		/// Starts the frame blink at the current X, Y with a 15-frame looping interval.
		/// </summary>
		public bool		IsTraining {
			get {
				return isTraining;
			}
			set {
				isTraining = value;
				if(isTraining)
				{
					frameEffect.Start(X, Y, 15, true);
				} else {
					frameEffect.Stop();
				}
			}
		}

		/// <summary>
		/// Shared by every block; it chooses which of the two probability rules CalcNutrient uses.
		/// </summary>
		private static bool useNutrient = true;
		public static bool UseNutrient {
			get {
				return useNutrient;
			}
			set {
				useNutrient = value;
			}
		}

		/// <summary>
		/// Base length of a shake; BeginShake divides it by 8 before building the keyframes.
		/// </summary>
		public static int ShakeFrame = 32;
		/// <summary>
		/// Shared stagger for shake start delays. Each shake adds 3 and wraps it modulo 10, giving
		/// delays of 0, 3, 6, 9, 2, 5 and so on.
		/// </summary>
		private static int shakeDelay = 0;

		/// <summary>
		/// Returns false for Clay, Moss, Element and touch monsters. For any other type it returns
		/// false as soon as the main scene's count of one listed prey type reaches the amount
		/// CalcNeedPreyOn requires; entries of -1 are skipped. It returns true when no prey type
		/// qualifies.
		/// </summary>
		public bool IsSilhouette()
		{
			if(Type == BlockType.Clay)	return false;
			if(Type == BlockType.Moss)	return false;
			if(Type == BlockType.Element)	return false;
			if(IsTouchMonster(Type))	return false;
			int[] preyOnArray = MonsterDef.preyOnTypeList[(int)monsterType];
			int count = preyOnArray.Length;
			for(int i = 0; i < count; i++)
			{
				MonsterType preyonMonster = (MonsterType)preyOnArray[i];
				if((int)preyonMonster == -1)
				{
					continue;
				}
				if(GetPuzzleMain().GetMonsterCount(preyonMonster) >= MonsterDef.CalcNeedPreyOn(monsterType))
				{
					return false;
				}
			}
			return true;
		}

		private void SetTexture(BlockType type)
		{
			// The texture is frozen during Wait, and Draw also hides the sprite then unless the
			// type is Dragon.
			if(Stat == BlockStat.Wait)	return;
			sprite.SetTextureUV(type);
		}

		/// <summary>
		/// Builds the sprite first, because the Type setter writes its texture. With async loading
		/// the size is only known inside the load delegate. The pickaxe pivot is set to its full
		/// width and height, so it rotates about its bottom-right corner. The optional animations
		/// start suspended.
		/// </summary>
		public PuzzleBlock(BlockType type, float x, float y)
		{
			info = new BlockInfo(type, x, y);

			sprite = new BlockSprite(
				new Material("/Application/C/puzzleData/puz_block.png", PuzzleMain.asyncLoad),
				1.0f, PuzzleMain.asyncLoad, BLEND_MODE.MUL);

			sprite.SetOnLoadDelegate(delegate() {
				sprite.SetDefaultSize();
			} );
			sprite.X = info.pos.X;
			sprite.Y = info.pos.Y;
			Type = type;
			moveAnim = new Animation(2, true);
			waitAnim = new IntAnimation(4, false);
			shakeAnim = new Animation(20, true);
			shakeAnim2 = new Animation(20, true, true);
			shakeAnim2.Suspend();
			shakeWaitAnim = new Animation(2, true);
			shakeWaitAnim.Suspend();
			scaleAnim = new Animation(4, true);
			changeWaitAnim = new Animation(2, true);
			changeWaitAnim.Suspend();

			nutrientEffect = new BlockBlinkEffect("puz_block_nutrient");
			nutrientEffect.Min = 64;
			twinkleEffect[0] = new BlockTwinkleEffect();
			twinkleEffect[1] = new BlockTwinkleEffect();
			nutrientScaleEffect[0] = new BlockBlinkEffect("puz_block_nutrient");
			nutrientScaleEffect[0].Min = 128;
			nutrientScaleEffect[0].IsScale = true;
			nutrientScaleEffect[1] = new BlockBlinkEffect("puz_block_nutrient");
			nutrientScaleEffect[1].Min = 128;
			nutrientScaleEffect[1].IsScale = true;
			clashEffect = new BlockClashEffect();
			changeEffect = new BlockChangeEffect();
			frameEffect = new BlockBlinkEffect("puz_block_training");
			frameEffect.B = 0;
			deleteEffect = new BlockBlinkEffect("puz_blockmask");
			deleteEffect.IsScale = true;
			unionEffect = new BlockUnionEffect();
			targetEffect = new BlockBlinkEffect("puz_block_target");
			targetEffect.Min = 32;

			pickSp = new Sprite2D("/Application/C/puzzleData/pickel.png", PuzzleMain.asyncLoad);
			pickSp.SetOnLoadDelegate(delegate() {
				pickSp.SetDefaultSize();
				pickSp.CenterX = pickSp.Width;
				pickSp.CenterY = pickSp.Height;
			} );
			pickAnim = new Animation(4, false);
			pickAnim.Suspend();

			enableAnim = new IntAnimation(2, false);
			enableAnim.Suspend();

			// enable is still false here, so this starts the fade-in from 48.
			Enable = true;
			Visible = true;
			Touchable = true;
			Slidable = true;
			Clashable = true;
			Droppable = true;
		}

		/// <summary>
		/// Releases the sprite, the effects and the pickaxe sprite and clears their references.
		/// Update and Draw use these objects, so they cannot run on the block afterwards.
		/// </summary>
		public void Dispose()
		{
			sprite.Dispose();
			sprite = null;
			nutrientEffect.Dispose();
			nutrientEffect = null;
			twinkleEffect[0].Dispose();
			twinkleEffect[0] = null;
			twinkleEffect[1].Dispose();
			twinkleEffect[1] = null;
			nutrientScaleEffect[0].Dispose();
			nutrientScaleEffect[0] = null;
			nutrientScaleEffect[1].Dispose();
			nutrientScaleEffect[1] = null;
			clashEffect.Dispose();
			clashEffect = null;
			changeEffect.Dispose();
			changeEffect = null;
			deleteEffect.Dispose();
			deleteEffect = null;
			unionEffect.Dispose();
			unionEffect = null;
			targetEffect.Dispose();
			targetEffect = null;
			frameEffect.Dispose();
			frameEffect = null;
			pickSp.Dispose();
			pickSp = null;
		}

		/// <summary>
		/// Advances every animation by elapsedTime. Once shakeWaitAnim's delay has run, shakeAnim2
		/// resumes. A finished scaleAnim clears IsChange, and a finished changeWaitAnim commits
		/// NextType. The per-frame overlays only advance when their flag is set and the block is
		/// not being deleted.
		/// </summary>
		public void Update(float elapsedTime)
		{
			SetTexture(Type);
			shakeAnim.Process(elapsedTime);
			scaleAnim.Process(elapsedTime);
			if(!shakeWaitAnim.IsSuspend())
			{
				shakeWaitAnim.Process(elapsedTime);
				if(shakeWaitAnim.IsEndAnimation())
				{
					shakeWaitAnim.Suspend();
					shakeAnim2.Resume();
				}
			}
			if(!shakeAnim2.IsSuspend())	shakeAnim2.Process(elapsedTime);
			if(scaleAnim.IsEndAnimation())	IsChange = false;
			if(!changeWaitAnim.IsSuspend())
			{
				changeWaitAnim.Process(elapsedTime);
				if(changeWaitAnim.IsEndAnimation())
				{
					Type = NextType;
					changeWaitAnim.Suspend();
				}
			}
			if(!shakeAnim2.IsSuspend())	OffsetX = shakeAnim2.GetNowValue();
			sprite.ScaleX = sprite.ScaleY = 1.0f + scaleAnim.GetNowValue();
			// A block in DropWait starts its fall once the shake timer has ended or been stopped.
			// A block that is not Droppable stays in DropWait and is checked again each frame.
			if((shakeAnim.IsEndAnimation() || shakeAnim.IsSuspend()) && Stat == BlockStat.DropWait)
			{
				if(Droppable)
				{
					OffsetX = 0.0f;
					MoveTo(dstPos.Y);
					shakeWaitAnim.Suspend();
					shakeAnim2.Suspend();
				}
			}

			if(IsNutrient && Stat != BlockStat.Delete)
			{
				nutrientEffect.Update(elapsedTime);
				nutrientEffect.ScaleX = nutrientEffect.ScaleY = 1.0f + scaleAnim.GetNowValue();
				twinkleEffect[0].Update(elapsedTime);
				twinkleEffect[1].Update(elapsedTime);
			}
			if(nutrientScaleEffect[0].IsDraw)
			{
				nutrientScaleEffect[0].Update(elapsedTime);
			}
			if(nutrientScaleEffect[1].IsDraw)
			{
				nutrientScaleEffect[1].Update(elapsedTime);
			}
			if(IsTarget && Stat != BlockStat.Delete)
			{
				targetEffect.Update(elapsedTime);
				targetEffect.ScaleX = targetEffect.ScaleY = 1.0f + scaleAnim.GetNowValue();
			}
			if(IsTraining && Stat != BlockStat.Delete)
			{
				frameEffect.Update(elapsedTime);
				frameEffect.ScaleX = frameEffect.ScaleY = 1.0f + scaleAnim.GetNowValue();
			}
			clashEffect.Update(elapsedTime);
			changeEffect.Update(elapsedTime);
			deleteEffect.Update(elapsedTime);
			unionEffect.Update(elapsedTime);
			// One-shot animations suspend themselves when they end; Draw tests suspension to
			// decide whether to use them.
			if(!enableAnim.IsSuspend())
			{
				enableAnim.Process(elapsedTime);
				if(enableAnim.IsEndAnimation())	enableAnim.Suspend();
			}
			if(!pickAnim.IsSuspend())
			{
				pickAnim.Process(elapsedTime);
				if(pickAnim.IsEndAnimation())	pickAnim.Suspend();
			}
		}

		/// <summary>
		/// Brightness priority is as follows. A running enable fade wins for non-preview blocks.
		/// Otherwise a disabled or preview block gets a fixed 48. Otherwise a waiting block takes
		/// its brightness from waitAnim, for the sprite only. The overlays sit at small negative Z
		/// offsets from the sprite, while the nutrient scale effects and the pickaxe use fixed Z
		/// values.
		/// </summary>
		public void Draw(float offsetX = 0.0f)
		{
			if(!Visible)	return;
			sprite.R = sprite.G = sprite.B = (byte)128;
			nutrientEffect.R = nutrientEffect.G = nutrientEffect.B = (byte)128;
			twinkleEffect[0].R = twinkleEffect[0].G = twinkleEffect[0].B = (byte)128;
			twinkleEffect[1].R = twinkleEffect[1].G = twinkleEffect[1].B = (byte)128;
			targetEffect.R = targetEffect.G = targetEffect.B = (byte)128;
			if(!enableAnim.IsSuspend() && !IsNext)
			{
				sprite.R = sprite.G = sprite.B = (byte)enableAnim.GetNowValue();
				nutrientEffect.R = nutrientEffect.G = nutrientEffect.B = (byte)enableAnim.GetNowValue();
				twinkleEffect[0].R = twinkleEffect[0].G = twinkleEffect[0].B = (byte)enableAnim.GetNowValue();
				twinkleEffect[1].R = twinkleEffect[1].G = twinkleEffect[1].B = (byte)enableAnim.GetNowValue();
				targetEffect.R = targetEffect.G = targetEffect.B = (byte)enableAnim.GetNowValue();
			} else if(!Enable || IsNext) {
				sprite.R = sprite.G = sprite.B = (byte)48;
				nutrientEffect.R = nutrientEffect.G = nutrientEffect.B = (byte)48;
				twinkleEffect[0].R = twinkleEffect[0].G = twinkleEffect[0].B = (byte)48;
				twinkleEffect[1].R = twinkleEffect[1].G = twinkleEffect[1].B = (byte)48;
				targetEffect.R = targetEffect.G = targetEffect.B = (byte)48;
			} else if(Stat == BlockStat.Wait) {
				sprite.R = sprite.G = sprite.B = (byte)waitAnim.GetNowValue();
			}
			// offsetX comes from the caller and is added on top of the block's own offset.
			sprite.X = X + OffsetX + offsetX;
			sprite.Y = Y + OffsetY;
			if(Stat != BlockStat.Wait || Type == BlockType.Dragon)	sprite.Draw();
			if(IsNutrient && Stat != BlockStat.Delete && Stat != BlockStat.Wait)
			{
				nutrientEffect.X = sprite.X;
				nutrientEffect.Y = sprite.Y;
				nutrientEffect.Z = sprite.Z - 0.4f;
				nutrientEffect.Draw();
				twinkleEffect[0].X = sprite.X;
				twinkleEffect[0].Y = sprite.Y;
				twinkleEffect[0].Z = nutrientEffect.Z - 0.4f;
				twinkleEffect[0].Draw();
				twinkleEffect[1].X = sprite.X;
				twinkleEffect[1].Y = sprite.Y;
				twinkleEffect[1].Z = nutrientEffect.Z - 0.4f;
				twinkleEffect[1].Draw();
			}
			if(nutrientScaleEffect[0].IsDraw)
			{
				nutrientScaleEffect[0].Z = 50.0f;
				nutrientScaleEffect[0].Draw();
			}
			if(nutrientScaleEffect[1].IsDraw)
			{
				nutrientScaleEffect[1].Z = 50.0f;
				nutrientScaleEffect[1].Draw();
			}
			if(IsTarget && Type != BlockType.Ojama && Stat != BlockStat.Delete && Stat != BlockStat.Wait)
			{
				targetEffect.X = sprite.X;
				targetEffect.Y = sprite.Y;
				targetEffect.Z = sprite.Z - 0.8f;
				targetEffect.Draw();
			}
			if(IsTraining && Stat != BlockStat.Delete && Stat != BlockStat.Wait)
			{
				frameEffect.X = sprite.X;
				frameEffect.Y = sprite.Y;
				frameEffect.Z = sprite.Z - 0.4f;
				frameEffect.Draw();
			}
			clashEffect.Draw();
			changeEffect.Z = Z - 0.6f;
			changeEffect.Draw();
			deleteEffect.X = sprite.X;
			deleteEffect.Y = sprite.Y;
			deleteEffect.Z = Z - 0.7f;
			if(!pickAnim.IsSuspend())
			{
				pickSp.AngleDeg = pickAnim.GetNowValue();
				pickSp.Z = 100.0f;
				pickSp.Draw();
			}
			unionEffect.Z = Z - 0.9f;
			unionEffect.Draw();
		}

		/// <summary>
		/// Frames for a fall equal the distance in blocks times the frames per block: 30, 20 or 10
		/// for dropSpeed 0, 1 or 2, and 5 otherwise. For example, a fall of 2 blocks at dropSpeed 1
		/// takes 40 frames. The result is truncated toward zero and is negative for upward moves.
		/// </summary>
		private static int CalcMoveFrame(float src, float dst)
		{
			float diff = (dst - src) / PuzzleBase.blockSize.Y;
			int t = 5;
			if(PuzzleBase.dropSpeed == 0)
			{
				t = 30;
			} else if(PuzzleBase.dropSpeed == 1)
			{
				t = 20;
			} else if(PuzzleBase.dropSpeed == 2)
			{
				t = 10;
			}
			diff *= t;
			return (int)diff;
		}

		/// <summary>
		/// X stays fixed and only Y is animated. Setting Stat to Drop also clears OffsetX through
		/// the Stat setter.
		/// </summary>
		public void MoveTo(float y)
		{
			int	frame = CalcMoveFrame(Y, y);
			srcPos.X = X;
			srcPos.Y = Y;
			dstPos.X = X;
			dstPos.Y = y;
			this.Stat = BlockStat.Drop;
			moveAnim.Reset();
			moveAnim.SetFrame(0, srcPos.Y, frame);
			moveAnim.SetFrame(1, dstPos.Y, 0);
			moveAnim.SetForward();
		}

		/// <summary>
		/// isEnd is read before Process, so the final Y is written first. The method therefore
		/// returns true, and resets Stat to None, on the call after the animation reaches its end.
		/// </summary>
		public bool Move(float elapsedTime)
		{
			bool isEnd = moveAnim.IsEndAnimation();
			moveAnim.Process(elapsedTime);
			Y = moveAnim.GetNowValue();
			if(isEnd)
			{
				Stat = BlockStat.None;
			}
			return isEnd;
		}

		public bool IsMove()
		{
			return (Stat == BlockStat.Drop);
		}

		/// <summary>
		/// Three equal segments of deleteWait frames each; a deleteWait of 10 gives 30 frames.
		/// </summary>
		public static int CalcWaitFrame()
		{
			return PuzzleBase.deleteWait * 3;
		}

		/// <summary>
		/// The brightness goes 128, 32, 128, 32, which blinks the block twice across the wait. The
		/// main scene is then told that a block has started waiting.
		/// </summary>
		public void BeginWait()
		{
			int	frame = CalcWaitFrame();
			Stat = BlockStat.Wait;
			waitAnim.SetFrame(0, 128, frame / 3);
			waitAnim.SetFrame(1, 32, frame / 3);
			waitAnim.SetFrame(2, 128, frame / 3);
			waitAnim.SetFrame(3, 32, 0);
			waitAnim.SetForward();
			GetPuzzleMain().HandleWaitBlock();
		}

		/// <summary>
		/// Uses the same read-before-process pattern as Move, but leaves Stat unchanged; the caller
		/// handles the end.
		/// </summary>
		public bool Wait(float elapsedTime)
		{
			bool isEnd = waitAnim.IsEndAnimation();
			waitAnim.Process(elapsedTime);
			return isEnd;
		}

		public bool IsWait()
		{
			return (Stat == BlockStat.Wait);
		}

		public bool IsShake()
		{
			return (Stat == BlockStat.DropWait);
		}

		/// <summary>
		/// A positive shakeIndex and shakeCount continue another block's shake from its position,
		/// as read with GetShakeIndex and GetShakeFrame. The main scene receives the total frames
		/// the block will be busy. For example, 32 shake frames plus a 40-frame fall plus a
		/// 30-frame wait gives 102.
		/// </summary>
		public void BeginShake(float dstY, int shakeIndex = 0, int shakeCount = 0)
		{
			Stat = BlockStat.DropWait;
			int frame = ShakeFrame / 8;
			BeginShakeAnim(frame);
			if(shakeIndex > 0)
			{
				shakeAnim.SetFrameIndex(shakeIndex);
				shakeAnim.SetFrameCount(shakeCount);
			}
			dstPos.Y = dstY;
			GetPuzzleMain().HandleShakeBlock(ShakeFrame + CalcMoveFrame(Y, dstY) + CalcWaitFrame());
		}

		public static void ResetShakeDelay()
		{
			shakeDelay = 0;
		}

		/// <summary>
		/// With the default ShakeFrame of 32, frame becomes 32 / 8 / 2 = 2. shakeAnim alternates
		/// between -6 and +6 for 2 frames per key, with half-length first and last keys, then
		/// settles at 0. shakeAnim2 alternates over 20 keys and starts after the staggered delay.
		/// </summary>
		private void BeginShakeAnim(int frame)
		{
			int	range = 6;
			frame /= 2;
			shakeAnim.Resume();
			shakeAnim.Reset();
			shakeAnim.SetFrame(0, 0.0f, frame / 2, 0);
			for(int i = 1; i < 19; i++)
			{
				shakeAnim.SetFrame((uint)i, (i % 2 == 1 ? -range : range), (i < 18 ? frame : frame / 2));
			}
			shakeAnim.SetFrame(19, 0.0f, 0, 0);
			shakeAnim.SetForward();

			shakeDelay %= 10;
			shakeWaitAnim.Resume();
			shakeWaitAnim.Reset();
			shakeWaitAnim.SetFrame(0, 0.0f, shakeDelay);
			shakeWaitAnim.SetFrame(1, 1.0f, 0);
			shakeAnim2.Reset();
			for(int i = 0; i < 20; i++)
			{
				shakeAnim2.SetFrame((uint)i, (i % 2 == 1 ? -range : range), frame);
			}
			shakeAnim2.SetForward();
			shakeDelay += 3;
		}

		public void StopShake()
		{
			shakeAnim.Reset();
			shakeAnim.Suspend();
			shakeWaitAnim.Suspend();
			shakeAnim2.Suspend();
		}

		/// <summary>
		/// This getter and SetShakeIndex, GetShakeFrame and SetShakeFrame expose the shake timer's
		/// position so that callers can align several blocks.
		/// </summary>
		public int GetShakeIndex()
		{
			return shakeAnim.GetFrameIndex();
		}

		public void SetShakeIndex(int index)
		{
			shakeAnim.SetFrameIndex(index);
		}

		public int GetShakeFrame()
		{
			return shakeAnim.GetFrameCount();
		}

		public void SetShakeFrame(int frame)
		{
			shakeAnim.SetFrameCount((int)frame);
		}

		/// <summary>
		/// The scale dips to 0.7 over 2 frames and returns to 1.0 over the next 2.
		/// </summary>
		public void BeginTouchAnim()
		{
			scaleAnim.Reset();
			scaleAnim.SetFrame(0, 0.0f, 2, 0);
			scaleAnim.SetFrame(1, -0.3f, 2, 0);
			scaleAnim.SetFrame(2, 0.0f, 0, 0);
			scaleAnim.SetFrame(3, 0.0f, 0, 0);
			scaleAnim.SetForward();
		}

		public void StopTouchAnim()
		{
			scaleAnim.Reset();
		}

		/// <summary>
		/// The block stays at full size for wait frames, then shrinks toward 0.1 and back; IsChange
		/// stays true until this scale animation ends. The type is swapped after wait + 2 frames.
		/// The sprite scale is applied at once, so the next Draw already matches.
		/// </summary>
		public void BeginChangeAnim(int wait = 0)
		{
			IsChange = true;
			scaleAnim.Reset();
			scaleAnim.SetFrame(0, 0.0f, wait, 0);
			scaleAnim.SetFrame(1, 0.0f, 0, 0);
			scaleAnim.SetFrame(2, -0.9f, 10, 2);
			scaleAnim.SetFrame(3, 0.0f, 0, 0);
			scaleAnim.SetForward();
			changeWaitAnim.Resume();
			changeWaitAnim.Reset();
			changeWaitAnim.SetFrame(0, 0.0f, wait + 2);
			changeWaitAnim.SetFrame(1, 1.0f, 0);
			changeWaitAnim.SetForward();
			sprite.ScaleX = sprite.ScaleY = 1.0f + scaleAnim.GetNowValue();
		}

		public void StopChangeAnim()
		{
			scaleAnim.Reset();
		}

		/// <summary>
		/// Tests a block-sized rectangle centred on the grid position, ignoring the draw offsets.
		/// Only settled blocks (Stat None) that are not previews can be hit.
		/// </summary>
		public bool HitTest(TouchStatus touchStat)
		{
			float l = info.pos.X - PuzzleBase.blockSize.X / 2;
			float t = info.pos.Y - PuzzleBase.blockSize.Y / 2;
			if(IsNext)	return false;
			if(Stat != BlockStat.None)	return false;
			if(libdef.g_Touch.touchRect((int)l, (int)t,(int) PuzzleBase.blockSize.X,(int) PuzzleBase.blockSize.Y, touchStat))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The count is built up by the column's left and right searches, which also fill the two
		/// lists.
		/// </summary>
		public int SearchHorz(List<PuzzleColumn> blockList, PuzzleColumn col, ref List<PuzzleBlock> vertList, ref List<PuzzleBlock> horzList, bool bRecursive = false)
		{
			int count = 0;
			col.LeftSearch(this, blockList, ref vertList, ref horzList, ref count, bRecursive);
			col.RightSearch(this, blockList, ref vertList, ref horzList, ref count, bRecursive);
			return count;
		}

		public int SearchVert(List<PuzzleColumn> blockList, PuzzleColumn col, ref List<PuzzleBlock> vertList, ref List<PuzzleBlock> horzList, bool bRecursive = false)
		{
			int count = 0;
			col.UpSearch(this, blockList, ref vertList, ref horzList, ref count, bRecursive);
			col.DownSearch(this, blockList, ref vertList, ref horzList, ref count, bRecursive);
			return count;
		}

		/// <summary>
		/// Waiting blocks are held back only when deleteWait is positive; with no wait they can be
		/// deleted at once.
		/// </summary>
		public bool IsDelete()
		{
			if(IsNext)	return false;
			if(PuzzleBase.deleteWait > 0 && IsWait())	return false;
			if(IsMove())	return false;
			return true;
		}

		/// <summary>
		/// Compares the pending types, so a block that is changing matches by its new type.
		/// </summary>
		public bool CompareTypeTo(PuzzleBlock block)
		{
			return (NextType == block.NextType);
		}

		public bool IsMonster()
		{
			return IsMonster(Type);
		}

		/// <summary>
		/// Every type except Clay and Ojama counts as a monster.
		/// </summary>
		public bool IsMonster(BlockType type)
		{
			return (type != BlockType.Clay && type != BlockType.Ojama);
		}

		public bool IsConnect()
		{
			if(Type == BlockType.Clay)	return false;
			if(Type == BlockType.Ojama)	return false;
			foreach(BlockType Type1 in PuzzleBase.touchBlockList)
			{
				if(Type == Type1)	return false;
			}
			return true;
		}

		public bool IsClash()
		{
			if(!Clashable)
				return false;
			if(PuzzleBase.touchOnlyBlock && Type != BlockType.Clay)
				return false;
			if(Type == BlockType.Ojama)
				return false;
			return true;
		}

		/// <summary>
		/// With slideOjamaBlock set, Ojama is touchable unless touchOnlyBlock restricts touches to
		/// Clay. Without it, Ojama is never touchable.
		/// </summary>
		public bool IsTouch()
		{
			if(!Touchable)
				return false;
			if(PuzzleBase.slideOjamaBlock)
			{
				if(PuzzleBase.touchOnlyBlock && Type != BlockType.Clay)
					return false;
			} else {
				if(PuzzleBase.touchOnlyBlock && Type != BlockType.Clay)
					return false;
				if(PuzzleBase.touchOnlyBlock && Type != BlockType.Clay && Type != BlockType.Ojama)
					return false;
				if(Type == BlockType.Ojama)
					return false;
			}
			return true;
		}

		public bool IsTouchMonster()
		{
			return IsTouchMonster(Type);
		}

		/// <summary>
		/// A touch monster is a monster type listed in touchBlockList, and only while
		/// delTouchMonster is on.
		/// </summary>
		public bool IsTouchMonster(BlockType _type)
		{
			if(!IsMonster(_type))	return false;
			if(!PuzzleBase.delTouchMonster)	return false;
			foreach(BlockType _type1 in PuzzleBase.touchBlockList)
			{
				if(_type == _type1)	return true;
			}
			return false;
		}

		/// <summary>
		/// Unless slideOjamaBlock is on, Clay and Ojama cannot slide.
		/// </summary>
		public bool IsSlide()
		{
			if(!Slidable)
				return false;
			if(!PuzzleBase.slideOjamaBlock)
			{
				if(Type == BlockType.Clay || Type == BlockType.Ojama)
					return false;
			}
			return true;
		}

		/// <summary>
		/// The local delete blink always starts. The column's parent also gets a delete effect, but
		/// only when there is no wait and the block is not already deleting.
		/// </summary>
		public void ShowEffect()
		{
			// 押されたブロックは即消去
			if(PuzzleBase.deleteWait == 0 && Stat != BlockStat.Delete)
			{
				Parent.Parent.BeginDeleteEffect(Type, X, Y);
			}
			deleteEffect.Start(X, Y, 10, false);
		}

		public void ChangeType(BlockType type, int wait = 0)
		{
			NextType = type;
			BeginChangeAnim(wait);
		}

		/// <summary>
		/// The cases are tried in order. First, if the prey table lists a higher type that is not
		/// in touchBlockList, the block changes to it. Otherwise Clay becomes the weakest block
		/// chosen by the column's parent, and Ojama becomes Clay. It returns false when no case
		/// applies.
		/// </summary>
		public bool ChangeHigherType(int wait = 0)
		{
			MonsterType preyType = MonsterDef.BlockTypeToMonsterType(this.Type);
			MonsterType higherType = (MonsterType)MonsterDef.preyTypeList[(int)preyType];
			if((int)higherType != -1 && !PuzzleBase.touchBlockList.Contains(MonsterDef.MonsterTypeToBlockType(higherType)))
			{
				ChangeType(MonsterDef.MonsterTypeToBlockType(higherType), wait);
				return true;
			} else if(this.Type == BlockType.Clay) {
				ChangeType(Parent.Parent.GetWeakestBlock(), wait);
				return true;
			} else if(this.Type == BlockType.Ojama) {
				ChangeType(BlockType.Clay, wait);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each twinkle is placed a quarter block away on a random diagonal, and the two are
		/// mirrored. With a 64-pixel block the offsets are ±16, and each twinkle gets a random
		/// start delay of 0 to 29.
		/// </summary>
		public void BeginNutrientEffect()
		{
			int x = (int)PuzzleBase.blockSize.X / 4 * (PuzzleBase.sRandom.GetI() % 2 == 0 ? 1 : -1);
			int y = (int)PuzzleBase.blockSize.Y / 4 * (PuzzleBase.sRandom.GetI() % 2 == 0 ? 1 : -1);
			nutrientEffect.Start(X, Y, 30, true);
			twinkleEffect[0].Start(X, Y, x, -y, PuzzleBase.sRandom.GetI() % 30);
			twinkleEffect[1].Start(X, Y, -x, y, PuzzleBase.sRandom.GetI() % 30);
		}

		public void StopNutrientEffect()
		{
			nutrientEffect.Stop();
			twinkleEffect[0].Stop();
			twinkleEffect[1].Stop();
		}

		public void BeginTargetEffect(int interval = 15)
		{
			IsTarget = true;
			targetEffect.Start(X, Y, interval, true);
		}

		public void StopTargetEffect()
		{
			IsTarget = false;
			targetEffect.Stop();
		}

		/// <summary>
		/// There are two slots: slot 1 is used when slot 0 is still drawing, so a third call
		/// overwrites slot 1.
		/// </summary>
		public void BeginNutrientScaleEffect(float scaleX, float scaleY)
		{
			int index = 0;
			if(nutrientScaleEffect[0].IsDraw)	index = 1;
			nutrientScaleEffect[index].ScaleBeginX = nutrientScaleEffect[index].ScaleBeginY = 1.0f;
			nutrientScaleEffect[index].ScaleFinishX = scaleX;
			nutrientScaleEffect[index].ScaleFinishY = scaleY;
			nutrientScaleEffect[index].Start(X, Y, 10, false);
		}

		public void BeginNutrientScaleEffect(Vector2 srcPos, Vector2 dstPos, float scaleX, float scaleY)
		{
			int index = 0;
			if(nutrientScaleEffect[0].IsDraw)	index = 1;
			nutrientScaleEffect[index].ScaleBeginX = nutrientScaleEffect[index].ScaleBeginY = 1.0f;
			nutrientScaleEffect[index].ScaleFinishX = scaleX;
			nutrientScaleEffect[index].ScaleFinishY = scaleY;
			nutrientScaleEffect[index].Start(srcPos, dstPos, 10);
		}

		/// <summary>
		/// The pickaxe is placed up and to the right of the block and swings from 45 to 55 degrees
		/// and then back to 0.
		/// </summary>
		public void BeginClashEffect(bool bPickel = true)
		{
			clashEffect.Begin(X, Y);
			if(bPickel)
			{
				pickAnim.Reset();
				pickAnim.Resume();
				pickAnim.SetFrame(0, 45.0f, 2);
				pickAnim.SetFrame(1, 55.0f, 1);
				pickAnim.SetFrame(2, 0.0f, 5);
				pickAnim.SetFrame(3, 0.0f, 0);
				pickAnim.SetForward();
				pickSp.X = X + 48;
				pickSp.Y = Y - 50;
				pickSp.AngleDeg = 45;
			}
		}

		public void BeginChangeEffect(Vector2 srcPos)
		{
			changeEffect.Start(srcPos, new Vector2(X, Y));
		}

		public void BeginUnionEffect(PuzzleBlock src, PuzzleBlock dst, int interval = 30)
		{
			unionEffect.Start(src, dst, interval);
		}

		/// <summary>
		/// Without UseNutrient, a monster becomes a nutrient block with a probability of
		/// nutrientRate percent; a rate of 20 accepts rolls of 80 to 99. With UseNutrient, the
		/// chance is 1 in the per-type rate. Clay and Ojama fail IsMonster before the modulo is
		/// evaluated.
		/// </summary>
		public void CalcNutrient()
		{
			if(!UseNutrient)
			{
				// 通常は一定確率で、栄養ブロックが含まれる
				if((PuzzleBase.sRandom.GetI() % 100) >= 100 - PuzzleBase.nutrientRate && IsMonster())
				{
					IsNutrient = true;
				}
			} else {
				int	rate = 0;
				switch(Type)
				{
				case BlockType.Moss:
				case BlockType.Element:
					rate = MonsterDef.nutrientRate[0];
					break;
				case BlockType.Insect:
					rate = MonsterDef.nutrientRate[1];
					break;
				case BlockType.Lizard:
				case BlockType.Lilith:
					rate = MonsterDef.nutrientRate[2];
					break;
				case BlockType.Demon:
				case BlockType.Golem:
				case BlockType.Lady:
					rate = MonsterDef.nutrientRate[3];
					break;
				case BlockType.Dragon:
					rate = MonsterDef.nutrientRate[4];
					break;
				}
				if(IsMonster() && (PuzzleBase.sRandom.GetI() % rate) == 0 && IsMonster())
				{
					IsNutrient = true;
				}
			}
		}

		/// <summary>
		/// Walks up two levels: from the column, to its parent, to that parent's owner.
		/// </summary>
		private PuzzleMain GetPuzzleMain()
		{
			return Parent.Parent.Parent;
		}

		private PuzzleBase GetPuzzleBase()
		{
			return Parent.Parent;
		}
	}
}
