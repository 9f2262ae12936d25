/*
 * Short-lived effects for the puzzle board: a fading copy of a deleted block, a translucent copy
 * of a block gliding sideways, a nine-image clash flipbook, and an animated combo number. Each
 * effect is built once, then armed with Start or Begin, advanced by Update and rendered by Draw.
 * Update and Draw return at once while the effect is inactive. Update clears the active flag when
 * the animation ends, so the same object can be started again.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	//---------------------------------------------------------------
	// Puzzle Delete Effect
	//---------------------------------------------------------------
	public class PuzzleDeleteEffect : IDisposable
	{
		private Sprite2D sprite;

		private bool bDraw = false;

		public bool IsDraw
		{
			get
			{ return bDraw; }
			set{ }
		}

		private IntAnimation effectAnim = new IntAnimation(4, false);

		public PuzzleDeleteEffect()
		{
			//---------------------
			// Sprite Init
			//---------------------
			sprite = new Sprite2D("/Application/C/puzzleData/puz_block.png", PuzzleMain.asyncLoad);
			// Runs once the texture has loaded, which may be later when asyncLoad is set. The
			// sprite is shrunk to one board cell and the UV rectangle is narrowed to one block
			// image, so Start only has to move the rectangle's corner to the block type.
			sprite.SetOnLoadDelegate( delegate { 
				sprite.SetDefaultSize(); 
				sprite.Width = PuzzleBase.blockSize.X;
				sprite.Height = PuzzleBase.blockSize.Y;
				sprite.TextureUV.X = 0;
				sprite.TextureUV.Y = 0;
				sprite.TextureUV.Width = PuzzleBase.blockImgSize.X;
				sprite.TextureUV.Height = PuzzleBase.blockImgSize.Y;
			});
			sprite.X = 0;
			sprite.Y = 0;
			sprite.Z = PuzzleMain.Z_EFFECT_DELETE;
		}

		public virtual void Dispose()
		{
			sprite.Dispose();
			sprite = null;
		}

		public virtual void Draw()
		{
			if (!bDraw)
				return;
			sprite.Draw();
		}

		/// <summary>
		/// The animation's current value becomes the sprite alpha each tick, and the effect
		/// switches itself off when the animation ends.
		/// </summary>
		public void Update(float elapsedTime)
		{
			if (!bDraw)
				return;
			effectAnim.Process(elapsedTime);
			sprite.A = (byte)effectAnim.GetNowValue();
			if (effectAnim.IsEndAnimation())
				bDraw = false;
		}

		public void Start(BlockType blockType, float x, float y)
		{
			bDraw = true;
			sprite.X = x;
			sprite.Y = y;
			sprite.TextureUV.X = BlockSprite.GetTextureU(blockType);
			sprite.TextureUV.Y = BlockSprite.GetTextureV(blockType);
			// The keyframes are rebuilt on every start. The alpha runs 128, 64, 96 and ends at 0,
			// so the copy dims, brightens again and vanishes.
			effectAnim.Reset();
			effectAnim.SetFrame(0u, 128, 6);
			effectAnim.SetFrame(1u, 64, 6);
			effectAnim.SetFrame(2u, 96, 6);
			effectAnim.SetFrame(3u, 0, 0);
			effectAnim.SetForward();
		}
	}
	//---------------------------------------------------------------
	// Puzzle Slide Effect
	//---------------------------------------------------------------
	public class PuzzleSlideEffect : IDisposable
	{
		private Sprite2D sprite;

		private bool bDraw = false;

		public bool IsDraw
		{
			get
			{ return bDraw; }
			set{ }
		}

		private Animation effectAnim = new Animation(2, true, false, -2);

		public PuzzleSlideEffect()
		{
			//---------------------
			// Sprite Init
			//---------------------
			sprite = new Sprite2D("/Application/C/puzzleData/puz_block.png", PuzzleMain.asyncLoad);
			sprite.SetOnLoadDelegate( delegate { 
				sprite.SetDefaultSize(); 
				sprite.Width = PuzzleBase.blockSize.X;
				sprite.Height = PuzzleBase.blockSize.Y;
				sprite.TextureUV.X = 0;
				sprite.TextureUV.Y = 0;
				sprite.TextureUV.Width = PuzzleBase.blockImgSize.X;
				sprite.TextureUV.Height = PuzzleBase.blockImgSize.Y;
			} );
			sprite.X = 0;
			sprite.Y = 0;
			sprite.Z = PuzzleMain.Z_EFFECT_SLIDE;
		}

		public virtual void Dispose()
		{
			sprite.Dispose();
			sprite = null;
		}

		/// <summary>
		/// Only X is animated and Y keeps the source row set in Start, so the slide is horizontal.
		/// </summary>
		public void Update(float elapsedTime)
		{
			if (!bDraw)
				return;
			effectAnim.Process(elapsedTime);
			sprite.X = effectAnim.GetNowValue();
			if (effectAnim.IsEndAnimation())
				bDraw = false;
		}

		public virtual void Draw()
		{
			if (!bDraw)
				return;
			sprite.Draw();
		}

		/// <summary>
		/// Places a copy of the source block at alpha 64 and animates X from src.X to dst.X. For
		/// example, src.X 100 and dst.X 160 make the copy glide 60 units right before it stops
		/// drawing. The image follows src.Type, so src must still hold the moving block's type when
		/// this is called.
		/// </summary>
		public void Start(PuzzleBlock src, PuzzleBlock dst)
		{
			bDraw = true;
			sprite.X = src.X;
			sprite.Y = src.Y;
			sprite.A = 64;
			Texture2D t = sprite.Material.Texture;
			sprite.TextureUV.X = BlockSprite.GetTextureU(src.Type);
			sprite.TextureUV.Y = BlockSprite.GetTextureV(src.Type);
			effectAnim.Reset();
			effectAnim.SetFrame(0u, src.X, 5, -2);
			effectAnim.SetFrame(1u, dst.X, 0);
			effectAnim.SetForward();
		}
	}
	//---------------------------------------------------------------
	// Block Clash Effect
	//---------------------------------------------------------------
	public class BlockClashEffect : IDisposable
	{
		/// <summary>
		/// Nine flipbook images at one shared position; Draw shows only the one the animation's
		/// current value selects.
		/// </summary>
		private Sprite2D[] sprite;

		private IntAnimation anim;

		private bool bEnable;

		public BlockClashEffect()
		{
			//---------------------
			// Sprite Init
			//---------------------
			sprite = new Sprite2D[9];
			for (int i = 0; i < 9; i++) {
				// Appending i + 1 gives Block_00001.png through Block_00009.png for i from 0 to 8.
				Sprite2D sp = new Sprite2D("/Application/C/puzzleData/Block_0000" + (i + 1) + ".png", PuzzleMain.asyncLoad);
				sp.SetOnLoadDelegate( delegate { sp.SetDefaultSize(); } );
				sp.X = 0;
				sp.Y = 0;
				sp.Z = PuzzleMain.Z_EFFECT_CLASH;
				sprite[i] = sp;
			}
			anim = new IntAnimation(9, false);
			bEnable = false;
		}

		public void Dispose()
		{
			for (int i = 0; i < 9; i++) {
				sprite[i].Dispose();
				sprite[i] = null;
			}
		}

		public void Update(float elapsedTime)
		{
			if (!bEnable)
				return;
			anim.Process(elapsedTime);
			if (anim.IsEndAnimation())
				bEnable = false;
		}

		public void Draw()
		{
			if (!bEnable)
				return;
			// Begin maps keyframe i to value i, so the current value is an index from 0 to 8 into
			// the sprite array.
			sprite[anim.GetNowValue()].Draw();
		}

		/// <summary>
		/// Moves all nine frames to (x, y) at scale 4 and gives keyframe i image i, each with the
		/// same length argument of 2. The effect stays enabled until Update sees the animation end.
		/// </summary>
		public void Begin(float x, float y)
		{
			Sprite2D[] array = sprite;
			foreach (Sprite2D sp in array) {
				sp.X = x;
				sp.Y = y;
				sp.Z = PuzzleMain.Z_EFFECT_CLASH;
				sp.ScaleX = (sp.ScaleY = 4);
			}
			anim.Reset();
			for (int i = 0; i < sprite.Length; i++) {
				anim.SetFrame((uint)i, i, 2);
			}
			bEnable = true;
		}
	}
	//---------------------------------------------------------------
	// Combo Effect
	//---------------------------------------------------------------

	public class ComboEffect : NumberLabel
	{
		public enum ComboAlign
		{
			Center = 0,
			Left = 1,
			Right = 2
		}

		/// <summary>
		/// drawDigit counts the digits shown, with leading zeros dropped and at least 1. ofsX holds
		/// each shown digit's resting offset from X. sizeAnim adds to the glyph size and posAnim to
		/// each digit's offset while a combo pops.
		/// </summary>
		private bool bDraw = false;
		private int drawDigit;
		private float[] ofsX;
		private EffectAnimation sizeAnim = new EffectAnimation(3, false);
		private Animation[] posAnim = new Animation[3];

		private ComboAlign align;

		public ComboAlign Align {
			get {
				return align;
			}
			set {
				align = value;
			}
		}

		private bool isUsual = false;

		/// <summary>
		/// Setting this also switches drawing on or off, and Update returns bDraw to this value
		/// after each pop, so a usual label stays visible between combos.
		/// </summary>
		public bool IsUsual {
			get {
				return isUsual;
			}
			set {
				isUsual = value;
				bDraw = value;
			}
		}

		public ComboEffect(FontSprite fontSprite, float x, float y) : base(fontSprite, 2, 0, x, y)
		{
			for (int i = 0; i < digitNum; i++) {
				posAnim[i] = new Animation(3, true, false, 0);
			}
			ofsX = new float[digitNum];
			IsUsual = false;
			Align = ComboAlign.Center;
		}

		public override int Num {
			get {
				return num;
			}
			// 数値のセット
			set {
				// Negative values clamp to 0. Text is padded with leading zeros up to digitNum,
				// and those zeros are taken off drawDigit. The shown digits get offsets centred on
				// X in steps of w - 8, where w is half the font size times ScaleX. With two
				// digits, size 40 and scale 1, w is 20 and the step is 12: 7 becomes "07" with one
				// digit at offset 0, while 12 gives offsets -6 and 6.
				num = value;
				if (num < 0) {
					num = 0;
				}
				drawDigit = digitNum;
				Text = num.ToString();
				for (int i = Text.Length; i < digitNum; i++) {
					Text = Text.Insert(0, "0");
				}
				bool bZero = true;
				for (int i = 0; i < digitNum; i++) {
					int a = int.Parse(Text[i] + "");
					if (a == 0 && bZero) {
						drawDigit--;
					} else {
						bZero = false;
					}
				}
				int c = Num.ToString().Length - 1;
				if (drawDigit == 0)
					drawDigit = 1;
				// Returns early when Num is assigned before the constructor has allocated ofsX.
				if (ofsX == null)
					return;
				for (int i = digitNum - drawDigit; i < digitNum; i++) {
					int w = fontSprite.FontSize / 2;
					w = (int)(w * ScaleX);
					float o1 = w - 8;
					ofsX[i] = -(o1 / 2 * c) + (i - (digitNum - drawDigit)) * o1;
				}
			}
		}

		public override void Update(float elapsedTime)
		{
			if (!bDraw)
				return;
			sizeAnim.Process(elapsedTime);
			for (int i = 0; i < digitNum; i++) {
				posAnim[i].Process(elapsedTime);
			}
			if (sizeAnim.IsEndAnimation())
				bDraw = IsUsual;
		}

		public override void Draw()
		{
			if (!bDraw)
				return;
			fontSprite.Z = Z;
			for (int i = digitNum - drawDigit; i < digitNum; i++) {
				int w = fontSprite.FontSize / 2;
				w = (int)(w * ScaleX);
				// Each digit sits at its resting offset plus its animated offset. Right or Left
				// alignment shifts the whole group by half a glyph width per shown digit, and the
				// glyph grows by the size animation's value.
				float x = X + ofsX[i] + posAnim[i].GetNowValue();
				float y = Y;
				if (Align == ComboAlign.Right) {
					x -= drawDigit * (w / 2);
				} else if (Align == ComboAlign.Left) {
					x += drawDigit * (w / 2);
				}
				fontSprite.Color = Color;
				fontSprite.SetDrawInfo(x, y, w + sizeAnim.GetNowValue(), w + sizeAnim.GetNowValue());
				fontSprite.Draw(Text[i]);
			}
		}

		public void Start(int num, int frame)
		{
			Start(num, X, Y, frame);
		}

		/// <summary>
		/// Num is set first because the loop below uses the drawDigit and ofsX it recomputes. The
		/// extra glyph size rises from 0 to w and back, with frame/2 as the length of each half.
		/// Each digit moves to its place in a wider layout with step 2w - 20 and back; to2
		/// subtracts ofsX so the move is relative to the resting place. With w 20 and the value 12,
		/// resting offsets -6 and 6 widen to -10 and 10, a shift of 4 each way.
		/// </summary>
		public void Start(int num, float x, float y, int frame)
		{
			bDraw = true;
			Num = num;
			X = x;
			Y = y;
			int w = fontSprite.FontSize / 2;
			w = (int)(w * ScaleX);
			sizeAnim.Reset();
			sizeAnim.SetFrame(0u, 0f, frame / 2);
			sizeAnim.SetFrame(1u, w, frame / 2);
			sizeAnim.SetFrame(2u, 0f, 0);
			sizeAnim.SetForward();
			int c = Num.ToString().Length - 1;
			for (int i = digitNum - drawDigit; i < digitNum; i++) {
				float o1 = w - 8;
				float o2 = w * 2 - 20;
				float to1 = -(o1 / 2 * c) + (i - (digitNum - drawDigit)) * o1;
				float to2 = -(o2 / 2 * c) + (i - (digitNum - drawDigit)) * o2;
				to2 -= ofsX[i];
				posAnim[i].Reset();
				posAnim[i].SetFrame(0u, 0f, frame / 2);
				posAnim[i].SetFrame(1u, to2, frame / 2);
				posAnim[i].SetFrame(2u, 0f, 0);
				posAnim[i].SetForward();
			}
		}

		/// <summary>
		/// Replaces a running pop with zero-valued keyframes, so size and offsets drop straight
		/// back to rest. Update then sets bDraw to IsUsual when this short run ends.
		/// </summary>
		public void Stop()
		{			
			sizeAnim.Reset();
			sizeAnim.SetFrame(0u, 0f, 1);
			sizeAnim.SetFrame(1u, 0f, 1);
			sizeAnim.SetFrame(2u, 0f, 0);
			sizeAnim.SetForward();
			for (int i = 0; i < digitNum; i++) {
				posAnim[i].Reset();
				posAnim[i].SetFrame(0u, 0f, 1);
				posAnim[i].SetFrame(1u, 0f, 1);
				posAnim[i].SetFrame(2u, 0f, 0);
				posAnim[i].SetForward();
			}
		}
	}
}
