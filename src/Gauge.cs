/*
 * Draws horizontal bar gauges from a stretched one-pixel texture strip over a three-piece panel.
 * DungeonGauge keeps a target Value and a trailing PreValue. Begin moves Value by an amount,
 * clamped to 0..Max, and starts an animation that Update steps until PreValue catches up. Draw
 * then layers both bars plus an optional blinking white overlay. HitPointGauge splits a large Max
 * into stacked 333-point bars, colour-coded by layer.
 */
using System;
using Sce.PlayStation.Core;

namespace Mellavia
{
	/// <summary>
	/// ダンジョンで使用するゲージクラス
	/// </summary>
	public class DungeonGauge : libdef, IDisposable
	{
		protected Sprite2D gaugeSp;	///<ゲージスプライト
		protected int widthMax = 460;	///<横幅最大値
		protected Sprite2D backSp;	///<ゲージ背景スプライト

		protected Sprite2D blinkSp;				///<点滅ゲージ
		protected IntAnimation valueAnim;	///<値アニメーション
		protected IntAnimation blinkAnim;	///<点滅アニメーション

		private float x;
		private float y;
		private float z;
		private int preValue;
		private int value;
		private int max;
		/// <summary>
		/// Chooses the colour thresholds, the clamp direction in Begin and the depth order of the
		/// two bars. When true, the gauge turns red at high values.
		/// </summary>
		private bool isIncrease;
		private int gaugeWidth;

		// ゲージカラー
		protected Rgba white		= new Rgba(128, 128, 128, 128);
		protected Rgba green		= new Rgba(0, 128, 0, 128);
		protected Rgba yellow		= new Rgba(128, 96, 32, 128);
		protected Rgba red			= new Rgba(128, 0, 0, 128);
		protected Rgba lightGreen	= new Rgba(0, 96, 0, 128);
		protected Rgba lightYellow	= new Rgba(96, 64, 64, 128);
		protected Rgba lightRed		= new Rgba(128, 96, 96, 128);

		/// <summary>
		/// x座標をセットまたは取得(表示の中心)
		/// </summary>
		public float X
		{
			get { return this.x; }
			set { this.x = value; }
		}

		/// <summary>
		/// y座標をセットまたは取得
		/// </summary>
		public float Y
		{
			get { return this.y; }
			set { this.y = value; }
		}

		/// <summary>
		/// z値をセットまたは取得
		/// </summary>
		public float Z
		{
			get { return this.z; }
			set { this.z = value; }
		}

		/// <summary>
		/// 前回表示した値をセットまたは取得
		/// </summary>
		public int PreValue
		{
			get { return this.preValue; }
			set { this.preValue = value; }
		}

		/// <summary>
		/// 表示する値をセットまたは取得
		/// </summary>
		public int Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		/// <summary>
		/// 表示する値の最大値をセットまたは取得
		/// </summary>
		public int Max
		{
			get { return this.max; }
			set { this.max = value; }
		}

		/// <summary>
		/// ゲージの伸びる方向をセットまたは取得(左←右)
		/// </summary>
		public bool IsIncrease
		{
			get { return this.isIncrease; }
			set { this.isIncrease = value; }
		}

		/// <summary>
		/// ゲージの横幅をセットまたは取得
		/// </summary>
		public int GaugeWidth
		{
			get { return this.gaugeWidth; }
			set { this.gaugeWidth = value; }
		}

		public void SetSafetyColor(Rgba col1, Rgba col2)
		{
			this.green = col1;
			this.lightGreen = col2;
		}

		public void SetWarningColor(Rgba col1, Rgba col2)
		{
			this.yellow = col1;
			this.lightYellow = col2;
		}

