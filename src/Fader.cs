/*
 * Covers the screen with a full-size image and fades it away or back in through UI effects, with
 * IsFade tracking whether an effect is running. FadeIn runs a fade-out effect on the image so the
 * scene beneath appears, then hides the image when that effect stops. FadeOut resets alpha to full
 * and runs a fade-in effect so the image covers the scene. Each effect's EffectStopped handler
 * clears IsFade, so callers check it before starting the next fade.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.Model;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

namespace Mellavia
{
    /// <summary>
    /// フェードクラス
    /// 呼び出し側はIsFadeがfalseであることを確認してから操作してください
    /// </summary>
    public class Fader : IDisposable
    {
        /// <summary>
        /// Unloads the asset from the image cache before disposing it, then drops the reference so
        /// the box no longer points at a disposed asset.
        /// </summary>
        public void Dispose()
        {
            // ImageAsset
            FadeImage.Image.UnloadFromCache();
            FadeImage.Image.Dispose();
            FadeImage.Image = null;
        }

        /// <summary>
        /// True from the start of FadeIn or FadeOut until that effect's stop handler runs.
        /// </summary>
        public bool IsFade
        {
            get;
            set;
        }

        public ImageBox FadeImage
        {
            get;
            set;
        }

        public Fader()
        {
            // The mask starts opaque and visible at 1280x720, so the screen stays covered until
            // FadeIn is called.
            this.FadeImage = new ImageBox();
            this.FadeImage.Name = "FadeImage";
            this.FadeImage.Image = new ImageAsset("/Application/C/UI/Common/bg_fade.png");
            // 拡縮方法
            this.FadeImage.ImageScaleType = ImageScaleType.NinePatch;
            // 折り返し回数
            this.FadeImage.NinePatchMargin = new NinePatchMargin(1,1,1,1);
            // 表示位置
            this.FadeImage.SetPosition(0f, 0f);
            // 表示サイズ
            this.FadeImage.SetSize(1280f, 720f);
            // Anchors
            this.FadeImage.Anchors = Anchors.None;
            // Visible
            this.FadeImage.Visible = true;
            // Alpha
            this.FadeImage.Alpha = 1.0f;
            this.IsFade = false;
        }

        public void FadeIn(float sec=1000f)
        {
            // The effect names are the inverse of the method names: fading the mask out is what
            // fades the scene in.
            FadeOutEffect fadein = new FadeOutEffect(this.FadeImage, sec, FadeOutEffectInterpolator.EaseOutQuad);
            fadein.EffectStopped += HandleFadeMaskHide;
            fadein.Start();
            this.IsFade = true;
        }

        public void FadeOut(float sec=1000f)
        {
            this.FadeImage.Alpha = 1.0f;
            FadeInEffect fadeout = new FadeInEffect(this.FadeImage, sec, FadeInEffectInterpolator.EaseOutQuad);
            fadeout.EffectStopped += HandleFadeMaskShow;
            fadeout.Start();
            this.IsFade = true;
        }
        
        public void HandleFadeMaskShow(Object sender, EventArgs e)
        {
            this.IsFade = false;
        }

        public void HandleFadeMaskHide(Object sender, EventArgs e)
        {
            // Once fully faded, the mask is hidden rather than left transparent.
            this.FadeImage.Visible = false;
            this.IsFade = false;
        }

    }
}
