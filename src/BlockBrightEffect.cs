/*
 * Plays a highlight on a sprite from the puzzle data folder, once or looping. Color and alpha
 * pulse through three keyframes while the sprite spins, and a scale track is prepared. Start sets
 * every track and switches drawing on. Update advances the tracks and rebuilds the rotation each
 * time it finishes. Draw reads the current values into the sprite. The red track decides when the
 * effect ends, and all color and alpha tracks share its timing and loop flag.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
    public class BlockBrightEffect : IDisposable
    {
        private const string basePath = "/Application/C/puzzleData/";

        private Sprite2D sprite;

        private IntAnimation rAnim;
        private IntAnimation gAnim;
        private IntAnimation bAnim;
        private IntAnimation aAnim;

        private Animation rotAnim;

        private Animation scaleAnim;

        /// <summary>
        /// Rotation endpoints and period are kept here so Update can rebuild the spin after each
        /// lap.
        /// </summary>
        private float rot1, rot2;
        private int interval;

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

        private bool bDraw = false;

        public bool IsDraw
        {
            get { return bDraw; }
            set	// Updateによる描画タイミング調整およびセーブデータのロードで使用
            {
            }
        }

        #endregion

        public BlockBrightEffect(string fileName)
        {
            sprite = new Sprite2D(basePath + fileName + ".png", PuzzleMain.asyncLoad);
            sprite.SetOnLoadDelegate(delegate
            {
                sprite.SetDefaultSize();
            });

            sprite.X = 0;
            sprite.Y = 0;

            ScaleX = ScaleY = 1;

            rAnim = new IntAnimation(3);
			gAnim = new IntAnimation(3);
			bAnim = new IntAnimation(3);
			aAnim = new IntAnimation(3);

            rotAnim = new Animation(2, true);

            scaleAnim = new Animation(2, true, true);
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

            rAnim.Process(elapsedTime);
        	gAnim.Process(elapsedTime);
        	bAnim.Process(elapsedTime);
        	aAnim.Process(elapsedTime);

            rotAnim.Process(elapsedTime);
            // Rebuilding on completion makes the spin repeat without a loop flag. It also picks up
            // any interval set by ChangeRotInterval since the last lap.
            if (rotAnim.IsEndAnimation())
            {
                rotAnim.Reset();
                rotAnim.SetFrame(0, rot1, interval);
                rotAnim.SetFrame(1, rot2, 0);
                rotAnim.SetForward();
            }

            scaleAnim.Process(elapsedTime);

            // Red holds 128 on every frame, so its track serves only as the end timer shared with
            // the other color tracks.
            if (rAnim.IsEndAnimation())
                bDraw = false;
        }

        public virtual void Draw()
        {
            if (!bDraw)
                return;
        	

            sprite.X = X;
            sprite.Y = Y;
            sprite.Z = Z;

            sprite.R = (byte)rAnim.GetNowValue();
            sprite.G = (byte)gAnim.GetNowValue();
            sprite.B = (byte)bAnim.GetNowValue();
            sprite.A = (byte)aAnim.GetNowValue();

            sprite.AngleDeg = rotAnim.GetNowValue();
            // The scale track stores an offset from 1, so its frames 0 and -0.5 mean full size and
            // half size.
            sprite.ScaleX = sprite.ScaleY = 1 + scaleAnim.GetNowValue();
            sprite.Draw();
        }

        public void Start(float x, float y, bool bLoop = false)
        {
            bDraw = true;

            X = x;
            Y = y;

            // All three keyframes of every color track use this value. Green and blue go from 80
            // to 0 and back while red stays at 128. Alpha goes from 128 to 32 and back.
            int blinkInterval = 8;

            rAnim.Reset();
            rAnim.SetFrame(0, 128, blinkInterval);
            rAnim.SetFrame(1, 128, blinkInterval);
            rAnim.SetFrame(2, 128, blinkInterval);
            rAnim.SetForward();
            rAnim.IS_LOOP = bLoop;

            gAnim.Reset();
            gAnim.SetFrame(0, 80, blinkInterval);
            gAnim.SetFrame(1, 0, blinkInterval);
            gAnim.SetFrame(2, 80, blinkInterval);
            gAnim.SetForward();
            gAnim.IS_LOOP = bLoop;

            bAnim.Reset();
            bAnim.SetFrame(0, 80, blinkInterval);
            bAnim.SetFrame(1, 0, blinkInterval);
            bAnim.SetFrame(2, 80, blinkInterval);
            bAnim.SetForward();
            bAnim.IS_LOOP = bLoop;

			// Alpha starts at 128 here and then follows aAnim while drawing.
			sprite.A = 128;
			aAnim.Reset();
			aAnim.SetFrame(0, 128, blinkInterval);
			aAnim.SetFrame(1, 32, blinkInterval);
			aAnim.SetFrame(2, 128, blinkInterval);
			aAnim.SetForward();
			aAnim.IS_LOOP = bLoop;

            // Start resets the rotation period to 30, which discards any earlier ChangeRotInterval
            // call.
            rot1 = 0;
            rot2 = 359;
            interval = 30;
            rotAnim.Reset();
            rotAnim.SetFrame(0, rot1, interval);
            rotAnim.SetFrame(1, rot2, 0);
            rotAnim.SetForward();

            scaleAnim.Reset();
            scaleAnim.SetFrame(0, 0, 20);
            scaleAnim.SetFrame(1, -0.5f, 20);
        }

        /// <summary>
        /// Only stores the period. It takes effect when Update next rebuilds the rotation after a
        /// lap ends.
        /// </summary>
        public void ChangeRotInterval(int val = 30)
        {
            interval = val;
        }

        public void Stop()
        {
            bDraw = false;
        }
    }
}
