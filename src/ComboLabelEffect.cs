/*
 * Shows a combo count as a row of digits followed by a label, with a translucent plate behind the
 * run of blocks that made the combo. Start places the effect, sets up every animation, resets the
 * phase and turns on IsDraw. Each frame, Update moves a four-step phase machine along: wait, grow
 * in vertically, hold, then stretch sideways while collapsing. The alpha and color animations run
 * every frame regardless of phase. Draw reads the current animation values and reuses one digit
 * sprite for every digit by moving it and changing its texture cell before each draw.
 */
using System;
using Sce.PlayStation.Core;

namespace Mellavia {
    /// <summary>
    /// コンボ数表示演出の描画
    /// </summary>
    public class ComboLabelEffect : libdef, IDisposable {
        /// <summary>
        /// 数字画像
        /// </summary>
        private Sprite2D numSp;
        /// <summary>
        /// テキスト画像
        /// </summary>
        private Sprite2D textSp;
        /// <summary>
        /// 背景画像
        /// </summary>
        private Sprite2D backSp;
        /// <summary>
        /// テキストのアニメーション管理用
        /// </summary>
        private Animation delayAnim;
        /// <summary>
        /// テキストのアニメーション管理用
        /// </summary>
        private Animation waitAnim;
        /// <summary>
        /// テキストのアニメーション管理用
        /// </summary>
        private Animation scaleAnimX;
        /// <summary>
        /// テキストのアニメーション管理用
        /// </summary>
        private Animation scaleAnimY;
        /// <summary>
        /// アルファ値アニメーション管理用
        /// </summary>
        private IntAnimation alphaAnim;
        /// <summary>
        /// R値アニメーション管理用
        /// </summary>
        private IntAnimation rAnim;
        /// <summary>
        /// G値アニメーション管理用
        /// </summary>
        private IntAnimation gAnim;
        /// <summary>
        /// B値アニメーション管理用
        /// </summary>
        private IntAnimation bAnim;
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public bool IsDraw { get; set; }
        /// <summary>
        /// 表示するコンボ数
        /// </summary>
        private string numStr;
        /// <summary>
        /// 演出の再生状況
        /// 0：ディレイ中の待ち時間
        /// 1：拡大しながらふわっと表示
        /// 2：待ち時間
        /// 3：横に拡大しつつ背景版と共に消える
        /// </summary>
        private int phase;

        /// <summary>
        /// 背景座標
        /// </summary>
        private Vector2 backPos;
        /// <summary>
        /// 背景サイズ
        /// </summary>
        private Vector2 backSize;
        /// <summary>
        /// 背景Z座標
        /// </summary>
        private float backZ;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboLabelEffect() {

            //画像読み込み時の初期化
            numSp = new Sprite2D("/Application/C/puzzleData/puz_combo_num.png", PuzzleMain.asyncLoad);
            // The digit texture holds ten cells side by side, so a 360 px wide texture gives 36 px
            // cells. Draw hardcodes 36 as the cell step, so the layout only matches when the
            // texture is 360 px wide.
            numSp.SetOnLoadDelegate(() => {
                    numSp.SetDefaultSize();
                    //一枚の幅に
                    float onceSize = numSp.TextureUV.Width / 10;
                    numSp.Width = onceSize;
                    //表示サイズに
                    numSp.TextureUV.Width = onceSize;
                    //拡大・縮小するためのセンター値
                    numSp.CenterX = onceSize / 2;
                });
            textSp = new Sprite2D("/Application/C/puzzleData/puz_combo_label.png", PuzzleMain.asyncLoad);
            textSp.SetOnLoadDelegate(() => {
                    textSp.SetDefaultSize();
                });
            backSp = new Sprite2D("/Application/C/puzzleData/puz_block_union.png", PuzzleMain.asyncLoad);
            backSp.SetOnLoadDelegate(() => {
                    backSp.SetDefaultSize();
                });

            //アニメーションの初期化
            delayAnim = new Animation(2, true);
            // The four float animations stay suspended until Start resumes them; the alpha and
            // color animations are not suspended here.
            delayAnim.Suspend();
            waitAnim = new Animation(2, true);
            waitAnim.Suspend();
            scaleAnimX = new Animation(2, true);
            scaleAnimX.Suspend();
            scaleAnimY = new Animation(2, true);
            scaleAnimY.Suspend();
            alphaAnim = new IntAnimation(2, false);
            rAnim = new IntAnimation(4);
            gAnim = new IntAnimation(4);
            bAnim = new IntAnimation(4);

            //諸初期化
            ScaleX = ScaleY = 1;
            // IsDraw starts false, so Update and Draw return immediately until Start is called.
            phase = 0;
            IsDraw = false;
        }

