/*
 * Plays a looping glow on a puzzle block with a two-frame sprite. Start sets the position and an
 * optional delay, and loads the first keyframes. Each Update moves through eight phases of X/Y
 * scale keyframes, with an alpha fade-in at the start of each cycle. Draw reads the current
 * animation values and picks the texture half for the phase. The effect loops until Stop hides it;
 * calling Start again restarts it from phase 0.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	// パズル用ブロック光り演出
	public class BlockTwinkleEffect : IDisposable
	{
		/// <summary>
		/// Gates both Update and Draw; Start sets it and Stop clears it.
		/// </summary>
		bool bDraw = false;
		private const string basePath = "/Application/C/puzzleData/";	// スプライト基準パス
		/// <summary>
		/// Indexes the Update switch, 0 to 7; phase 7 wraps back to 0.
		/// </summary>
		int phase;														// 動作ステータス
		Sprite2D sprite;												// パネルのスプライト
		Animation waitAnim = new Animation( 2, false, false, 0 );
		IntAnimation alphaAnim = new IntAnimation( 2, false, 0 );
		Animation scaleAnimX = new Animation( 2, true, false, 0 );		// スケールアニメX
		Animation scaleAnimY = new Animation( 2, true, false, 0 );		// スケールアニメY
		/// <summary>
		/// Multiplies every keyframe length, so at 1 the keyframes last 2, 4 or 6.
		/// </summary>
		int rate = 1;

		//----------------------------------------------------------
		// プロパティ
		//----------------------------------------------------------
		public float X
		{
			get; set;
		}
		public float Y
		{
			get; set;
		}
		public float Z
		{
			get; set;
		}
		public float ScaleX
		{
			get; set;
		}
		public float ScaleY
		{
			get; set;
		}
		public float OfsX
		{
			get; set;
		}
		public float OfsY
		{
			get; set;
		}
		public float ScaleBeginX
		{
			get{ return scaleBegin.X; }
			set{ scaleBegin.X = value; }
		}
		public float ScaleBeginY
		{
			get{ return scaleBegin.Y; }
			set{ scaleBegin.Y = value; }
		}
		public Vector2 ScaleBegin
		{
			get{ return scaleBegin; }
			set{ scaleBegin = value; }
		}
		public float ScaleFinishX
		{
			get{ return scaleFinish.X; }
			set{ scaleFinish.X = value; }
		}
		public float ScaleFinishY
		{
			get{ return scaleFinish.Y; }
			set{ scaleFinish.Y = value; }
		}
		public Vector2 ScaleFinish
		{
			get{ return scaleFinish; }
			set{ scaleFinish = value; }
		}
		public byte R
		{
			get; set;
		}
		public byte G
		{
			get; set;
		}
		public byte B
		{
			get; set;
		}
		private Vector2 scaleBegin;
		private Vector2 scaleFinish;

		public int Max
		{
			get; set;
		}
		public int Min
		{
			get; set;
		}
		public bool IsScale
		{
			get; set;
		}
		public bool IsDraw
		{
			get
			{
				return bDraw;
			}
			set
			{
			}
		}
		
		/// <summary>
		/// コンストラクター
		/// </summary>
		public BlockTwinkleEffect()
		{
			// 画像は左右反転してるので
			sprite = new Sprite2D(basePath + "puz_block_twinkle.png", PuzzleMain.asyncLoad);
			// The texture holds two frames side by side, so halving the UV and sprite width shows
			// one frame, and CenterX sets the pivot at its middle.
			sprite.SetOnLoadDelegate(() =>
				{
					sprite.SetDefaultSize();
					sprite.TextureUV.Width	/= 2;
					sprite.Width = sprite.TextureUV.Width;
					sprite.CenterX = sprite.Width / 2;
				});
			sprite.X = 0f;
			sprite.Y = 0f;
			ScaleX = ScaleY = 1.0f;
			// Default tint and alpha ceiling; Draw copies R, G and B to the sprite each frame.
			R = G = B = 128;
			ScaleBeginX = ScaleBeginY = 1f;
			ScaleFinishX = ScaleFinishY = 1f;
			Min = 16;
			Max= 128;
		}
		
		/// <summary>
		/// デストラクター
		/// </summary>
		public virtual void Dispose()
		{
			// Once disposed, sprite is null, so Start and Draw must not be called again.
			sprite.Dispose();
			sprite = null;
		}

		/// <summary>
		/// パネルの更新処理
		/// </summary>
		public void Update( float elapsedTime )
		{
			if ( !bDraw ){
				return;
			}
			// Stepped without elapsedTime; until it ends, no phase runs and Draw renders nothing,
			// which keeps the effect hidden for Start's delay.
			waitAnim.Process();
			if ( waitAnim.IsEndAnimation() == false ){
				return;
			}
			switch ( phase ){
			case 0:			// 画像が広がったあと
				alphaAnim.Process( elapsedTime );
				scaleAnimX.Process( elapsedTime );
				scaleAnimY.Process( elapsedTime );
				// Phase 0 ends when the fade-in and the growth from 0.01 to 1.59 on both axes have
				// all finished; then both axes shrink back from 1.59 to 1.
				if ( alphaAnim.IsEndAnimation() &&
					scaleAnimX.IsEndAnimation() &&
					scaleAnimY.IsEndAnimation() ){
					scaleAnimX.Reset();
					scaleAnimX.SetFrame( 0, 1.59f, 2*rate );
					scaleAnimX.SetFrame( 1, 1f, 0 );
					scaleAnimY.Reset();
					scaleAnimY.SetFrame( 0, 1.59f, 2*rate );
					scaleAnimY.SetFrame( 1, 1f, 0 );
					phase++;
				}
				break;
			case 1:			// 光りの回りが暗くなり、変形する
				scaleAnimX.Process( elapsedTime );
				scaleAnimY.Process( elapsedTime );
				if ( scaleAnimX.IsEndAnimation() &&
					scaleAnimY.IsEndAnimation() ){
					// Only Y is reloaded, so X stays at its last value of 1 during phase 2.
					scaleAnimY.Reset();
					scaleAnimY.SetFrame( 0, 1f, 4*rate );
					scaleAnimY.SetFrame( 1, 1.86f, 0 );
					phase++;
				}
				break;
			case 2:			// 光りの回りが暗くなり、変形する
				scaleAnimY.Process( elapsedTime );
				if ( scaleAnimY.IsEndAnimation() ){
					// Y falls from 1.86 to 1.21 while X is not stepped.
					scaleAnimY.Reset();
					scaleAnimY.SetFrame( 0, 1.86f, 4*rate );
					scaleAnimY.SetFrame( 1, 1.21f, 0 );
					phase++;
				}
				break;
			case 3:
				scaleAnimY.Process( elapsedTime );
				if ( scaleAnimY.IsEndAnimation() ){
					// Both axes move at once: X widens from 1 to 1.64 while Y settles from 1.21 to
					// 1.
					scaleAnimX.Reset();
					scaleAnimX.SetFrame( 0, 1f, 4*rate );
					scaleAnimX.SetFrame( 1, 1.64f, 0 );
					scaleAnimY.Reset();
					scaleAnimY.SetFrame( 0, 1.21f, 4*rate );
					scaleAnimY.SetFrame( 1, 1f, 0 );
					phase++;
				}
				break;
			case 4:
				scaleAnimX.Process( elapsedTime );
				scaleAnimY.Process( elapsedTime );
				if ( scaleAnimX.IsEndAnimation() &&
					scaleAnimY.IsEndAnimation() ){
					// X falls from 1.64 to 1.31 and then, in phase 6, to 1, while Y stays at 1.
					scaleAnimX.Reset();
					scaleAnimX.SetFrame( 0, 1.64f, 4*rate );
					scaleAnimX.SetFrame( 1, 1.31f, 0 );
					phase++;
				}
				break;
			case 5:
				scaleAnimX.Process( elapsedTime );
				if ( scaleAnimX.IsEndAnimation() ){
					scaleAnimX.Reset();
					scaleAnimX.SetFrame( 0, 1.31f, 4*rate );
					scaleAnimX.SetFrame( 1, 1f, 0 );
					phase++;
				}
				break;
			case 6:
				scaleAnimX.Process( elapsedTime );
				if ( scaleAnimX.IsEndAnimation() ){
					scaleAnimX.Reset();
					// The longer 6*rate keyframe shrinks both axes from 1 to 0.09 to end the
					// cycle.
					scaleAnimX.SetFrame( 0, 1f, 6*rate );
					scaleAnimX.SetFrame( 1, 0.09f, 0 );
					scaleAnimY.Reset();
					scaleAnimY.SetFrame( 0, 1f, 6*rate );
					scaleAnimY.SetFrame( 1, 0.09f, 0 );
					phase++;
				}
				break;
			case 7:
				scaleAnimX.Process( elapsedTime );
				scaleAnimY.Process( elapsedTime );
				if ( scaleAnimX.IsEndAnimation() &&
					scaleAnimY.IsEndAnimation() ){
					// Loads the same keyframes as Start, so the next cycle looks like the first
					// one, without the delay.
					alphaAnim.Reset();
					alphaAnim.SetFrame( 0, 0, 4*rate );
					alphaAnim.SetFrame( 1, 128, 0 );
					scaleAnimX.Reset();
					scaleAnimX.SetFrame( 0, 0.01f, 4*rate );
					scaleAnimX.SetFrame( 1, 1.59f, 0 );
					scaleAnimY.Reset();
					scaleAnimY.SetFrame( 0, 0.01f, 4*rate );
					scaleAnimY.SetFrame( 1, 1.59f, 0 );
					phase = 0;
				}
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// パネルの表示
		/// </summary>
		public virtual void Draw()
		{
			if ( !bDraw ){
				return;
			}

			if ( waitAnim.IsEndAnimation() == false ){
				return;
			}
			// The alpha keyframes stop at 128.
			sprite.A = (byte)alphaAnim.GetNowValue();
			sprite.ScaleX = scaleAnimX.GetNowValue();
			sprite.ScaleY = scaleAnimY.GetNowValue();

			// Phases 0 and 1 shift the UV by one frame width to show the right-hand frame; later
			// phases show the left-hand frame.
			if ( phase == 0 || phase == 1 ){
				sprite.TextureUV.X = sprite.TextureUV.Width;
			}
			else {
				sprite.TextureUV.X = 0;
			}

			// The offset is added only when drawing, so X and Y keep the base position passed to
			// Start.
			sprite.X = X + OfsX;
			sprite.Y = Y + OfsY;
			sprite.Z = Z;
			sprite.R = R;
			sprite.G = G;
			sprite.B = B;
			sprite.Draw();
		}
		
		/// <summary>
		/// 演出開始
		/// </summary>
		public void Start( float x, float y, float ofsx, float ofsy, int delay=0 )
		{
			// Works on a running effect too: every animation is reset and phase goes back to 0.
			bDraw = true;
			phase = 0;
			X = x;
			Y = y;
			OfsX = ofsx;
			OfsY = ofsy;
			sprite.A = (byte)0;
			waitAnim.Reset();
			waitAnim.SetFrame( 0, 0f, delay );
			// waitAnim goes from 0 to 1 over delay; with the default delay of 0 it should end
			// almost at once.
			waitAnim.SetFrame( 1, 1f, 0 );
			waitAnim.SetForward();
			alphaAnim.Reset();
			alphaAnim.SetFrame( 0, 0, 4*rate );
			alphaAnim.SetFrame( 1, 128, 0 );
			alphaAnim.SetForward();
			scaleAnimX.Reset();
			scaleAnimX.SetFrame( 0, 0.01f, 4*rate );
			scaleAnimX.SetFrame( 1, 1.59f, 0 );
			scaleAnimX.SetForward();
			scaleAnimY.Reset();
			scaleAnimY.SetFrame( 0, 0.01f, 4*rate );
			scaleAnimY.SetFrame( 1, 1.59f, 0 );
			scaleAnimY.SetForward();
		}

		/// <summary>
		/// 演出終了
		/// </summary>
		public void Stop()
		{
			// Only hides the effect; the animation state is kept until the next Start resets it.
			bDraw = false;
		}
	}
}
