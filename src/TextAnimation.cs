/*
 * Plays a timed caption effect on one sprite, which is centred on screen and drawn at a fixed
 * depth. The inherited keyframe track drives the sprite's alpha. The chosen AnimationDefine adds
 * parallel SetAnimation tracks that write offset, scale, angle or grey level into the same sprite.
 * A separate four-keyframe dim track is sized so that it ends on the same frame as the caption.
 * The constructor fills every track before first use. Each Process call then advances the alpha
 * track, the dim track and the extra tracks in a fixed order, and callers can read the dim track's
 * progress through GetAnimationRate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
    /// <summary>
    /// テキストのアニメーション
    /// </summary>
    public class TextAnimation : EffectAnimation
    {
        /// <summary>
        /// アニメーション定義
        /// </summary>
        public enum AnimationDefine
        {
            //! アルファ変化のみ
            Alpha,
            //! 勝利
            Win,
            //! 敗北
            Lose,
            //! ゲームオーバー
            GameOver,
            //! ダブルアップ
            DoubleUp,
            //! NOPAIR/ONEPAIR
            NoPairAndOnePair,
            //! ハンド
            Hand,
            //! ブラックジャック
            BlackJack,
            //! ミッションクリア
            MissionClear,
            //! ミッション失敗
            MissionFailed,
        };

        //! セットアニメーション
        private class SetAnimation : EffectAnimation
        {
            //! セット
            private Action<float> Setter;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="inFrameCount">フレーム数</param>
            /// <param name="inSetter">設定するやつ</param>
            public SetAnimation(uint inFrameCount, Action<float> inSetter) : base(inFrameCount)
            {
                // Stored so that Process can call it on every update with the track's current
                // value. The lambdas passed in read this.TargetSprite each time they run, so they
                // always write to whatever sprite is set at that moment, not the one set when they
                // were made.
                this.Setter = inSetter;
            }

            /// <summary>
            /// 更新処理
            /// </summary>
            public override void Process()
            {
                // The base update runs first, so the setter receives the value after this update's
                // step and not the one from the previous call.
                base.Process();
                this.Setter(this.GetNowValue());
            }
        }

        /// <summary>
        /// アニメーション数の取得
        /// </summary>
        /// <param name="inAnimationDefine">アニメーション定義</param>
        /// <returns>アニメーション数の取得</returns>
        /// <exception cref="InvalidOperationException">定義がおかしい場合</exception>
        private static uint GetAnimationCount(AnimationDefine inAnimationDefine)
        {
            // Each count must equal the number of keyframe indices that
            // SetFrameFromAnimationDefine fills for the same define. For example, Alpha sets
            // indices 0 to 3, so it returns 4, and Lose sets 0 to 10, so it returns 11. The
            // constructor passes this value to the base class before the keyframes are written.
            switch (inAnimationDefine)
            {
                case AnimationDefine.Alpha:
                    return 4;
                case AnimationDefine.Win:
                    return 8;
                case AnimationDefine.Lose:
                    return 11;
                case AnimationDefine.GameOver:
                    return 9;
                case AnimationDefine.DoubleUp:
                    return 7;
                case AnimationDefine.NoPairAndOnePair:
                    return 5;
                case AnimationDefine.Hand:
                    return 9;
                case AnimationDefine.BlackJack:
                    return 7;
                case AnimationDefine.MissionClear:
                    return 5;
                case AnimationDefine.MissionFailed:
                    return 12;
                default:
                    break;
            }
            // Reached only for a value outside the named members, such as an integer cast to
            // AnimationDefine. Because this runs in the constructor's base-initializer, such a
            // value stops the object from being built.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// 表示タイミングのインデックス取得
        /// </summary>
        /// <returns>表示タイミングのインデックス</returns>
        private static int GetAppearTimingIndex()
        {
            // The same index is used for every define. It is the keyframe that carries the SE name
            // for most defines, but DoubleUp attaches the SE name to keyframe 3 and Hand attaches
            // it to keyframe 2.
            return 1;
        }

        /// <summary>
        /// セットアニメーション群
        /// </summary>
        List<SetAnimation> SetAnimations = new List<SetAnimation>();

        /// <summary>
        /// テキスト消去するのかどうか
        /// </summary>
        public bool IsEraseText
        {
            get;
            set;
        }

        /// <summary>
        /// 適当さんすいとの灰色かぶせ
        /// </summary>
        private EffectAnimation DimAnimation = new EffectAnimation(4);

        /// <summary>
        /// アニメーション定義
        /// </summary>
        AnimationDefine mAnimationDefine;

        /// <summary>
        /// ターゲット
        /// </summary>
        private Sprite2D TargetSprite
        {
            // Assigned only through SetTargetSprite, which also positions the sprite. All
            // SetAnimation setters and Process write to this sprite.
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inTargetSprite">ターゲットのスプライト</param>
        /// <param name="inAnimationDefine">アニメーション定義</param>
        /// <param name="inSEName">SF名</param>
        public TextAnimation(Sprite2D inTargetSprite, AnimationDefine inAnimationDefine = AnimationDefine.Alpha, string inSEName = null) : base(GetAnimationCount(inAnimationDefine))
        {
            // Placing the sprite first is not required by the track lambdas, since they look up
            // TargetSprite only when they run.
            this.SetTargetSprite(inTargetSprite);
            // Must be assigned before the next call, because SetFrameFromAnimationDefine chooses
            // its keyframes by switching on this field.
            this.mAnimationDefine = inAnimationDefine;
            // The base constructor has already created GetAnimationCount(define) keyframe slots,
            // so these SetFrame calls fill slots that already exist. A null inSEName is passed
            // through unchanged.
            this.SetFrameFromAnimationDefine(inSEName);
        }

        /// <summary>
        /// 表示タイミングかどうか
        /// </summary>
        public bool IsAppearEndTiming()
        {
            // mIndex and mFrameCount are state of the base alpha track. The check is true when
            // that track is at keyframe 1 with its counter at zero.
            return mIndex == GetAppearTimingIndex() && mFrameCount == 0;
        }

        /// <summary>
        /// フレームの設定
        /// </summary>
        /// <param name="inSEName">SF名</param>
        private void SetFrameFromAnimationDefine(string inSEName)
        {
            // In each case the first block writes the alpha keyframes (values 0 to 255, later cast
            // to byte) and attaches inSEName to one of them. Each extra track is built with the
            // same keyframe count and the same wait counts as the alpha track, so all tracks
            // change keyframe on the same update. Any change to one wait count must be made in
            // every track of that case, and in GetAnimationCount if a keyframe is added.
            switch (this.mAnimationDefine)
            {
                case AnimationDefine.Alpha:
                    {
                        // Alpha uses only the base track and adds no SetAnimation. Its waits are 5
                        // + 15 + 30 + 0, which gives 50 frames in all.
                        this.SetFrame(0, 0.0f, 5);
                        this.SetFrame(1, 255.0f, 15, 0, inSEName);
                        this.SetFrame(2, 255.0f, 30);
                        this.SetFrame(3, 0.0f, 0);
                    }
                    break;
                case AnimationDefine.Win:
                    {
                        // Win waits total 8+1+4+40+1+6+8+0 = 68 frames. Alpha starts at 50, holds
                        // 128 for the middle keyframes and ends at 75.
                        this.SetFrame(0, 50.0f, 8);
                        this.SetFrame(1, 128.0f, 1, 0, inSEName);
                        this.SetFrame(2, 128.0f, 4);
                        this.SetFrame(3, 128.0f, 40);
                        this.SetFrame(4, 128.0f, 1);
                        this.SetFrame(5, 128.0f, 6);
                        this.SetFrame(6, 128.0f, 8);
                        this.SetFrame(7, 75.0f, 0);

                        // OffsetX
                        {
                            // The setter triples the keyframe value. The first keyframe, -502.16,
                            // puts OffsetX at about -1506.48, and the last, 500, puts it at 1500.
                            // The middle keyframes stay within ±24.
                            var anim = new SetAnimation(8, v => this.TargetSprite.OffsetX = v * 3);
                            anim.SetFrame(0, -502.16f, 8);
                            anim.SetFrame(1, 0, 1);
                            anim.SetFrame(2, 8, 4);
                            anim.SetFrame(3, 0, 40);
                            anim.SetFrame(4, 0, 1);
                            anim.SetFrame(5, -1, 6);
                            anim.SetFrame(6, -8, 8);
                            anim.SetFrame(7, 500, 0);
                            SetAnimations.Add(anim);
                        }
                        // ScaleX
                        {
                            // ScaleX is 3 at the first and last keyframes and 1 for every keyframe
                            // in between.
                            var anim = new SetAnimation(8, v => this.TargetSprite.ScaleX = v);
                            anim.SetFrame(0, 3, 8);
                            anim.SetFrame(1, 1, 1);
                            anim.SetFrame(2, 1, 4);
                            anim.SetFrame(3, 1, 40);
                            anim.SetFrame(4, 1, 1);
                            anim.SetFrame(5, 1, 6);
                            anim.SetFrame(6, 1, 8);
                            anim.SetFrame(7, 3, 0);
                            SetAnimations.Add(anim);
                        }
                        // 彩度
                        {
                            // One value is written to R, G and B alike, giving a grey level. Every
                            // keyframe here lies between 0 and 128, so the byte cast only drops
                            // the fractional part.
                            var anim = new SetAnimation(8, c =>
                                    this.TargetSprite.R = this.TargetSprite.G = this.TargetSprite.B = (byte)c);
                            anim.SetFrame(0, 0, 8);
                            anim.SetFrame(1, 128, 1);
                            anim.SetFrame(2, 128, 4);
                            anim.SetFrame(3, 128, 40);
                            anim.SetFrame(4, 128, 1);
                            anim.SetFrame(5, 128, 6);
                            anim.SetFrame(6, 128, 8);
                            anim.SetFrame(7, 0, 0);
                            SetAnimations.Add(anim);
                        }
                    }
                    break;
                case AnimationDefine.Lose:
                    {
                        // Lose waits total 8+1+4+40+1+6+4+4+10+1+0 = 79 frames. The first six
                        // keyframes match Win. Alpha then drops to 25 at keyframes 9 and 10.
                        this.SetFrame(0, 50.0f, 8);
                        this.SetFrame(1, 128.0f, 1, 0, inSEName);
                        this.SetFrame(2, 128.0f, 4);
                        this.SetFrame(3, 128.0f, 40);
                        this.SetFrame(4, 128.0f, 1);
                        this.SetFrame(5, 128.0f, 6);
                        this.SetFrame(6, 128.0f, 4);
                        this.SetFrame(7, 128.0f, 4);
                        this.SetFrame(8, 128.0f, 10);
                        this.SetFrame(9, 25.0f, 1);
                        this.SetFrame(10, 25.0f, 0);

                        // OffsetX
                        {
                            // Tripled like the Win offset. The last keyframe, 284.44, gives an
                            // OffsetX of about 853.32, while the first, -502.16, gives about
                            // -1506.48.
                            var anim = new SetAnimation(11, v => this.TargetSprite.OffsetX = v * 3);
                            anim.SetFrame(0, -502.16f, 8);
                            anim.SetFrame(1, 0, 1);
                            anim.SetFrame(2, 8, 4);
                            anim.SetFrame(3, 0, 40);
                            anim.SetFrame(4, 0, 1);
                            anim.SetFrame(5, -1, 6);
                            anim.SetFrame(6, -8, 4);
                            anim.SetFrame(7, 54.11f, 4);
                            anim.SetFrame(8, 96.52308f, 10);
                            anim.SetFrame(9, 284.4447f, 1);
                            anim.SetFrame(10, 284.44f, 0);
                            SetAnimations.Add(anim);
                        }
                        // OffsetY
                        {
                            // Also tripled. The value stays 0 through keyframe 7, then reaches
                            // about 223.05 at keyframe 8 and about 3140.64 at keyframe 10.
                            var anim = new SetAnimation(11, y => this.TargetSprite.OffsetY = y * 3);
                            anim.SetFrame(0, 0, 8);
                            anim.SetFrame(1, 0, 1);
                            anim.SetFrame(2, 0, 4);
                            anim.SetFrame(3, 0, 40);
                            anim.SetFrame(4, 0, 1);
                            anim.SetFrame(5, 0, 6);
                            anim.SetFrame(6, 0, 4);
                            anim.SetFrame(7, 0, 4);
                            anim.SetFrame(8, 74.35074f, 10);
                            anim.SetFrame(9, 1048.88f, 1);
                            anim.SetFrame(10, 1046.88f, 0);
                            SetAnimations.Add(anim);
                        }
                        // ScaleX
                        {
                            // ScaleX matches Win up to keyframe 5, then grows through 1.05 and 1.2
                            // to 1.4 by the end instead of returning to 3.
                            var anim = new SetAnimation(11, v => this.TargetSprite.ScaleX = v);
                            anim.SetFrame(0, 3, 8);
                            anim.SetFrame(1, 1, 1);
                            anim.SetFrame(2, 1, 4);
                            anim.SetFrame(3, 1, 40);
                            anim.SetFrame(4, 1, 1);
                            anim.SetFrame(5, 1, 6);
                            anim.SetFrame(6, 1.05f, 4);
                            anim.SetFrame(7, 1.2f, 4);
                            anim.SetFrame(8, 1.2f, 10);
                            anim.SetFrame(9, 1.4f, 1);
                            anim.SetFrame(10, 1.4f, 0);
                            SetAnimations.Add(anim);

                        }
                        // AngleDeg
                        {
                            // The angle stays 0 until keyframe 8 (36.84 degrees) and reaches
                            // 137.95 degrees for the last two keyframes, in step with the OffsetY
                            // move.
                            var anim = new SetAnimation(11, a => this.TargetSprite.AngleDeg = a);
                            anim.SetFrame(0, 0, 8);
                            anim.SetFrame(1, 0, 1);
                            anim.SetFrame(2, 0, 4);
                            anim.SetFrame(3, 0, 40);
                            anim.SetFrame(4, 0, 1);
                            anim.SetFrame(5, 0, 6);
                            anim.SetFrame(6, 0, 4);
                            anim.SetFrame(7, 0, 4);
                            anim.SetFrame(8, 36.84f, 10);
                            anim.SetFrame(9, 137.95f, 1);
                            anim.SetFrame(10, 137.95f, 0);
                            SetAnimations.Add(anim);
                        }
                        // 彩度
                        {
                            // Grey level holds 128 like Win, but falls to 0 at keyframes 9 and 10,
                            // together with the drop in alpha.
                            var anim = new SetAnimation(11, c =>
                                    this.TargetSprite.R = this.TargetSprite.G = this.TargetSprite.B = (byte)c);
                            anim.SetFrame(0, 0, 8);
                            anim.SetFrame(1, 128, 1);
                            anim.SetFrame(2, 128, 4);
                            anim.SetFrame(3, 128, 40);
                            anim.SetFrame(4, 128, 1);
                            anim.SetFrame(5, 128, 6);
                            anim.SetFrame(6, 128, 4);
                            anim.SetFrame(7, 128, 4);
                            anim.SetFrame(8, 128, 10);
                            anim.SetFrame(9, 0, 1);
                            anim.SetFrame(10, 0, 0);
                            SetAnimations.Add(anim);
                        }
                    }
                    break;
                case AnimationDefine.GameOver:
                    {
                        // GameOver waits total 6+2+4+4+5+6+7+30+0 = 64 frames. After keyframe 0,
                        // alpha stays at 128 to the end, so this caption does not fade out through
                        // alpha.
                        this.SetFrame(0, 0.0f, 6);
                        this.SetFrame(1, 128.0f, 2, 0, inSEName);
                        this.SetFrame(2, 128, 4);
                        this.SetFrame(3, 128, 4);
                        this.SetFrame(4, 128, 5);
                        this.SetFrame(5, 128, 6);
                        this.SetFrame(6, 128, 7);
                        this.SetFrame(7, 128, 30);
                        this.SetFrame(8, 128, 0);

                        // ScaleX
                        {
                            // ScaleX starts at 0.01 and overshoots 1 by a shrinking amount: 1.15,
                            // then 1.1, then 1.05, with a return to 1 after each.
                            var anim = new SetAnimation(9, v => this.TargetSprite.ScaleX = v);
                            anim.SetFrame(0, 0.01f, 6);
                            anim.SetFrame(1, 1f, 2);
                            anim.SetFrame(2, 1.15f, 4);
                            anim.SetFrame(3, 1f, 4);
                            anim.SetFrame(4, 1.1f, 5);
                            anim.SetFrame(5, 1f, 6);
                            anim.SetFrame(6, 1.05f, 7);
                            anim.SetFrame(7, 1f, 30);
                            anim.SetFrame(8, 1f, 0);
                            SetAnimations.Add(anim);

                        }
                        // ScaleY
                        {
                            // ScaleY starts at 0 and reaches 1 by keyframe 2, where it stays while
                            // ScaleX goes on overshooting.
                            var anim = new SetAnimation(9, y => this.TargetSprite.ScaleY = y);
                            anim.SetFrame(0, 0, 6);
                            anim.SetFrame(1, 0.8f, 2);
                            anim.SetFrame(2, 1, 4);
                            anim.SetFrame(3, 1, 4);
                            anim.SetFrame(4, 1, 5);
                            anim.SetFrame(5, 1, 6);
                            anim.SetFrame(6, 1, 7);
                            anim.SetFrame(7, 1, 30);
                            anim.SetFrame(8, 1, 0);
                            SetAnimations.Add(anim);

                        }
                        // 彩度
                        {
                            // Grey level goes from 0 to 128 at keyframe 1 and holds there to the
                            // end.
                            var anim = new SetAnimation(9, c =>
                                    this.TargetSprite.R = this.TargetSprite.G = this.TargetSprite.B = (byte)c);
                            anim.SetFrame(0, 0, 6);
                            anim.SetFrame(1, 128, 2);
                            anim.SetFrame(2, 128, 4);
                            anim.SetFrame(3, 128, 4);
                            anim.SetFrame(4, 128, 5);
                            anim.SetFrame(5, 128, 6);
                            anim.SetFrame(6, 128, 7);
                            anim.SetFrame(7, 128, 30);
                            anim.SetFrame(8, 128, 0);
                            SetAnimations.Add(anim);
                        }
                    }
                    break;
                case AnimationDefine.DoubleUp:
                    {
                        // DoubleUp waits total 6+6+4+40+6+6+0 = 68 frames. Here the SE name is
                        // attached to keyframe 3, the 40-frame hold, and not to keyframe 1.
                        this.SetFrame(0, 0.0f, 6);
                        this.SetFrame(1, 25f, 6);
                        this.SetFrame(2, 128, 4);
                        this.SetFrame(3, 128, 40, 0, inSEName);
                        this.SetFrame(4, 128, 6);
                        this.SetFrame(5, 0, 6);
                        this.SetFrame(6, 0, 0);

                        // ScaleX
                        {
                            // ScaleX mirrors itself: 1.5, 1.3, 1.1 on the way in, 1 during the
                            // hold, and 1.3, 1.5 on the way out.
                            var anim = new SetAnimation(7, v => this.TargetSprite.ScaleX = v);
                            anim.SetFrame(0, 1.5f, 6);
                            anim.SetFrame(1, 1.3f, 6);
                            anim.SetFrame(2, 1.1f, 4);
                            anim.SetFrame(3, 1f, 40);
                            anim.SetFrame(4, 1f, 6);
                            anim.SetFrame(5, 1.3f, 6);
                            anim.SetFrame(6, 1.5f, 0);
                            SetAnimations.Add(anim);

                        }
                        // ScaleY
                        {
                            // ScaleY starts and ends at 0.01 and is 1 during the hold, so the
                            // caption opens and closes vertically.
                            var anim = new SetAnimation(7, y => this.TargetSprite.ScaleY = y);
                            anim.SetFrame(0, 0.01f, 6);
                            anim.SetFrame(1, 0.5f, 6);
                            anim.SetFrame(2, 1.1f, 4);
                            anim.SetFrame(3, 1f, 40);
                            anim.SetFrame(4, 1f, 6);
                            anim.SetFrame(5, 0.5f, 6);
                            anim.SetFrame(6, 0.01f, 0);
                            SetAnimations.Add(anim);

                        }
                        // 彩度
                        {
                            // Grey level stays 0 for the first two keyframes and is 128 only for
                            // keyframes 2 to 4.
                            var anim = new SetAnimation(7, c =>
                                this.TargetSprite.R = this.TargetSprite.G = this.TargetSprite.B = (byte)c);
                            anim.SetFrame(0, 0f, 6);
                            anim.SetFrame(1, 0, 6);
                            anim.SetFrame(2, 128, 4);
                            anim.SetFrame(3, 128, 40);
                            anim.SetFrame(4, 128, 6);
                            anim.SetFrame(5, 0, 6);
                            anim.SetFrame(6, 0, 0);
                            SetAnimations.Add(anim);
                        }
                    }
                    break;
                case AnimationDefine.NoPairAndOnePair:
                    {
                        // NoPairAndOnePair waits total 6+40+6+6+0 = 58 frames. Alpha goes 0, 128,
                        // 128, 25, 0.
                        this.SetFrame(0, 0.0f, 6);
                        this.SetFrame(1, 128f, 40, 0, inSEName);
                        this.SetFrame(2, 128, 6);
                        this.SetFrame(3, 25, 6);
                        this.SetFrame(4, 0, 0);

                        // ScaleXY
                        {
                            // A single value drives both scale axes, going 1.2, 1, 1, 1.5, 2, so
                            // the caption shrinks in and grows while it fades.
                            var anim = new SetAnimation(5, s => this.TargetSprite.ScaleX = this.TargetSprite.ScaleY = s);
                            anim.SetFrame(0, 1.2f, 6);
                            anim.SetFrame(1, 1f, 40);
                            anim.SetFrame(2, 1f, 6);
                            anim.SetFrame(3, 1.5f, 6);
                            anim.SetFrame(4, 2f, 0);
                            SetAnimations.Add(anim);
                        }
                    }
                    break;
                case AnimationDefine.Hand:
                    {
                        // Hand waits total 5+8+2+3+40+6+6+20+0 = 90 frames. The SE name is
                        // attached to keyframe 2.
                        this.SetFrame(0, 0.0f, 5);
                        this.SetFrame(1, 25f, 8);
                        this.SetFrame(2, 128, 2, 0, inSEName);
                        this.SetFrame(3, 128, 3);
                        this.SetFrame(4, 128, 40);
                        this.SetFrame(5, 128, 6);
                        this.SetFrame(6, 25, 6);
                        this.SetFrame(7, 0, 20);
                        this.SetFrame(8, 0, 0);

                        // ScaleX
                        {
                            // ScaleX starts at 8 while ScaleY starts at 4, so the caption begins
                            // stretched sideways. Both axes match from keyframe 1 on.
                            var anim = new SetAnimation(9, x => this.TargetSprite.ScaleX = x);
                            anim.SetFrame(0, 8f, 5);
                            anim.SetFrame(1, 1.5f, 8);
                            anim.SetFrame(2, 1f, 2);
                            anim.SetFrame(3, 1.2f, 3);
                            anim.SetFrame(4, 1f, 40);
                            anim.SetFrame(5, 1f, 6);
                            anim.SetFrame(6, 1.5f, 6);
                            anim.SetFrame(7, 2f, 20);
                            anim.SetFrame(8, 2f, 0);
                            SetAnimations.Add(anim);

                        }
                        // ScaleY
                        {
                            var anim = new SetAnimation(9, y => this.TargetSprite.ScaleY = y);
                            anim.SetFrame(0, 4f, 5);
                            anim.SetFrame(1, 1.5f, 8);
                            anim.SetFrame(2, 1, 2);
                            anim.SetFrame(3, 1.2f, 3);
                            anim.SetFrame(4, 1f, 40);
                            anim.SetFrame(5, 1f, 6);
                            anim.SetFrame(6, 1.5f, 6);
                            anim.SetFrame(7, 2f, 20);
                            anim.SetFrame(8, 2f, 0);
                            SetAnimations.Add(anim);

                        }
                        // AngleDeg
                        {
                            // The angle goes 360, 180, 0 over the first three keyframes and then
                            // stays 0.
                            var anim = new SetAnimation(9, deg => this.TargetSprite.AngleDeg = deg);
                            anim.SetFrame(0, 360, 5);
                            anim.SetFrame(1, 180, 8);
                            anim.SetFrame(2, 0, 2);
                            anim.SetFrame(3, 0, 3);
                            anim.SetFrame(4, 0, 40);
                            anim.SetFrame(5, 0, 6);
                            anim.SetFrame(6, 0, 6);
                            anim.SetFrame(7, 0, 20);
                            anim.SetFrame(8, 0, 0);
                            SetAnimations.Add(anim);
                        }
                        // 彩度
                        {
                            // Grey level is 0 for keyframes 0 and 1, 128 for keyframes 2 to 5, and
                            // 0 again from keyframe 6.
                            var anim = new SetAnimation(9, c =>
                                this.TargetSprite.R = this.TargetSprite.G = this.TargetSprite.B = (byte)c);
                            anim.SetFrame(0, 0, 5);
                            anim.SetFrame(1, 0, 8);
                            anim.SetFrame(2, 128, 2);
                            anim.SetFrame(3, 128, 3);
                            anim.SetFrame(4, 128, 40);
                            anim.SetFrame(5, 128, 6);
                            anim.SetFrame(6, 0, 6);
                            anim.SetFrame(7, 0, 20);
                            anim.SetFrame(8, 0, 0);
                            SetAnimations.Add(anim);
                        }
                    }
                    break;
                case AnimationDefine.BlackJack:
                    {
                        // BlackJack waits total 4+1+4+40+6+4+0 = 59 frames. Alpha ends at 0.
                        this.SetFrame(0, 0.0f, 4);
                        this.SetFrame(1, 128f, 1, 0, inSEName);
                        this.SetFrame(2, 128, 4);
                        this.SetFrame(3, 128, 40);
                        this.SetFrame(4, 128, 6);
                        this.SetFrame(5, 25, 4);
                        this.SetFrame(6, 0, 0);

                        // ScaleX
                        {
                            // ScaleX goes 2, 1, 1.1, 1, 1, 0.8 and then 0.01 at the end.
                            var anim = new SetAnimation(7, x => this.TargetSprite.ScaleX = x);
                            anim.SetFrame(0, 2, 4);
                            anim.SetFrame(1, 1, 1);
                            anim.SetFrame(2, 1.1f, 4);
                            anim.SetFrame(3, 1f, 40);
                            anim.SetFrame(4, 1f, 6);
                            anim.SetFrame(5, 0.8f, 4);
                            anim.SetFrame(6, 0.01f, 0);
                            SetAnimations.Add(anim);

                        }
                        // ScaleY
                        {
                            // Same as ScaleX except keyframe 5, where ScaleY is 0.5 against
                            // ScaleX's 0.8.
                            var anim = new SetAnimation(7, y => this.TargetSprite.ScaleY = y);
                            anim.SetFrame(0, 2, 4);
                            anim.SetFrame(1, 1, 1);
                            anim.SetFrame(2, 1.1f, 4);
                            anim.SetFrame(3, 1f, 40);
                            anim.SetFrame(4, 1f, 6);
                            anim.SetFrame(5, 0.5f, 4);
                            anim.SetFrame(6, 0.01f, 0);
                            SetAnimations.Add(anim);

                        }
                        // AngleDeg
                        {
                            // The angle starts at -15, is 0 during the hold, and turns to 5 and
                            // then 15 as the caption shrinks away.
                            var anim = new SetAnimation(7, a => this.TargetSprite.AngleDeg = a);
                            anim.SetFrame(0, -15, 4);
                            anim.SetFrame(1, 0, 1);
                            anim.SetFrame(2, 0, 4);
                            anim.SetFrame(3, 0, 40);
                            anim.SetFrame(4, 0, 6);
                            anim.SetFrame(5, 5, 4);
                            anim.SetFrame(6, 15, 0);
                            SetAnimations.Add(anim);
                        }
                        // 彩度
                        {
                            // Grey level follows alpha: 0, then 128 for keyframes 1 to 4, then 0.
                            var anim = new SetAnimation(7, c =>
                                this.TargetSprite.R = this.TargetSprite.G = this.TargetSprite.B = (byte)c);
                            anim.SetFrame(0, 0, 4);
                            anim.SetFrame(1, 128, 1);
                            anim.SetFrame(2, 128, 4);
                            anim.SetFrame(3, 128, 40);
                            anim.SetFrame(4, 128, 6);
                            anim.SetFrame(5, 0, 4);
                            anim.SetFrame(6, 0, 0);
                            SetAnimations.Add(anim);
                        }
                    }
                    break;
                case AnimationDefine.MissionClear:
                    // MissionClear waits total 8+2+3+1+0 = 14 frames, the shortest of the defines.
                    // Alpha stays at 128 from keyframe 1 on.
                    SetFrame(0, 0.0f, 8);
                    SetFrame(1, 128f, 2, 0, inSEName);
                    SetFrame(2, 128f, 3);
                    SetFrame(3, 128f, 1);
                    SetFrame(4, 128f, 0);

                    // ScaleXY
                    {
                        // The grey level is copied from TargetSprite.A instead of coming from its
                        // own keyframes. Process writes A before running the tracks, so the colour
                        // uses this update's alpha.
                        var anim = new SetAnimation(5, s =>
                            {
                                this.TargetSprite.ScaleX = this.TargetSprite.ScaleY = s;
                                this.TargetSprite.R = this.TargetSprite.G = this.TargetSprite.B = TargetSprite.A;
                            });
                        anim.SetFrame(0, 2f, 8);
                        anim.SetFrame(1, 1f, 2);
                        anim.SetFrame(2, 1.1f, 3);
                        anim.SetFrame(3, 1f, 1);
                        anim.SetFrame(4, 1f, 0);
                        SetAnimations.Add(anim);
                    }
                    break;
                case AnimationDefine.MissionFailed:
                    {
                        // MissionFailed waits total 6+4+6+1+3+1+3+3+2+2+1+0 = 32 frames. Alpha is
                        // 128 at every keyframe, so only the tracks below change the caption.
                        SetFrame(0, 128f, 6);
                        SetFrame(1, 128f, 4, 0, inSEName);
                        SetFrame(2, 128f, 6);
                        SetFrame(3, 128f, 1);
                        SetFrame(4, 128f, 3);
                        SetFrame(5, 128f, 1);
                        SetFrame(6, 128f, 3);
                        SetFrame(7, 128f, 3);
                        SetFrame(8, 128f, 2);
                        SetFrame(9, 128f, 2);
                        SetFrame(10, 128f, 1);
                        SetFrame(11, 128f, 0);

                        //OffsetY
                        {
                            // Unlike the Lose offsets, this value is not tripled. OffsetY starts
                            // at -657.36 and settles at 0 after two smaller returns at keyframes 2
                            // and 4.
                            var anim = new SetAnimation(13, y => this.TargetSprite.OffsetY = y);
                            anim.SetFrame(0, -657.36f, 6);
                            anim.SetFrame(1, 0, 4);
                            anim.SetFrame(2, -53.32128f, 6);
                            anim.SetFrame(3, 0, 1, 0);
                            anim.SetFrame(4, -15.64655f, 3);
                            anim.SetFrame(5, 0, 1);
                            anim.SetFrame(6, 0, 3);
                            anim.SetFrame(7, 0, 3);
                            anim.SetFrame(8, 0, 2);
                            anim.SetFrame(9, 0, 2);
                            anim.SetFrame(10, 0, 1);
                            anim.SetFrame(11, 0, 0);
                            SetAnimations.Add(anim);
                        }
                        // AngleDeg
                        {
                            // After a -2.43 degree tilt at keyframe 2, the angle alternates 1, -1,
                            // 1, -1 over keyframes 6 to 9 and ends at 0.
                            var anim = new SetAnimation(13, a => this.TargetSprite.AngleDeg = a);
                            anim.SetFrame(0, 0, 6);
                            anim.SetFrame(1, 0, 4);
                            anim.SetFrame(2, -2.43f, 6);
                            anim.SetFrame(3, 0, 1, 0);
                            anim.SetFrame(4, 0, 3);
                            anim.SetFrame(5, 0, 1);
                            anim.SetFrame(6, 1, 3);
                            anim.SetFrame(7, -1, 3);
                            anim.SetFrame(8, 1, 2);
                            anim.SetFrame(9, -1, 2);
                            anim.SetFrame(10, 0, 1);
                            anim.SetFrame(11, 0, 0);
                            SetAnimations.Add(anim);
                        }
                    }
                    break;
                // Not reached for a define that GetAnimationCount rejects, because that method
                // already threw in the base initializer.
                default:
                    break;
            }
            // Must run after the switch, because it sums the wait counts that the SetFrame calls
            // above have just written.
            SetDimEffect();
        }

        /// <summary>
        /// 適当さんすいとの灰色かぶせ
        /// </summary>
        private void SetDimEffect()
        {
            // Sums the waits of every base keyframe. The last keyframe's wait is 0 in every
            // define, so this is the time the caption takes from start to end.
            var frameCount = this.mFrames.Select(v => v.mWaitFrameCount).Sum();
            // The dim overlay uses a ramp-up of up to 5 frames, a middle hold and a fade-out of up
            // to 30 frames, so its total equals the caption's total. For Alpha the middle hold is
            // 50-30-5 = 15 frames. For Win it is 33.
            var rampUpCount = Math.Min(5, frameCount);
            // The fade-out is capped by what is left after the ramp-up, so the middle segment
            // computed below is never negative. For MissionClear, 14 frames give a ramp of 5, a
            // fade of 9 and a middle of 0. For MissionFailed, 32 frames give 5, 27 and 0.
            var fadeOutCount = Math.Min(30, frameCount - rampUpCount);
            // The dim keyframe values go 0, 255, 255, 0. Keyframe 0's wait is the ramp-up.
            DimAnimation.SetFrame(0, 0f, rampUpCount);
            // The middle segment takes whatever time remains after the ramp-up and fade-out
            // frames, so the overlay ends on the same frame as the caption.
            DimAnimation.SetFrame(1, 255f, frameCount - rampUpCount - fadeOutCount);
            // The fade-out wait sits on keyframe 2, whose value of 255 leads to the final 0 at
            // keyframe 3.
            DimAnimation.SetFrame(2, 255f, fadeOutCount);
            // The last keyframe has a wait of 0, matching the last keyframe of every alpha track.
            DimAnimation.SetFrame(3, 0f, 0);
        }

        /// <summary>
        /// 対象のスプライト設定
        /// </summary>
        /// <param name="inTargetSprite">対象のスプライト</param>
        public void SetTargetSprite(Sprite2D inTargetSprite)
        {
            this.TargetSprite = inTargetSprite;
            // Centres the sprite on the 2D display. Each define's offsets, scales and angle are
            // then applied around this position.
            this.TargetSprite.X = Display.Width2D / 2;
            this.TargetSprite.Y = Display.Height2D / 2;

            // The same depth is set for every target, whichever define is used.
            this.TargetSprite.Z = 100f;
        }

        /// <summary>
        /// アニメーションの率を取得
        /// </summary>
        /// <returns>アニメーションの率</returns>
        public float GetAnimationRate()
        {
            // Divides the dim track value by 255 to give a rate between 0 and 1. For example,
            // during the middle hold the value 255 gives 1.0, and at the start and end the value 0
            // gives 0.
            return this.DimAnimation.GetNowValue() / 255.0f;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public override void Process()
        {
            // The base alpha track and DimAnimation advance on the same update. Since their totals
            // are equal, they finish together.
            base.Process();
            this.DimAnimation.Process();
            // Every alpha keyframe lies between 0 and 255, so the byte cast keeps the value apart
            // from the fraction. A must be written before the loop below, because the MissionClear
            // setter reads it.
            this.TargetSprite.A = (byte)GetNowValue();
            // The extra tracks run last. Each one writes a different sprite property, except
            // MissionClear, which writes scale and colour from a single track.
            foreach (var anim in this.SetAnimations)
            {
                anim.Process();
            }
        }
    }
}
