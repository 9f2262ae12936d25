/*
 * Draws a full-screen fade overlay with one sprite sized to the display, whose alpha follows a
 * two-frame animation. A caller starts a fade with one of the Start methods (black or white, in or
 * out), then calls Process each frame to advance the animation and copy its value into the
 * sprite's alpha, and Draw to render it. IsComplete reports when the animation has ended. The
 * first Start loads the material and builds the sprite, and Process and Draw do nothing before
 * that. Dispose releases both and clears the flag, so the next Start rebuilds them. Each Start
 * also stores an integer that GetLastArg hands back, so a caller can carry a choice across the
 * fade.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
    /// <summary>
    /// 簡易フェードインアウト用クラス
    /// </summary>
    public static class Fade
    {
        /// <summary>
        /// Created when the class is first used, but only loaded in Initialize and disposed in
        /// Dispose, so one material serves every rebuild of the sprite.
        /// </summary>
        public static readonly PMaterial WhitePixelMaterial = new PMaterial("/Application/CommonData/Image/white_pixel.png");
        /// <summary>
        /// Marks "no time given"; ProcessFirst turns it into DEFAULT_FADE_TIME, so passing -1
        /// explicitly also gives the default.
        /// </summary>
        public const int UNSPECIFY =- 1;
        /*-----------------------------*/
        // フィールド
        /*-----------------------------*/
        public const int DEFAULT_FADE_TIME = 30;        //フェードのデフォルトの時間

        /// <summary>
        /// Argument of the most recent Start call, returned unchanged by GetLastArg; stays 0 until
        /// the first Start.
        /// </summary>
        private static int mArg = 0;
        private static int mFadeTime;                   //フェードにかかる時間(現在)
        private static bool mIsInitialized = false;     //初期化済みか
        private static Sprite2D mFadeSprite = null;     //フェードに使うスプライト
        /// <summary>
        /// Exists before any Start, so IsComplete can be called at any time; only frame slots 0 and
        /// 1 are written, by the Start methods.
        /// </summary>
        private static EffectAnimation mFadeAnimation = new EffectAnimation(2, false, 0);   //フェード用のアニメーション

        /*-----------------------------*/
        // メソッド
        /*-----------------------------*/

        static private void Initialize()
        {
				// The material is loaded before the sprite is built from it.
				WhitePixelMaterial.Load();
            mFadeSprite = new Sprite2D(WhitePixelMaterial, 1.0f, BLEND_MODE.MUL);
            mFadeTime = DEFAULT_FADE_TIME;
        }

        static public void Dispose()
        {
            // The static material is not recreated; Initialize loads it again on the next Start.
            WhitePixelMaterial.Dispose();
            if (mFadeSprite != null)
                mFadeSprite.Dispose();
            // With the flag cleared, Process and Draw are skipped until a Start runs Initialize
            // again.
            mIsInitialized = false;
        }

        /// <summary>
        /// Start関数たちの前処理
        /// </summary>
        /// <param name="inFadeTime"> /// フェードの時間
        /// -1の場合はデフォルトの値を使用します
        /// </param>
        /// <param name="inArg"> /// 呼び出し元から引き渡す引数
        /// サンプル
        /// フェードインが終わったら、次に進むシーンを変更したり、音楽を演奏するためのスイッチとして利用できる
        /// </param>
        static private void ProcessFirst(int inFadeTime = UNSPECIFY, int inArg = 0)
        {  
            // For example, StartBlackOut() fades over 30 frames, while StartBlackOut(0) keeps 0.
            if (inFadeTime == UNSPECIFY)
            {
                inFadeTime = DEFAULT_FADE_TIME;
            }

            if (!mIsInitialized)
            {
                Initialize();
                mIsInitialized = true;
            }

            mFadeTime = inFadeTime;
            mArg = inArg;

            // Size and centre are reapplied on every Start, so the overlay always matches the
            // current 2D display size.
            mFadeSprite.Width = Display.Width2D;
            mFadeSprite.Height = Display.Height2D;
            mFadeSprite.X = Display.Width2D / 2.0f;
            mFadeSprite.Y = Display.Height2D / 2.0f;
        }

        /// <summary>
        /// 黒くフェードアウトする
        /// </summary>
        /// <param name="inFadeTime">フェードの時間</param>
        static public void StartBlackOut(int inFadeTime = UNSPECIFY, int inArg = 0)
        {
            ProcessFirst(inFadeTime,inArg);
            // Fade-out: the sprite starts transparent and the frames run the value from 0 to 255;
            // Process overwrites this alpha each frame, so this colour only shows if Draw comes
            // before the first Process.
            mFadeSprite.Color = new Rgba(0, 0, 0, 0);
            mFadeAnimation.SetFrame(0, 0, mFadeTime, -99999999, null);
            mFadeAnimation.SetFrame(1, 255, 0, -99999999, null);
            mFadeAnimation.Reset();
        }

        /// <summary>
        /// 黒くフェードインする
        /// </summary>
        /// <param name="inFadeTime">フェードの時間</param>
        static public void StartBlackIn(int inFadeTime = UNSPECIFY, int inArg = 0)
        {
            ProcessFirst(inFadeTime,inArg);
            // Fade-in starts fully opaque, so a Draw before the first Process already covers the
            // screen.
            mFadeSprite.Color = new Rgba(0, 0, 0, 255);
			// The frames run the value from 255 down to 0, so the overlay clears over mFadeTime.
			mFadeAnimation.SetFrame(0, 255, mFadeTime, -99999999, null);
            mFadeAnimation.SetFrame(1, 0, 0, -99999999, null);
            mFadeAnimation.Reset();
        }

        /// <summary>
        /// 白くフェードアウトする
        /// </summary>
        /// <param name="inFadeTime">フェードの時間</param>
        static public void StartWhiteOut(int inFadeTime = UNSPECIFY, int inArg = 0)
        {
            ProcessFirst(inFadeTime,inArg);
            // Same as the black fade-out, but with a white sprite.
            mFadeSprite.Color = new Rgba(255, 255, 255, 0);
            mFadeAnimation.SetFrame(0, 0, mFadeTime, -99999999, null);
            mFadeAnimation.SetFrame(1, 255, 0, -99999999, null);
            mFadeAnimation.Reset();
        }

        /// <summary>
        /// 白くフェードインする
        /// </summary>
        /// <param name="inFadeTime">フェードの時間</param>
        static public void StartWhiteIn(int inFadeTime = UNSPECIFY, int inArg = 0)
        {
            ProcessFirst(inFadeTime,inArg);
            // Same as the black fade-in, but with a white sprite.
            mFadeSprite.Color = new Rgba(255, 255, 255, 255);
            mFadeAnimation.SetFrame(0, 255, mFadeTime, -99999999, null);
            mFadeAnimation.SetFrame(1, 0, 0, -99999999, null);
            mFadeAnimation.Reset();
        }


        /// <summary>
        /// 処理
        /// </summary>
        static public void Process()
        {
            if (mIsInitialized)
            {           
                mFadeAnimation.Process();
                // The animation runs only between the keyframe values 0 and 255, so the byte cast
                // keeps the alpha intact.
                mFadeSprite.A = (byte)mFadeAnimation.GetNowValue();
            }
        }

        /// <summary>
        /// 描画
        /// </summary>
        static public void Draw()
        {
            if (mIsInitialized)
            {
                // Draw does not check IsComplete; the overlay is drawn at whatever alpha Process
                // last set.
                mFadeSprite.Draw();
            }
        }

        /// <summary>
        /// フェードが終了したかどうか
        /// </summary>
        /// <returns>終了していたらtrue</returns>
        static public bool IsComplete()
        {
            // Not gated by the initialized flag, because the animation object always exists.
            return mFadeAnimation.IsEndAnimation();
        }

        /// <summary>
        /// For example, after StartBlackOut(30, 2), this returns 2 until the next Start.
        /// </summary>
        static public int GetLastArg()
        {
            return mArg;
        }

    }




}
