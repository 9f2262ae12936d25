/*
 * Draws a cursor that steps through a list of ButtonSprite2D targets with pad buttons, glides to
 * the chosen one and lets a pad decision count as pressing it. SetTargets registers the cursor as
 * each target's Interceptor. Each frame, Process moves the selection, marks the selected target
 * and sets the state that targets read through GetInterceptState. A touch press on a target calls
 * Interrupt, which hides the cursor and clears the selection until a pad step selects again.
 * Initialize suppresses drawing until the next Process call.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
    public class CursorSprite2D : Sprite2D, IInterceptor<ButtonSprite2D.State>
    {
        public enum CursorTargetAlign
        {
            LeftUp,
            Left,
            LeftDown,
            Center,
            Up,
            RightDown,
            Right,
            Down
        }
        
        public CursorSprite2D( string inTextureFilePath
                             , CursorSprite2D.CursorTargetAlign inAlign
                             , float inZ                             = 1.0f
                             , BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL
                             )
            : this(new Material(inTextureFilePath, false)
                  ,inAlign
                  ,inZ
                  ,inBLEND_MODE
                  )
        {}

        /// <summary>
        /// Index meaning no target is chosen; the cursor is hidden and no target gets Selected.
        /// </summary>
        public const int NOT_SELECTED = -2;

        // index
        private int mIndex = NOT_SELECTED;
        /// <summary>
        /// Set by Initialize and cleared at the start of Process; Draw skips while it is set.
        /// </summary>
        private bool mInitializing = true;

        private ButtonSprite2D[]    Targets { get; set; }

        // 登録されているボタンを取得
        public ButtonSprite2D SelectedTarget
        {
            // Valid only while an index is selected, since NOT_SELECTED would index the array at
            // -2; FixTarget and ReTarget check first.
            get{ return this.Targets[this.mIndex]; }
        }
        // 選択中のボタンの番号
        public int SelectedIndex
        {
            get{ return this.mIndex; }
            set
            {
                if( value == NOT_SELECTED )
                {
                    this.Visible = false;
                    this.mIndex = NOT_SELECTED;
                }
                else
                {
                    //今までNOT_SELECTEDだったのを変更
                    if( this.mIndex == NOT_SELECTED )
                    {
                        // Leaving NOT_SELECTED, Process's next step assigns -2 + 1 = -1 and picks
                        // the first target, while its previous step assigns -2 - 1 = -3, falls to
                        // the else branch and picks the last; either way the cursor snaps there
                        // without a glide.
                        if (value == -1)
                        {
                            this.Visible = true;
                            this.mIndex = 0;
                            this.FixTarget();
                        }
                        else
                        {
                            this.Visible = true;
                            this.mIndex = this.Targets.Length - 1;
                            this.FixTarget();
                        }
                    }
                    else
                    {
                        // Wraps a step past the end, e.g. with 3 targets stepping from 2 gives 3 %
                        // 3 = 0; the target list must be non-empty.
                        this.mIndex = Math.Abs( value % this.Targets.Length );
                    }
                    // Every selection change, including Initialize's reset to 0, plays the select
                    // sound and starts a glide toward the new target.
                    StandardGameSoundEffect.Play("all_se08_press");
                    this.ReTarget();
                }
            }
        }

        /// <summary>
        /// Puts the cursor straight onto the selected target and sets both frames of each move
        /// animation to that point, so the next animation step holds it there instead of gliding.
        /// </summary>
        public void FixTarget()
        {
            if( this.SelectedIndex == NOT_SELECTED ) return;

            this.targetX = this.GetX(this.SelectedTarget);
            this.X = this.targetX;
            this.targetY = this.GetY(this.SelectedTarget);
            this.Y = this.targetY;

            this.MoveXAnimation.SetFrame(0, this.targetX, 0, -99999999, null);
            this.MoveXAnimation.SetFrame(1, this.targetX, 0, -99999999, null);
            this.MoveYAnimation.SetFrame(0, this.targetY, 0, -99999999, null);
            this.MoveYAnimation.SetFrame(1, this.targetY, 0, -99999999, null);
        }

        // ボタンの位置取得関数
        private float targetX;
        /// <summary>
        /// Point the current glide is aimed at; ReTarget compares against it so a glide starts only
        /// when the point changes.
        /// </summary>
        private float targetY;
        /// <summary>
        /// Chosen by SetCursorTargetAlign, these map a target to the point of its box the cursor
        /// goes to.
        /// </summary>
        private Func<ButtonSprite2D, float> GetX;
        private Func<ButtonSprite2D, float> GetY;

        /// <summary>
        /// ボタンの位置取得用の関数を再割り当てし、ターゲットを再設定
        /// </summary>
        /// <param name="inAlign">割り当てたい指定般</param>
        public void SetCursorTargetAlign( CursorTargetAlign inAlign    )
        {
            // Only swaps the point functions; the cursor reaches the new point at the next
            // ReTarget, which Process runs every frame. With Left, a target at X 200 and Width 80
            // gives X 160 and the target's own Y.
            switch(inAlign)
            {
                case CursorTargetAlign.LeftUp   :
                    GetX = GetTargetXFromLeftUp  ;
                    GetY = GetTargetYFromLeftUp  ;
                    break;
                case CursorTargetAlign.Left     :
                    GetX = GetTargetXFromLeft     ;
                    GetY = GetTargetYFromLeft     ;
                    break;
                case CursorTargetAlign.LeftDown :
                    GetX = GetTargetXFromLeftDown  ;
                    GetY = GetTargetYFromLeftDown  ;
                    break;
                case CursorTargetAlign.Center   :
                    GetX = GetTargetXFromCenter   ;
                    GetY = GetTargetYFromCenter   ;
                    break;
                case CursorTargetAlign.Up       :
                    GetX = GetTargetXFromUp       ;
                    GetY = GetTargetYFromUp       ;
                    break;
                case CursorTargetAlign.RightDown :
                    GetX = GetTargetXFromRightDown ;
                    GetY = GetTargetYFromRightDown ;
                    break;
                case CursorTargetAlign.Right    :
                    GetX = GetTargetXFromRight    ;
                    GetY = GetTargetYFromRight    ;
                    break;
                case CursorTargetAlign.Down     :
                    GetX = GetTargetXFromDown     ;
                    GetY = GetTargetYFromDown     ;
                    break;
            }
        }

        public void Initialize()
        {
            // After a touch press the cursor stays unselected and the flag is cleared;
            // isInterrupted starts true, so the first SetTargets also leaves it unselected until a
            // pad step.
            if( this.isInterrupted )
            {
                this.mIndex = NOT_SELECTED;
                this.isInterrupted = false;
            }
            else
            {
                // An active selection resets to the first target and snaps there.
                if( this.SelectedIndex != NOT_SELECTED )
                {
                    this.SelectedIndex = 0;
                    this.FixTarget();
                }
            }
            // Draw stays suppressed until Process clears this.
            this.mInitializing = true;
        }

        public void SetTargets(params ButtonSprite2D[] inTargets)
        {
            // Detaches the previous targets so they stop reading this cursor's state.
            if(this.Targets != null)
            {
                foreach( var it in this.Targets )
                {
                    it.Interceptor = null;
                }
            }

            this.Targets    = inTargets;
            this.Initialize();
            // Visible alone is not enough to draw; Draw also needs a selection.
            this.Visible    = true;

            for(int i = 0; i < this.Targets.Length; i++)
            {
                this.Targets[i].Interceptor = this;
            }
        }

        /// <summary>
        /// Edges use the unscaled Width and Height around X and Y, ignoring the scales and offsets
        /// that ButtonSprite2D uses for its hit rectangle.
        /// </summary>
        private float GetLeft(ButtonSprite2D inTarget)
        {
            return inTarget.X - inTarget.Width * 0.5f;
        }
        private float GetRight(ButtonSprite2D inTarget)
        {
            return inTarget.X + inTarget.Width * 0.5f;
        }
        private float GetUp(ButtonSprite2D inTarget)
        {
            return inTarget.Y - inTarget.Height * 0.5f;
        }
        private float GetDown(ButtonSprite2D inTarget)
        {
            return inTarget.Y + inTarget.Height * 0.5f;
        }

        private float GetTargetXFromLeftUp(ButtonSprite2D inTarget)
        {
            return this.GetLeft(inTarget);
        }
        private float GetTargetYFromLeftUp(ButtonSprite2D inTarget)
        {
            return this.GetUp(inTarget);
        }
        private float GetTargetXFromLeft(ButtonSprite2D inTarget)
        {
            return this.GetLeft(inTarget);
        }
        private float GetTargetYFromLeft(ButtonSprite2D inTarget)
        {
            return inTarget.Y;
        }
        private float GetTargetXFromLeftDown(ButtonSprite2D inTarget)
        {
            return this.GetLeft(inTarget);
        }
        private float GetTargetYFromLeftDown(ButtonSprite2D inTarget)
        {
            return this.GetDown(inTarget);
        }
        private float GetTargetXFromCenter(ButtonSprite2D inTarget)
        {
            return inTarget.X;
        }
        private float GetTargetYFromCenter(ButtonSprite2D inTarget)
        {
            return inTarget.Y;
        }
        private float GetTargetXFromUp(ButtonSprite2D inTarget)
        {
            return inTarget.X;
        }
        private float GetTargetYFromUp(ButtonSprite2D inTarget)
        {
            return this.GetUp(inTarget);
        }
        private float GetTargetXFromRightDown(ButtonSprite2D inTarget)
        {
            return this.GetRight(inTarget);
        }
        private float GetTargetYFromRightDown(ButtonSprite2D inTarget)
        {
            return this.GetDown(inTarget);
        }
        private float GetTargetXFromRight(ButtonSprite2D inTarget)
        {
            return this.GetRight(inTarget);
        }
        private float GetTargetYFromRight(ButtonSprite2D inTarget)
        {
            return inTarget.Y;
        }
        private float GetTargetXFromDown(ButtonSprite2D inTarget)
        {
            return inTarget.X;
        }
        private float GetTargetYFromDown(ButtonSprite2D inTarget)
        {
            return this.GetDown(inTarget);
        }

        /// <summary>
        /// Restarts a glide from the current position only on an axis whose target point changed,
        /// so calling this every frame does not restart a running glide.
        /// </summary>
        private void ReTarget()
        {
            if( this.SelectedIndex == NOT_SELECTED ) return;

            //ターゲットが変わった場合のみアニメーション
            if(this.targetX != this.GetX(this.SelectedTarget))
            {
                this.targetX = this.GetX(this.SelectedTarget);

                this.MoveXAnimation.SetFrame(0, this.X, 2, -99999999, null);
                this.MoveXAnimation.SetFrame(1, this.targetX, 0, -99999999, null);
                this.MoveXAnimation.SetForward();
            }
            if (this.targetY != this.GetY(this.SelectedTarget))
            {
                this.targetY = this.GetY(this.SelectedTarget);

                this.MoveYAnimation.SetFrame(0, this.Y, 2, -99999999, null);
                this.MoveYAnimation.SetFrame(1, this.targetY, 0, -99999999, null);
                this.MoveYAnimation.SetForward();
            }
        }

        /// <summary>
        /// Pad buttons for stepping; repeatNext and repeatPrev are counters kept between frames for
        /// WidgetDefine.PadRepeat.
        /// </summary>
        public Pad.PAD_BTN ToNext    = Pad.PAD_BTN.PAD_BTN_LD;
        public Pad.PAD_BTN ToPrev    = Pad.PAD_BTN.PAD_BTN_LU;

        private uint repeatNext = 0;
        private uint repeatPrev = 0;

        /// <summary>
        /// Two-frame move animations whose current values become X and Y on each Process;
        /// CursorAnimation supplies an extra offset used only when drawing.
        /// </summary>
        private EffectAnimation MoveXAnimation = new EffectAnimation(2, false, -1);
        private EffectAnimation MoveYAnimation = new EffectAnimation(2, false, -1);
        private EffectAnimation CursorAnimation = new EffectAnimation(2, true);

        /// <summary>
        /// What Selected targets return: DOWN while a target is selected, OK on a pad decision,
        /// UNKNOWN after a touch press so targets fall back to their own touch state.
        /// </summary>
        private ButtonSprite2D.State InterceptState = ButtonSprite2D.State.UNKNOWN;
        public bool Visible = true;

        private bool isInterrupted = true;

        public CursorSprite2D(Material inMaterial
                             , CursorSprite2D.CursorTargetAlign inAlign
                             , float inZ = 1.0f
                             , BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL)
            : base(inMaterial, inZ, inBLEND_MODE)
        {
            // Starts both move animations and targetX/targetY at the sprite's current position;
            // CursorAnimation runs between 0 and 20.
            this.SetCursorTargetAlign(inAlign);

            this.MoveXAnimation.SetFrame(0, this.X, 0, -99999999, null);
            this.MoveXAnimation.SetFrame(0, this.X, 0, -99999999, null);

            this.MoveYAnimation.SetFrame(0, this.Y, 0, -99999999, null);
            this.MoveYAnimation.SetFrame(0, this.Y, 0, -99999999, null);

            this.CursorAnimation.SetFrame(0,  0.0f,16, -99999999, null);
            this.CursorAnimation.SetFrame(1, 20.0f, 2, -99999999, null);

            this.targetX = this.X;
            this.targetY = this.Y;
        }

        protected bool PushNext()
        {
            return WidgetDefine.PadRepeat(ref this.repeatNext, this.ToNext);
        }
        protected bool PushPrev()
        {
            return WidgetDefine.PadRepeat(ref this.repeatPrev, this.ToPrev);
        }

        protected virtual bool Decided()
        {
            // Subclasses may override what counts as a decision.
            return WidgetDefine.PadDecideOn();
        }

        private int AnimationOffsetX;
        private int AnimationOffsetY;

        public void Process( bool inIsInitializeOnOK = true )
        {
            if( this.mInitializing )
            {
                this.mInitializing = false;
            }

            // Runs before this frame's step so alignment changes and moved targets are picked up;
            // a step calls ReTarget again through the SelectedIndex setter.
            this.ReTarget();
            // Next wins when both pad buttons fire in the same frame.
            if( this.PushNext() )
            {
                this.SelectedIndex += 1;
            }
            else if( this.PushPrev() )
            {
                // Stepping back from 0 is done here because the setter's Abs would turn -1 into 1,
                // not the last index.
                if( this.SelectedIndex == 0 )
                {
                    this.SelectedIndex = this.Targets.Length - 1;
                }
                else
                {
                    this.SelectedIndex -= 1;
                }
            }

            // With NOT_SELECTED no index matches, so every target clears Selected and ignores this
            // cursor.
            for(int i = 0; i < this.Targets.Length; i++)
            {
                if(i == this.SelectedIndex)
                {
                    this.Targets[i].Selected = true;
                }
                else
                {
                    this.Targets[i].Selected = false;
                }
            }

            // Nothing here changes InterceptState while unselected; Interrupt set it to UNKNOWN
            // when it cleared the selection.
            if( this.SelectedIndex != NOT_SELECTED )
            {
                this.InterceptState = ButtonSprite2D.State.DOWN;
                if( this.Decided() )
                {
                    this.InterceptState = ButtonSprite2D.State.OK;

                    // Initialize moves the selection to 0, but the Selected flags above still mark
                    // the decided target, so it reads OK this frame and DOWN from the next
                    // Process. The cursor stays hidden until SetTargets or a step from
                    // NOT_SELECTED shows it.
                    if( inIsInitializeOnOK )
                    {
                        //スプライトの非表示呼び出し追加
                        this.Visible        = false;
                        this.Initialize();
                    }
                }
            }

            /* ターゲットに移動するアニメ処理 */
            this.MoveXAnimation.Process();
            this.MoveYAnimation.Process();
            this.X = this.MoveXAnimation.GetNowValue();
            this.Y = this.MoveYAnimation.GetNowValue();

            /* 行く方向の少し前にオフセットするアニメ処理 */
            this.CursorAnimation.Process();
            // Offsets along the direction 90 degrees from AngleRad; at AngleRad 0 and an animation
            // value of 20, cos gives 0 and sin 1, so the offset is (0, 20).
            this.AnimationOffsetX = (int)(FMath.Cos(this.AngleRad + FMath.PI*0.5f) * this.CursorAnimation.GetNowValue());
            this.AnimationOffsetY = (int)(FMath.Sin(this.AngleRad + FMath.PI*0.5f) * this.CursorAnimation.GetNowValue());
        }

        public override void Draw()
        {
            if( this.Visible
                && this.SelectedIndex != NOT_SELECTED
                && !this.mInitializing )
            {
                // The offset is added only for drawing and removed afterwards, so X and Y keep
                // following the move animations.
                this.X += this.AnimationOffsetX;
                this.Y += this.AnimationOffsetY;
                base.Draw();
                this.X -= this.AnimationOffsetX;
                this.Y -= this.AnimationOffsetY;

                // ボタンのダウンステート描画はボタン自身にやってもらう
            }
        }

        public ButtonSprite2D.State GetInterceptState()
        {
            return this.InterceptState;
        }

        /// <summary>
        /// Called by a target when a touch press completes; the setter hides the cursor without
        /// sound, and isInterrupted makes the next Initialize keep it unselected.
        /// </summary>
        public void Interrupt()
        {
            this.InterceptState = ButtonSprite2D.State.UNKNOWN;

            this.SelectedIndex  = NOT_SELECTED;
            this.isInterrupted  = true;
            this.Visible = false;
        }
    }
}
