/*
 * Draws one image as three side-by-side tiles and scrolls them horizontally as a looping strip.
 * OnUpdate advances a frame index on a timer and, on each index change, shifts all three X offsets
 * by the scaled speed, moves any tile that leaves its range to the other end while flipping its
 * mirror flag, and marks the sprites dirty. Render writes offsets, sizes and mirroring into the
 * sprite units only when dirty and all images are loaded. Setting size, count, interval or image
 * stops the scroll, so Start must follow them.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
    public class ScrollImageBox : Widget
    {
        /// <summary>
        /// animation gates all movement in OnUpdate; needUpdateSprite makes Render rewrite the
        /// sprite units.
        /// </summary>
        private bool animation = false;
        private bool needUpdateSprite = true;

        /// <summary>
        /// Three single-unit sprites share one image; placed one FrameWidth apart, they cover three
        /// frame widths.
        /// </summary>
        private UISprite sprt1;
        private UISprite sprt2;
        private UISprite sprt3;

        /// <summary>
        /// True draws a tile with U from 0 to 1, false mirrored. Starting false, true, false makes
        /// neighbours mirror each other, and toggling on each wrap keeps that alternation after a
        /// tile moves to the other end.
        /// </summary>
        private bool    rev1;
        private bool    rev2;
        private bool    rev3;

        private int frameWidth;
        private int frameHeight;
        private int frameCount;
        private int frameIndex;
        /// <summary>
        /// In the same units as the elapsedTime passed to OnUpdate; the setter turns 0 into 1
        /// because OnUpdate divides by it.
        /// </summary>
        private float frameInterval;
        private float animateElapsedTime;

        private float speed = 0.0f;
        private float offsetX1 = 0.0f;
        private float offsetX2 = 0.0f;
        private float offsetX3 = 0.0f;

        /// <summary>
        /// Thirty values rising to 8 and falling back symmetrically; OnUpdate copies one entry into
        /// moveY, chosen by frameIndex / frameCount.
        /// </summary>
        private float[]     move_tbl = new float[]
                                        {
                                            0.1f,
                                            0.2f,
                                            0.4f,
                                            0.6f,
                                            0.9f,
                                            1f,
                                            1.5f,
                                            2,
                                            2.5f,
                                            3,
                                            4
                                            ,5,
                                            6,
                                            7,
                                            8,
                                            8,
                                            7,
                                            6,
                                            5,
                                            4,
                                            3,
                                            2.5f,
                                            2,
                                            1.5f,
                                            1,
                                            0.9f,
                                            0.6f,
                                            0.4f,
                                            0.2f,
                                            0.1f
                                        };

        /// <summary>
        /// Start sets these to -1 and -0.1; OnUpdate negates both whenever the frame index wraps
        /// around.
        /// </summary>
        protected float dstY = 0.0f;
        protected float moveY = 0.0f;

        public float    OffsetY
        {
            set
            {
                offsetY = value;
            }
            get
            { return offsetY; }
        }
        private float offsetY;

        public ScrollImageBox()
        {
            sprt1 = new UISprite( 1 );
            RootUIElement.AddChildLast( sprt1 );
            sprt1.ShaderType = ShaderType.TextureRgba;
            
            sprt2 = new UISprite( 1 );
            RootUIElement.AddChildLast( sprt2 );
            sprt2.ShaderType = ShaderType.TextureRgba;
            sprt3 = new UISprite( 1 );
            RootUIElement.AddChildLast( sprt3 );
            sprt3.ShaderType = ShaderType.TextureRgba;

            this.frameWidth = 0;
            this.frameHeight = 0;
            this.frameCount = 0;
            this.frameIndex = 0;
            this.frameInterval = 33.3f;
            this.animateElapsedTime = 0.0f;
            Focusable = false;
            rev1 = false;
            rev2 = true;
            rev3 = false;
        }

        public int  FrameWidth
        {
            get
            {
                return this.frameWidth;
            }

            set
            {
                Stop();
                this.frameWidth = value;
                this.needUpdateSprite = true;
            }
        }

        public int FrameHeight
        {
            get
            {
                return this.frameHeight;
            }

            set
            {
                Stop();
                this.frameHeight = value;
                this.needUpdateSprite = true;
            }
        }

        public int FrameCount
        {
            get
            {
                return this.frameCount;
            }

            set
            {
                Stop();
                // Negative counts become 0; OnUpdate divides by frameCount, so a count above zero
                // is needed before Start.
                this.frameCount = value > 0 ? value : 0;
                this.needUpdateSprite = true;
            }
        }

        public int FrameIndex
        {
            get
            {
                return this.frameIndex;
            }

            set
            {
                // Unlike the other setters this neither stops scrolling nor marks the sprites
                // dirty; a value at or above frameCount is reduced by the next frame step.
                this.frameIndex = value > 0 ? value : 0;
            }
        }

        public float FrameInterval
        {
            get
            {
                return this.frameInterval;
            }

            set
            {
                Stop();
                this.frameInterval = value != 0 ? value : 1;
            }
        }

        public ImageAsset Image
        {
            get
            {
                return this.sprt1.Image;
            }

            // The getter reads only sprt1, but the setter gives all three sprites the same asset,
            // so they stay in step.
            set
            {
                Stop();
                this.sprt1.Image = value;
                this.sprt2.Image = value;
                this.sprt3.Image = value;
                this.needUpdateSprite = true;
            }
        }

        /// <summary>
        /// Places the tiles and starts movement but keeps frameIndex and the elapsed-time
        /// accumulator; call Reset first for a fresh timing cycle.
        /// </summary>
        public void Start(float _speed,float _offset = 0.0f )
        {
            this.animation = true;
            // Speed is given for a 1280-pixel-wide screen and scaled to the real width: 4 on a
            // 960-wide screen becomes 4 * 960 / 1280 = 3 pixels per step.
            this.speed = (float)(_speed * Display.Graphics.Screen.Width / 1280);

            // With FrameWidth 400 and _offset 0 the tiles start at -400, 0 and 400, edge to edge.
            offsetX1 = (float)(-FrameWidth) + _offset;
            offsetX2 = (float)(0)  + _offset;
            offsetX3 = (float)(FrameWidth) + _offset;
            OffsetY = 0;
            dstY = -1.0f;
            moveY = -0.1f;
        }

        public void Stop()
        {
            this.animation = false;
        }

        public bool IsPlaying()
        {
            return animation;
        }
  
        /// <summary>
        /// Only the frame timer restarts; offsets, mirror flags, speed and playback state are kept.
        /// </summary>
        public void Reset()
        {
            this.frameIndex = 0;
            this.animateElapsedTime = 0.0f;
            this.needUpdateSprite = true;
        }

        protected override void OnUpdate( float elapsedTime )
        {
            base.OnUpdate( elapsedTime );

            float rate = 0.0f;

            if( this.animation )
            {
                this.animateElapsedTime += elapsedTime;
                if( this.animateElapsedTime >= this.frameInterval )
                {
                    // Whole intervals are consumed together and the remainder kept: with interval
                    // 33.3 and 70 accumulated, frames is 2 and about 3.4 carries over.
                    int frames =(int)( this.animateElapsedTime / this.frameInterval );

                    int index = this.frameIndex + frames;

                    this.animateElapsedTime -= this.frameInterval * frames;

                    // Integer modulo for a non-negative index: with frameCount 30, index 31
                    // becomes 1.
                    index -= index / this.frameCount * this.frameCount;

                    // Offsets move once per index change however many intervals were consumed, so
                    // a long update still shifts the strip by one speed step; if the index lands
                    // on its old value nothing moves.
                    if( index != this.frameIndex )
                    {
                        offsetX1 += speed;
                        offsetX2 += speed;
                        offsetX3 += speed;

                        // UVスクロールの様なものを実装
                        if( speed > 0)
                        {
                            // A tile past 2 * FrameWidth goes to the left end keeping its
                            // overshoot: with FrameWidth 400, 805 becomes -400 + 5 = -395.
                            if(offsetX1 > (FrameWidth * 2))
                            {
                                offsetX1 = (float)(-FrameWidth) + (offsetX1 - (FrameWidth * 2));
                                rev1 = !rev1;
                            }
                            if(offsetX2 > (FrameWidth * 2))
                            {
                                offsetX2 = (float)(-FrameWidth) + (offsetX2 - (FrameWidth * 2));
                                rev2 = !rev2;
                            }
                            if(offsetX3 > (FrameWidth * 2))
                            {
                                offsetX3 = (float)(-FrameWidth) + (offsetX3 - (FrameWidth * 2));
                                rev3 = !rev3;
                            }
                        }
                        else
                        {
                            // The leftward limit is a frame width plus half the space the frame
                            // leaves on screen, in integer arithmetic: FrameWidth 400 on a
                            // 960-wide screen gives 400 + 280 = 680, so a tile below -680 is
                            // recycled.
                            float    _x = (float)FrameWidth + (Display.Graphics.Screen.Width - FrameWidth) / 2;
                            if(offsetX1 < -_x)
                            {
                                // Each recycled tile goes one FrameWidth right of another, checked
                                // in order 1, 2, 3, so tile 2 is placed from tile 1's possibly
                                // updated offset; overshoot is not carried in this direction.
                                offsetX1 = offsetX3  + FrameWidth;
                                rev1 = !rev1;
                            }
                            if(offsetX2 < -_x)
                            {
                                offsetX2 = offsetX1 + FrameWidth;
                                rev2 = !rev2;
                            }
                            if(offsetX3 < -_x)
                            {
                                offsetX3 = offsetX2 + FrameWidth;
                                rev3 = !rev3;
                            }
                        }

                        if( frameIndex < frameCount / 2 )
                        {
                            rate = (frameIndex ) / (float)(frameCount/2);
                        }
                        else
                        {
                            rate = (((frameIndex - frameCount)*-1)-1 )/ (float)(frameCount/2);
                        }

                        // frameIndex still holds the previous index here; while it is below
                        // frameCount this selects entry 0.
                        int tbl = (int)(frameIndex / frameCount);

                        moveY = move_tbl[tbl];

                        // A new index smaller than the old one means the count wrapped past
                        // frameCount.
                        if( index < frameIndex )
                        {
                            dstY *= -1;
                            moveY*= -1;
                        }

                        this.frameIndex = index;
                        this.needUpdateSprite = true;
                    }
                }
            }

        }

        protected override void Render()
        {
            if( this.needUpdateSprite )
            {
                UpdateUISpriteBeforeRender();
            }

            base.Render();
        }

        private void UpdateUISpriteBeforeRender()
        {

            // If any image is missing all three tiles are hidden and the flag cleared; if all are
            // set but one is not yet Ready, the flag stays set so the write is retried on the next
            // Render.
            if( sprt1.Image != null  && sprt2.Image != null && sprt3.Image != null)
            {

                if(sprt1.Image.Ready && sprt2.Image.Ready && sprt3.Image.Ready)
                {
                    sprt1.Visible = true;
                    sprt2.Visible = true;
                    sprt3.Visible = true;

                    UISpriteUnit unit = this.sprt1.GetUnit( 0 );
                    unit.X = offsetX1;
                    unit.Y = OffsetY;
                    unit.Width = FrameWidth;
                    unit.Height =FrameHeight;

                    // Only U is swapped for mirroring; every tile uses the full V range,
                    // FrameWidth by FrameHeight, at the shared OffsetY.
                    if(rev1)
                    {
                        unit.U1 = 0.0f;
                        unit.U2 = 1.0f;
                    }
                    else
                    {
                        unit.U1 = 1.0f;
                        unit.U2 = 0.0f;
                    }

                    unit.V1 = 0.0f;
                    unit.V2 = 1.0f;

                    UISpriteUnit unit2 = this.sprt2.GetUnit( 0 );
                    unit2.X = offsetX2;
                    unit2.Y = OffsetY;
                    unit2.Width = FrameWidth;
                    unit2.Height =FrameHeight;
                    if(rev2)
                    {
                        unit2.U1 = 0.0f;
                        unit2.U2 = 1.0f;
                    }
                    else
                    {
                        unit2.U1 = 1.0f;
                        unit2.U2 = 0.0f;
                    }
                    unit2.V1 = 0.0f;
                    unit2.V2 = 1.0f;

                    UISpriteUnit unit3 = this.sprt3.GetUnit( 0 );
                    unit3.X = offsetX3;
                    unit3.Y = OffsetY;
                    unit3.Width = FrameWidth;
                    unit3.Height =FrameHeight;
                    if(rev3)
                    {
                        unit3.U1 = 0.0f;
                        unit3.U2 = 1.0f;
                    }
                    else
                    {
                        unit3.U1 = 1.0f;
                        unit3.U2 = 0.0f;
                    }
                    unit3.V1 = 0.0f;
                    unit3.V2 = 1.0f;
                    this.needUpdateSprite = false;
                }
            }
            else
            {
                sprt1.Visible = false;
                sprt2.Visible = false;
                sprt3.Visible = false;
                this.needUpdateSprite = false;
            }
        }
    }
}