        /// <summary>
        /// リソース破棄
        /// </summary>
        public void Dispose() {
            // Only the three sprites are released here; the animation objects are left alone.
            numSp.Dispose();
            numSp = null;
            textSp.Dispose();
            textSp = null;
            backSp.Dispose();
            backSp = null;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="elapsedTime"></param>
        public void Update(float elapsedTime) {
            //表示してない場合はここまで
            if (!IsDraw) return;

            //演出の進行に合わせてアニメーションを管理
            switch (phase) {
                // Phase 0 only waits for delayAnim to finish; the sprites were given a Y scale of
                // 0 by Start, so nothing shows yet.
                case 0:
                    delayAnim.Process(elapsedTime);
                    if (delayAnim.IsEndAnimation()) phase++;
                    break;
                case 1:
                    // Phase 1 grows the Y scale from 0 up to ScaleY; the single numSp sprite
                    // receives the same value as the label.
                    scaleAnimY.Process(elapsedTime);
                    textSp.ScaleY = scaleAnimY.GetNowValue();
                    for (int i = 0; i < numStr.Length; i++) {
                        numSp.ScaleY = scaleAnimY.GetNowValue();
                    }
                    if (scaleAnimY.IsEndAnimation()) phase++;
                    break;
                // Phase 2 holds until waitAnim ends, then reuses scaleAnimY to run from ScaleY
                // back to 0 for the exit in phase 3.
                case 2:
                    waitAnim.Process(elapsedTime);
                    if (waitAnim.IsEndAnimation()) {
                        phase++;
                        //横に拡大しながら徐々に消えるアニメーションを再生
                        scaleAnimY.Reset();
                        scaleAnimY.SetFrame(0, ScaleY, 5);
                        scaleAnimY.SetFrame(1, 0, 0);
                        scaleAnimY.SetForward();
                    }
                    break;
                case 3:
                    // With ScaleX 1, the label widens from 1 to 1.5 while the digits, doubled, go
                    // from 2 to 3.
                    scaleAnimX.Process(elapsedTime);
                    scaleAnimY.Process(elapsedTime);
                    textSp.ScaleX = scaleAnimX.GetNowValue();
                    textSp.ScaleY = scaleAnimY.GetNowValue();
                    //数字側も、数字間が広がるように横に伸ばす
                    for (int i = 0; i < numStr.Length; i++) {
                        numSp.ScaleX = scaleAnimX.GetNowValue() * 2;
                        numSp.ScaleY = scaleAnimY.GetNowValue();
                    }
                    //両方のアニメーションが終了したら演出完了
                    if (scaleAnimX.IsEndAnimation() && scaleAnimY.IsEndAnimation()) {
                        // Ending only clears IsDraw and leaves phase at 3; the next Start sets it
                        // back to 0.
                        IsDraw = false;
                    }
                    break;
            }

            //アルファ値、色カラー値はここで再生のみ行う
            alphaAnim.Process(elapsedTime);
            rAnim.Process(elapsedTime);
            gAnim.Process(elapsedTime);
            bAnim.Process(elapsedTime);
        }

        /// <summary>
        /// 描画
        /// </summary>
        public void Draw() {
            //表示してない場合はここまで
            if (!IsDraw) return;

            //表示開始位置を算出
            float addPosXPrime = X - 80;

            //各アニメーション値を適用しての描画
            for (int i = 0; i < numStr.Length; i++) {
                // For comboNum 12, '1' is drawn at X-80 with UV X 36 and '2' at X-44 with UV X 72,
                // picking each digit's cell from its value.
                numSp.X = addPosXPrime + i * 36;
                numSp.Y = Y;
                numSp.Z = Z;
                numSp.R = (byte)rAnim.GetNowValue();
                numSp.G = (byte)gAnim.GetNowValue();
                numSp.B = (byte)bAnim.GetNowValue();
                numSp.TextureUV.X = int.Parse(numStr[i] + "") * 36;
                numSp.Draw();
            }
            // With two digits and a label 100 px wide, this gives X-80+72+50-15 = X+27.
            textSp.X = addPosXPrime + numStr.Length * 36 + textSp.Width / 2 - 15;//36ピクセルでカットできない分の補正
            textSp.Y = Y;
            textSp.Z = Z;
            textSp.R = (byte)rAnim.GetNowValue();
            textSp.G = (byte)gAnim.GetNowValue();
            textSp.B = (byte)bAnim.GetNowValue();
            textSp.Draw();

            // The plate takes only its alpha from the animations, not the RGB values. Its center
            // is set to half its size, so backPos is the middle of the plate.
            backSp.X = backPos.X;
            backSp.Y = backPos.Y;
            backSp.Z = backZ;
            backSp.A = (byte)alphaAnim.GetNowValue();
            backSp.Width = backSize.X;
            backSp.Height = backSize.Y;
            backSp.CenterX = backSp.Width / 2;
            backSp.CenterY = backSp.Height / 2;
            backSp.Draw();
        }

        /// <summary>
        /// 演出開始
        /// </summary>
        /// <param name="block">コンボ表示地点となるブロック</param>
        /// <param name="comboNum">表示するコンボ数</param>
        /// <param name="min">最小範囲座標</param>
        /// <param name="max">最大範囲座標</param>
        /// <param name="delay">表示までの遅延時間</param>
        public void Start(PuzzleBlock block, int comboNum, Vector2 min, Vector2 max, int delay = 0) {
            // The effect is anchored to the given block's position.
            X = block.X;
            Y = block.Y;
            numStr = comboNum.ToString();
            // The label and digits start collapsed to a Y scale of 0, and phase 1 grows them in.
            textSp.ScaleX = ScaleX;
            textSp.ScaleY = 0;
            for (int i = 0; i < numStr.Length; i++) {
                numSp.ScaleX = ScaleX;
                numSp.ScaleY = 0;
            }

            //連結方向に合わせて背景の位置とサイズを設定
            if (min.X != max.X) {
                backPos.X = min.X + (max.X - min.X) / 2;
                backPos.Y = Y;
                backSize.X = (max.X - min.X) + PuzzleBase.blockSize.X;
                backSize.Y = PuzzleBase.blockSize.Y;
            } else {
                backPos.X = X;
                backPos.Y = min.Y + (max.Y - min.Y) / 2;
                backSize.X = PuzzleBase.blockSize.X;
                backSize.Y = (max.Y - min.Y) + PuzzleBase.blockSize.Y;
            }
            // The plate's depth is half a unit above the anchor block's Z.
            backZ = block.Z + 0.5f;

            //演出アニメーションの設定
            delayAnim.Resume();
            delayAnim.Reset();
            delayAnim.SetFrame(0, 0, delay);
            delayAnim.SetFrame(1, 1, 0);
            delayAnim.SetForward();

            waitAnim.Resume();
            waitAnim.Reset();
            // The hold key carries 30.
            waitAnim.SetFrame(0, 0, 30);
            waitAnim.SetFrame(1, 1, 0);
            waitAnim.SetForward();

            scaleAnimX.Resume();
            scaleAnimX.Reset();
            // scaleAnimX is only processed in phase 3, so it sits at ScaleX until the exit.
            scaleAnimX.SetFrame(0, ScaleX, 5);
            scaleAnimX.SetFrame(1, ScaleX + 0.5f, 0);
            scaleAnimX.SetForward();

            scaleAnimY.Resume();
            scaleAnimY.Reset();
            // This is the grow-in for phase 1, going from 0 to ScaleY; phase 2 overwrites these
            // keys for the exit.
            scaleAnimY.SetFrame(0, 0, 10);
            scaleAnimY.SetFrame(1, ScaleY, 0);
            scaleAnimY.SetForward();

            alphaAnim.Reset();
            // The plate alpha goes from 128 to 0 across two keys that each carry 30.
            alphaAnim.SetFrame(0, 128, 30);
            alphaAnim.SetFrame(1, 0, 30);
            alphaAnim.SetForward();
            // Together the three channels step through (128,128,128), (128,64,64), (64,128,64) and
            // (64,64,128), each key carrying rgbFrameNum.
            int rgbFrameNum = 4;

            rAnim.Reset();
            rAnim.SetFrame(0, 128, rgbFrameNum);
            rAnim.SetFrame(1, 128, rgbFrameNum);
            rAnim.SetFrame(2, 64, rgbFrameNum);
            rAnim.SetFrame(3, 64, rgbFrameNum);
            rAnim.SetForward();

            gAnim.Reset();
            gAnim.SetFrame(0, 128, rgbFrameNum);
            gAnim.SetFrame(1, 64, rgbFrameNum);
            gAnim.SetFrame(2, 128, rgbFrameNum);
            gAnim.SetFrame(3, 64, rgbFrameNum);
            gAnim.SetForward();

            bAnim.Reset();
            bAnim.SetFrame(0, 128, rgbFrameNum);
            bAnim.SetFrame(1, 64, rgbFrameNum);
            bAnim.SetFrame(2, 64, rgbFrameNum);
            bAnim.SetFrame(3, 128, rgbFrameNum);
            bAnim.SetForward();

            //演出開始
            phase = 0;
            IsDraw = true;
        }
    }
}
