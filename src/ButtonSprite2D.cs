/*
 * Turns a sprite into a touch button that reports each frame whether it is idle, held or just
 * pressed. Process tests the shared touch input against a rectangle centered on the sprite's
 * position plus both offset pairs. It keeps in buttonState whether the current touch began on the
 * button. While Selected is set, an optional interceptor such as CursorSprite2D can substitute its
 * own state, and Interrupt is called on it when a touch completes a press.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
    public class ButtonSprite2D : Sprite2D
    {
        /// <summary>
        /// Loads the texture into a new Material and delegates to the Material constructor, so the
        /// hit size starts as the texture size.
        /// </summary>
        public ButtonSprite2D( string inTextureFilePath
                             , int inButtonOffsetX   = 0
                             , int inButtonOffsetY   = 0
                             , float inZ             = 1.0f
                             , BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL
                             , bool async = false
                             )
            : this(new Material(inTextureFilePath, async)
                  ,inButtonOffsetX
                  ,inButtonOffsetY
                  ,inZ
                  ,inBLEND_MODE)
        {}

        /// <summary>
        /// Process never returns UNKNOWN; an interceptor reports it to leave the touch result in
        /// effect.
        /// </summary>
        public enum State
        {
            FREE    = 0,
            DOWN    = 1,
            OK      = 2,
            UNKNOWN = 3,
        }

        /// <summary>
        /// ボタンの見た目の拡大率。タッチする当たり判定の拡大率はSetScale()で設定する。
        /// タッチ時と非タッチ時で見た目が拡大するように見せるために使用する。
        /// </summary>
        private Vector3 TouchScale = new Vector3(1.0f, 1.0f, 1.0f);
        public float TouchScaleX
        {
            get { return this.TouchScale.X; }
            set { this.TouchScale.X = value; }
        }
        public float TouchScaleY
        {
            get { return this.TouchScale.Y; }
            set { this.TouchScale.Y = value; }
        }

        protected const int OUT_THE_BUTTON = 0;
        protected const int ON_THE_BUTTON = 1;
        /// <summary>
        /// Becomes ON_THE_BUTTON on a touch-down inside the rectangle and stays so until the next
        /// touch-up anywhere on screen, even if the finger slides off.
        /// </summary>
        protected int buttonState = OUT_THE_BUTTON;

        public int ButtonOffsetX { get; set; }
        public int ButtonOffsetY { get; set; }

        public bool Enabled { get; set; }
        public string SelectSEName { get; set; }
        public string DecideSEName { get; set; }

        /// <summary>
        /// Set by CursorSprite2D.SetTargets; while non-null and Selected, its state overrides the
        /// touch result.
        /// </summary>
        public IInterceptor<State> Interceptor = null;

        public ButtonSprite2D( Material inMaterial
                             , int inButtonOffsetX   = 0
                             , int inButtonOffsetY   = 0
                             , float inZ             = 1.0f
                             , BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL
                             )
            : base(inMaterial, inZ, inBLEND_MODE)
        {
            // These are the unscaled hit size; GetWidth and GetHeight multiply them by
            // ScaleX/ScaleY and TouchScaleX/TouchScaleY.
            this.Width         = inMaterial.Texture.Width;
            this.Height        = inMaterial.Texture.Height;
            this.ButtonOffsetX = inButtonOffsetX;
            this.ButtonOffsetY = inButtonOffsetY;
            this.Enabled       = true;
            this.SelectSEName  = "all_se08_press";
            this.DecideSEName  = "all_se01_kettei";
        }

        public bool IsThisButtonTouched()
        {
            return (this.buttonState == ON_THE_BUTTON);
        }

        private int GetY()
        {
            // Top edge of the hit rectangle is the center (position plus sprite and button
            // offsets) minus half the scaled height, truncated to whole pixels.
            return (int)(this.Y + this.OffsetY + this.ButtonOffsetY - this.GetHeight() * 0.5f);
        }

        private int GetHeight()
        {
            return (int)(this.Height * this.ScaleY * this.TouchScaleY);
        }

        private int GetX()
        {
            return (int)(this.X + this.OffsetX + this.ButtonOffsetX - this.GetWidth() * 0.5f);
        }

        private int GetWidth()
        {
            // For example, Width 64, ScaleX 1 and TouchScaleX 1.5 give 96, so with X 100 and zero
            // offsets the left edge is 100 - 48 = 52.
            return (int)(this.Width * this.ScaleX * this.TouchScaleX);
        }

        protected bool IsPress(TouchStatus inStatus)
        {
            return libdef.g_Touch.touchRect(this.GetX(), this.GetY(), this.GetWidth(), this.GetHeight(), inStatus);
        }

        public bool Selected { get; set; }

        public virtual State Process()
        {
            if (!this.Enabled)
                return State.FREE;

            //タップされているか
            if ( this.IsPress(TouchStatus.Down) )
            {   //タッチ
                // The select sound plays only on the transition into ON_THE_BUTTON, not on every
                // held frame.
                if ( !(this.buttonState == ON_THE_BUTTON) )
                {
                    this.buttonState = ON_THE_BUTTON;
                    if( this.SelectSEName != "" ) StandardGameSoundEffect.Play(this.SelectSEName);
                }
            }

            //タップ終了
            if ( libdef.g_Touch.touchScreen(TouchStatus.Up) )
            {
                //ボタン部分から指が離されているか
                if ( this.buttonState == ON_THE_BUTTON && this.IsPress(TouchStatus.Up)) 
                {
                    // A press completes only if the touch began on the button and ends inside it;
                    // a release elsewhere just clears the state below.
                    this.buttonState = OUT_THE_BUTTON;

                    // Tells the cursor that touch took over, so it deselects and hides itself.
                    if( this.Interceptor != null )
                    {
                        this.Interceptor.Interrupt();
                    }

                    if( this.DecideSEName != "" ) StandardGameSoundEffect.Play(this.DecideSEName);
                    return State.OK;
                }
                //ボタン部分でなかったら
                this.buttonState = OUT_THE_BUTTON;
            }

            // 値取得の上書き
            if ( this.Interceptor != null
                 && this.Selected
                 && this.Interceptor.GetInterceptState() != State.UNKNOWN
               )
            {
                // A pad decision reaches the caller as OK here, with the decide sound, although no
                // touch happened.
                if( this.Interceptor.GetInterceptState() == State.OK )
                {
                    if( this.DecideSEName != "" ) StandardGameSoundEffect.Play(this.DecideSEName);
                }
                return this.Interceptor.GetInterceptState();
            }

            // DOWN needs the touch that began here to still be down or moving inside the
            // rectangle; sliding off shows FREE, yet a release back inside still gives OK.
            return 
                this.buttonState == ON_THE_BUTTON
                &&
                (    this.IsPress(TouchStatus.Down)
                  || this.IsPress(TouchStatus.Move)
                )
                   ? State.DOWN
                   : State.FREE;
        }
    }
}