		public void SetDangerColor(Rgba col1, Rgba col2)
		{
			this.red = col1;
			this.lightRed = col2;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name='max'>
		/// 表示する値の最大値
		/// </param>
		public DungeonGauge(int max)
		{
			// The fill sprites sample a strip one texture pixel wide and 24 high, and DrawGauge
			// stretches Width to the fill length.
			this.GaugeWidth = this.widthMax = 460;
			gaugeSp = new Sprite2D("/Application/C/puzzleData/puz_gauge.png", false);
			this.gaugeSp.SetOnLoadDelegate(delegate { gaugeSp.SetDefaultSize(); });
			gaugeSp.TextureUV.Width = gaugeSp.Width = 1.0f;
			gaugeSp.TextureUV.Height = 1.0f;
			gaugeSp.Height = 24;
			gaugeSp.CenterX = 0;
			gaugeSp.CenterY = gaugeSp.Height / 2;

			blinkSp = new Sprite2D("/Application/C/puzzleData/puz_gauge.png", false);
			this.blinkSp.SetOnLoadDelegate(delegate { blinkSp.SetDefaultSize(); });
			blinkSp.TextureUV.Width = blinkSp.Width = 1.0f;
			blinkSp.TextureUV.Height = blinkSp.Height = 24;
			blinkSp.CenterX = 0;
			blinkSp.CenterY = blinkSp.Height / 2;

			this.backSp = new Sprite2D("/Application/C/puzzleData/puz_gauge_back.png", PuzzleMain.asyncLoad);
			this.backSp.SetOnLoadDelegate(delegate { });
			backSp.TextureUV.Width = backSp.Width = 16;
			backSp.TextureUV.Height = backSp.Height = 32;
			backSp.CenterX = 0;
			backSp.CenterY = backSp.Height / 2;

			// Starts full, with PreValue equal to Value so that Update has nothing to animate.
			this.Value = this.max = max;
			this.PreValue = this.value;

			this.valueAnim = new IntAnimation(2, false);	// 長さ2の値アニメーションを作成
			this.blinkAnim = new IntAnimation(2, true);	// 長さ2の点滅アニメーションを作成
			// Blinking stays off until BeginBlink is called.
			this.blinkAnim.Suspend();
		}

		/// <summary>
		/// データの削除
		/// </summary>
		public virtual void Dispose()
		{
			this.gaugeSp.Dispose();	// ゲージスプライトを削除
			this.gaugeSp = null;

			this.blinkSp.Dispose();	// ゲージスプライトを削除
			this.blinkSp = null;

			this.backSp.Dispose();
			this.backSp = null;
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <param name='elapsedTime'>
		/// 経過時間(sec)
		/// </param>
		public virtual void Update(float elapsedTime)
		{
			// 点滅演算
			if (!this.blinkAnim.IsSuspend())
			{
				this.blinkAnim.Process(elapsedTime);
			}

			// 値が変わっていないなら、特に何もしない
			if (this.Value == this.PreValue)
			{
				return;
			}

			// Begin sets this animation to run from the old PreValue to the new Value. Copying its
			// current value into PreValue is what ends the updates once the two match.
			this.valueAnim.Process(elapsedTime);	// 値のアニメーションを計算
			this.PreValue = this.valueAnim.GetNowValue();	// 前回の値にセット
		}

		/// <summary>
		/// 描画
		/// </summary>
		public virtual void Draw()
		{
			this.DrawGaugePanel(this.GaugeWidth);

			// Integer thresholds on Value: with Max 100, a rising gauge is green below 50, yellow
			// below 75 and red from 75. A draining gauge is red below 25, yellow below 50 and
			// green otherwise. This first pass picks light shades for the trailing bar.
			Rgba whiteColor = red;
			if (this.IsIncrease)
			{
				whiteColor = red;
				if (this.Value < this.Max / 2)
				{
					whiteColor = green;
				}
				else if (this.Value < this.Max * 3 / 4)
				{
					whiteColor = yellow;
				}
			}
			else
			{
				whiteColor = lightGreen;
				if (this.Value < this.Max / 4)
				{
					whiteColor = lightRed;
				}
				else if (this.Value < this.Max / 2)
				{
					whiteColor = lightYellow;
				}
			}

			// Rising gauges put PreValue at z − 2 and Value at z − 1, and draining gauges swap
			// them.
			DrawGauge(this.PreValue, this.Max, whiteColor, IsIncrease ? z - 2 : z - 1);

			if (IsIncrease)
			{
				whiteColor = lightRed;
				if (this.Value < this.Max / 2)
				{
					whiteColor = lightGreen;
				}
				else if (this.Value < this.Max * 3 / 4)
				{
					whiteColor = lightYellow;
				}
			}
			else
			{
				whiteColor = green;
				if (this.Value < this.Max / 4)
				{
					whiteColor = red;
				}
				else if (this.Value < this.Max / 2)
				{
					whiteColor = yellow;
				}
			}

			DrawGauge(this.Value, this.Max, whiteColor, IsIncrease ? z - 1 : z - 2);

			// 点滅色を出す
			if (!blinkAnim.IsSuspend())
			{
				Rgba lastColor = white;
				// The overlay alpha follows the blink animation from 128 to 0.
				lastColor.A = (byte)this.blinkAnim.GetNowValue();
				DrawGauge(this.Value, this.Max, lastColor, z - 4);
			}
		}

		/// <summary>
		/// ゲージを描画
		/// </summary>
		/// <param name='val'>
		/// 値
		/// </param>
		/// <param name='max'>
		/// 最大値
		/// </param>
		/// <param name='color'>
		/// ゲージ色
		/// </param>
		/// <param name='z'>
		/// Z値
		/// </param>
		public void DrawGauge(int val, int max, Rgba color, float z, int ofsx = 0)
		{
			// Fill width is GaugeWidth × val / max in integer maths, so max must be nonzero, and X
			// moves left by half the unfilled width. For example, 460, 50 and 100 give width 230
			// at X − 115.
			int ofs = (this.widthMax - this.GaugeWidth) / 2;
			this.gaugeSp.X = this.X - ofs - (this.GaugeWidth - this.GaugeWidth * val / max) / 2 + ofsx;	// X座標をセット
			this.gaugeSp.Y = this.Y;	// Y座標をセット
			this.gaugeSp.Z = z;	// Z値
			this.gaugeSp.Color = color;	// 色(128で元の色になる)
			this.gaugeSp.Width = (this.GaugeWidth) * val / max;	// 最大値に対して値の割合を出し、横幅をゲージの横幅に合わせる
			this.gaugeSp.Draw();	// 描画
		}

		/// <summary>
		/// ゲージパネルを描画
		/// </summary>
		/// <param name='width'>
		/// 横幅
		/// </param>
		public void DrawGaugePanel(int width, int ofsx = 0)
		{
			// Draws with one sprite three times. The middle piece comes from UV X 16 and is
			// stretched to width. Then a left cap from UV X 0 and a right cap from UV X 50 − 16
			// are drawn, each one cap wide and pulled in by a quarter cap.
			int ofs = (this.widthMax - width) / 2;
			this.backSp.X = this.X - ofs + ofsx;
			this.backSp.Y = this.Y;
			this.backSp.Width = width;
			this.backSp.TextureUV.X = backSp.TextureUV.Width * 1;
			this.backSp.Z = this.Z + 0;
			this.backSp.Draw();

			this.backSp.X = this.X - width / 2 + backSp.TextureUV.Width / 4 - ofs + ofsx;
			this.backSp.Width = backSp.TextureUV.Width;
			this.backSp.TextureUV.X = backSp.TextureUV.Width * 0;
			this.backSp.Draw();

			this.backSp.X = this.X + width / 2 - backSp.TextureUV.Width / 4 - ofs + ofsx;
			this.backSp.Width = backSp.TextureUV.Width;
			this.backSp.TextureUV.X = 50 - backSp.TextureUV.Width;
			this.backSp.Draw();
		}

		/// <summary>
		/// 演出開始
		/// </summary>
		/// <param name='num'>
		/// 変動する値(増加|減少)
		/// </param>
		/// <param name='frame'>
		/// 経過フレーム
		/// </param>
		public void Begin(int num, int frame = 10)
		{
			// Rising gauges move Value up and stop at Max, and draining gauges move it down and
			// stop at 0.
			if (this.IsIncrease)
			{
				this.Value += num;
				if (this.Value > this.Max)
				{
					this.Value = this.Max;
				}
			}
			else
			{
				this.Value -= num;
				if (this.Value < 0)
				{
					this.Value = 0;
				}
			}

			// Animates from the current trailing value, so a new Begin continues from where the
			// bar is drawn now.
			this.valueAnim.Reset();
			this.valueAnim.SetFrame(0, this.PreValue, frame);		// 開始位置を登録
			this.valueAnim.SetFrame(1, this.Value, 0);	// 終了位置を登録	
			this.valueAnim.SetForward();					// 正方向で演出開始
		}

		/// <summary>
		/// 値と最大値を更新
		/// </summary>
		/// <param name='max'>
		/// 最大値
		/// </param>
		public void Reset(int max)
		{
			this.Reset(max, max);
		}

		/// <summary>
		/// 値と最大値を更新
		/// </summary>
		/// <param name='val'>
		/// 値
		/// </param>
		/// <param name='max'>
		/// 最大値
		/// </param>
		public void Reset(int val, int max)
		{
			// Setting PreValue as well skips the animation, so the bar jumps straight to val.
			this.Max = max;
			this.PreValue = this.Value = val;
		}

		/// <summary>
		/// 点滅演出開始
		/// </summary>
		/// <param name='interval'>
		/// 間隔
		/// </param>
		public void BeginBlink(int interval)
		{
			// Resumes and resets, so a repeat call restarts the fade from 128. interval is the
			// count for each keyframe.
			this.blinkAnim.Resume();
			this.blinkAnim.Reset();							// 状態をリセット
			this.blinkAnim.SetFrame(0, 128, interval);		// 開始位置を登録
			this.blinkAnim.SetFrame(1, 0, interval);		// 終了位置を登録
			this.blinkAnim.SetForward();					// 正方向で演出開始
		}

		/// <summary>
		/// 点滅を止める
		/// </summary>
		public void StopBlink()
		{
			this.blinkAnim.Suspend();
		}
	}

	public class HitPointGauge : DungeonGauge
	{
		// 目安値
		private int	gaugeLen = 333;
		private TextLabel hpIconLabel;
		public HitPointGauge(int max) : base(max)
		{
			this.hpIconLabel = new TextLabel(GameScene.mellaviaFont, "芯", 0, 0);
			hpIconLabel.Color = new Rgba(128, 0, 0, 128);
			hpIconLabel.ScaleX = hpIconLabel.ScaleY = 1.3f;
		}

		/// <summary>
		/// データの削除
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <param name='elapsedTime'>
		/// 経過時間(sec)
		/// </param>
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/// <summary>
		/// 描画
		/// </summary>
		public override void Draw()
		{
			// hpを再描画する役の数+現在描画中のもう一つを加算したものが描画枚数になる
			float z = this.Z - (this.Max) * 2 / gaugeLen - 1;

			// HPが目安値未満なら内側のゲージ枠を短くする
			int panelWidth = this.GaugeWidth;
			// A Max under one layer narrows the panel. For example, Max 200 with width 460 gives
			// 276 and ofs 92, which shifts the panel and bars to match.
			if (this.Max < gaugeLen)
			{
				panelWidth = this.Max * this.GaugeWidth / gaugeLen;
			}

			int ofs = (this.GaugeWidth - panelWidth) / 2;

			// HP用アイコン描画
			this.hpIconLabel.X = this.X - (panelWidth / 2) - 105;
			this.hpIconLabel.Y = this.Y + 2;
			this.hpIconLabel.Z = this.Z;
			this.hpIconLabel.Draw();

			// 枠描画
			this.DrawGaugePanel(panelWidth, ofs);
			
			// Runs from the top layer down to 0, each layer showing PreValue and Value above i ×
			// 333, capped at 333. With Value 500, layer 1 draws 167 and layer 0 draws 333. Layer 0
			// is red, layer 1 yellow and higher layers green.
			for (int i = (this.Max) / gaugeLen; i >= 0; i--)
			{
				// 前回値描画
				int len = 0;
				Rgba col;
				if (this.PreValue > i * gaugeLen)
				{
					len = this.PreValue - i * gaugeLen;
					if (len > gaugeLen)
					{
						len = gaugeLen;
					}

					col = lightGreen;
					if (i == 0)
					{
						col = lightRed;
					}
					else if (i == 1)
					{
						col = lightYellow;
					}
					DrawGauge(len, gaugeLen, col, z + 1, ofs);
				}

				// 現在値描画
				if (this.Value > i * gaugeLen)
				{
					len = this.Value - i * gaugeLen;
					if (len > gaugeLen)
					{
						len = gaugeLen;
					}

					col = green;
					if (i == 0)
					{
						col = red;
					}
					else if (i == 1)
					{
						col = yellow;
					}
					DrawGauge(len, gaugeLen, col, z, ofs);
				}
				// z starts at Z − 1 − Max × 2 / 333 and rises by 2 per layer, so layer 0 ends at Z
				// − 1. For example, Max 700 starts at Z − 5.
				z += 2;
			}
		}
	}
}
