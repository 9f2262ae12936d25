/*
 * Shows a logo that stretches open vertically, holds for a while, then collapses and stops. Start
 * loads the scale keyframes, and Update moves the state from FadeIn to Disp, then FadeOut, then
 * None, writing the sprite's Y scale. When IsFadeOut is false, the logo stays in Disp until the
 * callback passed to Start returns true. IsStop and IsEndEffect let callers poll for completion.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
	// パズルロゴ演出
	public class PuzzleLogoEffect : IDisposable
	{
		bool bDraw = false;
		private const string basePath = "/Application/C/puzzleData/";	// スプライト基準パス
		/// <summary>
		/// Drives the Update switch; None both before Start and after FadeOut.
		/// </summary>
		LogoStat stat;												// ステータス
		Sprite2D sprite;											// ロゴのスプライト
		IntAnimation alphaAnim;										// 透明度アニメ
		Animation scaleAnim;										// スケールアニメ
		Animation waitAnim;											// 待ち時間アニメ
		/// <summary>
		/// Set only when FadeOut completes, and cleared by Start.
		/// </summary>
		bool bFinish;												// 演出終了フラグ
		/// <summary>
		/// Polled each Disp update when IsFadeOut is false; returning true lets the fade-out begin.
		/// </summary>
		OnLogoEffectFadeOutDelegate onLogoEffectFadeOutDelegate = null;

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
		public int Interval
		{
			get; set;
		}
		public bool IsFadeOut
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
		public PuzzleLogoEffect( string fileName, string path)
		{
			sprite = new Sprite2D(path + fileName + ".png", PuzzleMain.asyncLoad);
			sprite.SetOnLoadDelegate(() =>
				{
					sprite.SetDefaultSize();
				});
			sprite.X = 0f;
			sprite.Y = 0f;
			ScaleX = ScaleY = 1.0f;
			R = G = B = 128;
			alphaAnim = new IntAnimation( 2, false, 0 );
			scaleAnim = new Animation( 2, true, false, 0 );
			waitAnim = new Animation( 2, true, false, 0 );
			// All animations stay suspended until Start or the state changes resume them.
			alphaAnim.Suspend();
			scaleAnim.Suspend();
			waitAnim.Suspend();
			stat = LogoStat.None;
			// Must be set before the Disp wait ends to take effect.
			IsFadeOut = true;
			bFinish = false;
		}

		public PuzzleLogoEffect( string fileName) : this( fileName, basePath ){
		}

		/// <summary>
		/// デストラクター
		/// </summary>
		public virtual void Dispose()
		{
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
			switch ( stat ){
			case LogoStat.FadeIn:			// ロゴが広がってく
				scaleAnim.Process( elapsedTime );
				sprite.ScaleX = ScaleX;
				// The keyframe runs from -ScaleY to 0; with ScaleY 1, the drawn scale grows from 0
				// to 1.
				sprite.ScaleY = ScaleY + scaleAnim.GetNowValue();
				if ( scaleAnim.IsEndAnimation() ){
					stat = LogoStat.Disp;
					waitAnim.Reset();
					waitAnim.Resume();
					// The hold lasts twice the interval, for example 60 with the default of 30.
					waitAnim.SetFrame( 0, 0f, Interval*2 );
					waitAnim.SetFrame( 1, 0f, 0 );
					waitAnim.SetForward();
				}
				break;
			case LogoStat.Disp:				// ロゴを表示してる
				waitAnim.Process( elapsedTime );
				if ( !waitAnim.IsEndAnimation() ){
					return;
				}
				// If IsFadeOut is false and no callback was given, the logo stays here until Start
				// is called again.
				if ( !IsFadeOut && ( onLogoEffectFadeOutDelegate == null || !onLogoEffectFadeOutDelegate() ) ){	// フェードアウトしない時は、脱出のデリゲートがtrueを返すまで待つ
					return;
				}

				waitAnim.Suspend();
				stat = LogoStat.FadeOut;
				scaleAnim.Resume();
				scaleAnim.Reset();
				// Integer division, so an interval of 30 gives 15 and an interval of 1 gives 0.
				scaleAnim.SetFrame( 0, 0f, Interval/2 );
				scaleAnim.SetFrame( 1, -ScaleY, 0 );
				scaleAnim.SetForward();
				break;
			case LogoStat.FadeOut:		// ロゴが消えてく
				scaleAnim.Process( elapsedTime );
				sprite.ScaleX = ScaleX;
				sprite.ScaleY = ScaleY + scaleAnim.GetNowValue();
				if ( scaleAnim.IsEndAnimation() ){
					// Hides the logo and marks it done; IsStop and IsEndEffect now return true.
					bDraw = false;
					bFinish = true;
					stat = LogoStat.None;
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
			sprite.X = X;
			sprite.Y = Y;
			sprite.Z = Z;
			sprite.R = R;
			sprite.G = G;
			sprite.B = B;
			sprite.Draw();
		}
		
		/// <summary>
		/// 演出開始
		/// </summary>
		public void Start( int interval = 30, OnLogoEffectFadeOutDelegate proc = null )
		{
			bDraw = true;
			stat = LogoStat.FadeIn;
			alphaAnim.Resume();
			alphaAnim.Reset();
			alphaAnim.SetFrame( 0, 0, interval );
			alphaAnim.SetFrame( 1, 128, interval );
			alphaAnim.SetForward();
			scaleAnim.Resume();
			scaleAnim.Reset();
			// With the Y scale set to 0 on the sprite, the logo starts invisible before its first
			// Update.
			scaleAnim.SetFrame( 0, -ScaleY, interval );
			scaleAnim.SetFrame( 1, 0f, interval );
			scaleAnim.SetForward();
			Interval = interval;
			sprite.ScaleX = ScaleX;
			sprite.ScaleY = 0f;
			bFinish = false;
			onLogoEffectFadeOutDelegate = proc;
		}

		/// <summary>
		/// エフェクトが終わってるか
		/// </summary>
		public bool IsStop()
		{
			// Also true before Start, so this cannot tell "never started" from "finished".
			return stat==LogoStat.None;
		}

		/// <summary>
		/// 演出が終了してるか
		/// </summary>
		public bool IsEndEffect()
		{
			// Also true when IsFadeOut is false, the hold has ended and there is no callback,
			// because that state would otherwise never finish.
			return ( bFinish || ( IsFadeOut==false && waitAnim.IsEndAnimation() && onLogoEffectFadeOutDelegate == null) );
		}

		// ロゴの状態
		private enum LogoStat
		{
			None = 0,
			FadeIn = 1,
			Disp = 2,
			FadeOut = 3,
		}
	}
}
