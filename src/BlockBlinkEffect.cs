/*
 * Blinks a sprite loaded from the puzzle data folder by fading its alpha between Max and Min, and
 * can also pulse its scale and slide it between two points. Callers set color, alpha range, scale
 * range and Z through the properties, then call one of the Start overloads, which sets up the
 * animations and turns drawing on. Update advances the animations and writes alpha into the
 * sprite. Draw copies position, color and scale into the sprite, so Update should run before Draw
 * each frame. When the alpha animation reports its end, Update clears the draw flag, and both
 * methods do nothing until the next Start.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
    public class BlockBlinkEffect : IDisposable
    {
        private const string basePath = "/Application/C/puzzleData/";

        private Sprite2D sprite;

        /// <summary>
        /// Position tracks used only by the sliding Start overload. The fixed-point Start suspends
        /// them, so Update leaves X and Y as given.
        /// </summary>
        private Animation moveAnimX = new Animation(2, true);
        private Animation moveAnimY = new Animation(2, true);
		private IntAnimation alphaAnim = new IntAnimation(2);
        /// <summary>
        /// The scale tracks hold offsets from ScaleX and ScaleY, not absolute scales, and Draw adds
        /// the base back. They are advanced and applied only while IsScale is true.
        /// </summary>
        private Animation scaleAnimX = new Animation(2, true, true);
        private Animation scaleAnimY = new Animation(2, true, true);

        /// <summary>
        /// Absolute scale range for one blink. Start turns these values into offsets against the
        /// ScaleX and ScaleY in effect at that moment.
        /// </summary>
        private Vector2 scaleBegin;
        private Vector2 scaleFinish;

        #region 他クラスからアクセスされるもの

        // X座標
        private float x = 0;

        public float X
        {
            get { return x; }
            set { x = value; }
        }

        // Y座標
        private float y = 0;

        public float Y
        {
            get { return y; }
            set { y = value; }
        }

        // Z座標
        private float z = 0;

        public float Z
        {
            get { return z; }
            set { z = value; }
        }
		
		// X方向拡大率
		private float scaleX = 0;

		public float ScaleX
		{
		    get { return scaleX; }
		    set { scaleX = value; }
		}

        // Y方向拡大率
        private float scaleY = 0;

        public float ScaleY
        {
            get { return scaleY; }
            set { scaleY = value; }
        }

        public float ScaleBeginX
        {
            get { return scaleBegin.X; }
            set { scaleBegin.X = value; }
        }

        public float ScaleBeginY
        {
            get { return scaleBegin.Y; }
            set { scaleBegin.Y = value; }
        }
		
		public Vector2 ScaleBegin
        {
            get { return scaleBegin; }
            set { scaleBegin = value; }
        }

        public float ScaleFinishX
        {
            get { return scaleFinish.X; }
            set { scaleFinish.X = value; }
        }

        public float ScaleFinishY
        {
            get { return scaleFinish.Y; }
            set { scaleFinish.Y = value; }
        }
		
		public Vector2 ScaleFinish
        {
            get { return scaleFinish; }
            set { scaleFinish = value; }
        }

        // R
        private byte r = 128;

        public byte R
        {
            get { return r; }
            set { r = value; }
        }

        // G
        private byte g = 128;

        public byte G
        {
            get { return g; }
            set { g = value; }
        }

        // B
        private byte b = 128;

        public byte B
        {
            get { return b; }
            set { b = value; }
        }

        // Aの最大値
        private int max = 128;

        /// <summary>
        /// Upper alpha bound, written to the first alpha frame by Start. Update casts the animated
        /// value to a byte, so keep it within 0 to 255.
        /// </summary>
        public int Max
        {
            get { return max; }
            set { max = value; }
        }

        // Aの最小値
        private int min = 0;

        public int Min
        {
            get { return min; }
            set { min = value; }
        }
		
		// 拡大縮小をするか
		private bool isScale = false;

		public bool IsScale
		{
		    get { return isScale; }
		    set { isScale = value; }
		}

        private bool bDraw = false;

        public bool IsDraw
        {
            get { return bDraw; }
            set	// Updateによる描画タイミング調整およびセーブデータのロードで使用
            {
            }
        }

        #endregion

        /// <summary>
        /// Sizing waits for the asynchronous texture load through the delegate. The defaults give
        /// neutral scale 1 with no scale change, mid color 128, and an alpha range of 16 to 128.
        /// </summary>
        public BlockBlinkEffect(string fileName)
        {
            sprite = new Sprite2D(basePath + fileName + ".png", PuzzleMain.asyncLoad);
            sprite.SetOnLoadDelegate(delegate
            {
                sprite.SetDefaultSize();
            });

            sprite.X = 0;
            sprite.Y = 0;
			
			ScaleY = ScaleX = 1;
			
			B = G = R = 128;
			ScaleBeginY = ScaleBeginX = 1;
			ScaleFinishY = ScaleFinishX = 1; 
            Min = 16;
            Max = 128;
        }

        public virtual void Dispose()
        {
            sprite.Dispose();
            sprite = null;
        }

        public void Update(float elapsedTime)
        {
            if (!bDraw)
                return;

		    // The move tracks run only while at least one of them is not suspended. A fixed-point
		    // Start therefore keeps X and Y exactly as passed.
		    if (!moveAnimX.IsSuspend() || !moveAnimY.IsSuspend())
		    {
                moveAnimX.Process(elapsedTime);
                moveAnimY.Process(elapsedTime);

                X = moveAnimX.GetNowValue();
                Y = moveAnimY.GetNowValue();
            }

			alphaAnim.Process(elapsedTime);
			// While IsScale is false the scale tracks are frozen, so turning it on mid-blink
			// continues from their last values.
			if (IsScale)
			{
			    scaleAnimX.Process(elapsedTime);
                scaleAnimY.Process(elapsedTime);
			}

			// Alpha is written here rather than in Draw, so it reflects the latest Process call.
			sprite.A = (byte)alphaAnim.GetNowValue();

            if (alphaAnim.IsEndAnimation())
                bDraw = false;
        }

        public virtual void Draw()
        {
            if (!bDraw)
                return;

            // Without IsScale this method leaves the sprite's scale untouched, so the sprite keeps
            // whatever scale it last had.
            if (IsScale)
            {
                sprite.ScaleX = ScaleX + scaleAnimX.GetNowValue();
                sprite.ScaleY = ScaleY + scaleAnimY.GetNowValue();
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
        /// Fixed-point blink: alpha starts from Max and goes toward Min, with the given interval on
        /// each frame. Scale offsets are computed from the current base. Example: ScaleX 1,
        /// ScaleBeginX 1.5 and ScaleFinishX 0.5 give offsets 0.5 and -0.5, which Draw turns back
        /// into 1.5 and 0.5.
        /// </summary>
        public void Start(float x, float y, int interval = 30, bool bLoop = false)
        {
            bDraw = true;

            X = x;
            Y = y;

            alphaAnim.IS_LOOP = bLoop;
			alphaAnim.Reset();
            alphaAnim.SetFrame(0, Max, interval);
            alphaAnim.SetFrame(1, Min, interval);
            alphaAnim.SetForward();

            scaleAnimX.IS_LOOP = bLoop;
            scaleAnimX.Reset();
            scaleAnimX.SetFrame(0, ScaleBegin.X - ScaleX, interval);
            scaleAnimX.SetFrame(1, ScaleFinish.X - ScaleX, interval);
            scaleAnimX.SetForward();

            scaleAnimY.IS_LOOP = bLoop;
            scaleAnimY.Reset();
            scaleAnimY.SetFrame(0, ScaleBegin.Y - ScaleY, interval);
            scaleAnimY.SetFrame(1, ScaleFinish.Y - ScaleY, interval);
            scaleAnimY.SetForward();
			
			
			// Suspending here cancels any slide left over from an earlier call to the Vector2
			// overload.
			moveAnimX.Suspend();
			moveAnimY.Suspend();
        }

        /// <summary>
        /// Sliding blink: this calls the fixed-point Start without looping for alpha and scale,
        /// then resumes and rearms the move tracks from srcPos to dstPos. The order matters,
        /// because that call suspends the move tracks.
        /// </summary>
        public void Start(Vector2 srcPos, Vector2 dstPos, int interval = 30)
        {
            Start(srcPos.X, srcPos.Y, interval, false);

            moveAnimX.Resume();
            moveAnimX.Reset();
            moveAnimX.SetFrame(0, srcPos.X, interval);
            moveAnimX.SetFrame(1, dstPos.X, 0);
            moveAnimX.SetForward();

            moveAnimY.Resume();
            moveAnimY.Reset();
            moveAnimY.SetFrame(0, srcPos.Y, interval);
            moveAnimY.SetFrame(1, dstPos.Y, 0);
            moveAnimY.SetForward();
        }

        /// <summary>
        /// Only hides the effect. Animation state stays as it is, and the next Start resets it.
        /// </summary>
        public void Stop()
        {
            bDraw = false;
        }
    }
}
