/*
 * Provides a touchable menu button with press feedback, sound, a slide-in and slide-out motion and
 * optional text and icon overlays. Each frame the caller runs Update to advance the animations,
 * Process to read touch state and start or cancel the press feedback, and Draw to render. The
 * shared animations carry a scale delta and an X and Y offset. Draw adds these to the button,
 * effect, label and icon sprites, so everything moves together. A button can also be drawn split
 * in three, with fixed-width ends and a stretched middle, after SetDivide.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

namespace Mellavia
{
	public class ModeButton : libdef, IDisposable
	{
		protected ButtonSprite2D buttonSp;
		protected Sprite2D iconSp;
		private Animation scaleAnim;
		private IntAnimation effectAnim;
		protected Animation offsetAnimX;
		protected Animation offsetAnimY;
		protected Animation moveAnim;

		private Sprite2D effectSp = null;
		private Sprite2D disableSp = null;
		protected TextLabel textLabel = null;
		
		//
		// Property
		//
		public string SoundName
		{
			get;set;
		}
		public float X
		{
			get;set;
		}
		public float Y
		{
			get;set;
		}
		public float Z
		{
			get;set;
		}
		public int TouchOffsetFrame
		{
			get;set;
		}
		public float TouchOffsetX
		{
			get;set;
		}
		public float TouchOffsetY
		{
			get;set;
		}
		public float TouchScale
		{
			get;set;
		}
		public float FadeOffset
		{
			get;set;
		}
		public float LabelOfsX
		{
			get;set;
		}
		public float LabelOfsY
		{
			get;set;
		}
		public float IconOfsX
		{
			get;set;
		}
		public float IconOfsY
		{
			get;set;
		}
		public bool IsIcon
		{
			get;set;
		}
		public int ButtonOffsetX
		{
			set {
				buttonSp.ButtonOffsetX = value;
			}
		}
		public int ButtonOffsetY
		{
			set {
				buttonSp.ButtonOffsetY = value;
			}
		}
		public float ButtonTouchScaleX
		{
			set{
				buttonSp.TouchScaleX = value;
			}
		}
		public float ButtonTouchScaleY
		{
			set {
				buttonSp.TouchScaleY = value;
			}
		}
		public bool IsScale
		{
			get;set;
		}
		public bool IsEffect
		{
			get;set;
		}
		public bool Enable
		{
			get;set;
		}
		public string Text
		{
			get;set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Mellavia.ModeButton"/> class.
		/// </summary>
		/// <param name='buttonPath'>
		/// Button path.
		/// </param>
		/// <param name='x'>
		/// The x coordinate.
		/// </param>
		/// <param name='y'>
		/// The y coordinate.
		/// </param>
		/// <param name="z">
		/// Z.
		/// </param>
		public ModeButton(string buttonPath, float x, float y, float z) : this(buttonPath, null, null, x, y, z)
		{

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Mellavia.ModeButton"/> class.
		/// </summary>
		/// <param name='buttonPath'>
		/// Button path.
		/// </param>
		/// <param name='effectPath'>
		/// Effect path.
		/// </param>
		/// <param name='x'>
		/// The x coordinate.
		/// </param>
		/// <param name='y'>
		/// The y coordinate.
		/// </param>
		/// <param name="z">
		/// Z.
		/// </param>
		public ModeButton(string buttonPath, string effectPath, float x, float y, float z) : this(buttonPath,effectPath,null, x, y, z)
		{

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Mellavia.ModeButton"/> class.
		/// </summary>
		/// <param name='buttonPath'>
		/// Button path.
		/// </param>
		/// <param name='effectPath'>
		/// Effect path.
		/// </param>
		/// <param name='disablePath'>
		/// Disable path.
		/// </param>
		/// <param name='x'>
		/// The x coordinate.
		/// </param>
		/// <param name='y'>
		/// The y coordinate.
		/// </param>
		/// <param name="z">
		/// Z.
		/// </param>
		public ModeButton(string buttonPath, string effectPath, string disablePath, float x, float y, float z)
		{
			iconSp = null;

			SoundName = null;

			X = x;
			Y = y;
			Z = z;
			Text = "";

			//押せるボタン
			buttonSp = new ButtonSprite2D(buttonPath + IMAGE_FORMAT, 0, 0, 1.0f, BLEND_MODE.MUL, false);
			buttonSp.X = X;
			buttonSp.Y = Y;
			buttonSp.Z = z;

			//ボタン効果
			if (effectPath != null) {
				effectSp = new Sprite2D (effectPath + IMAGE_FORMAT, PuzzleMain.asyncLoad);
				effectSp.SetOnLoadDelegate (() => {effectSp.SetDefaultSize ();});
				effectSp.X = X;
				effectSp.Y = Y;
				// The effect and disable sprites sit two Z units below the button.
				effectSp.Z = buttonSp.Z - 2;
			}

			//無効ボタン
			if (disablePath != null) {
				disableSp = new Sprite2D (disablePath + IMAGE_FORMAT, PuzzleMain.asyncLoad);
				disableSp.SetOnLoadDelegate (() => {disableSp.SetDefaultSize (); });
				disableSp.X = X;
				disableSp.Y = Y;
				disableSp.Z = buttonSp.Z - 2;
			}

			//アニメーション
			scaleAnim = new Animation(2, true, false);
			offsetAnimX = new Animation(2, true, false);
			offsetAnimY = new Animation(2, true, false);
			effectAnim = new IntAnimation(3, true, 0);
			effectAnim.Suspend();

			//移動アニメ
			moveAnim = new Animation (2, true, false, -2);
			moveAnim.Suspend ();

			//テキストラベル
			LabelOfsX = 0;
			// By default the text label sits half the button height below the centre.
			LabelOfsY = buttonSp.Height / 2;

			//タッチ時アニメーション
			TouchScale = 1.0f;
			TouchOffsetX = 0;
			TouchOffsetY = 0;
			TouchOffsetFrame = 5;

			IsScale = false;
			// The effect only shows when an effect sprite exists.
			IsEffect = (effectPath != null);
			Enable = true;
		}
		public virtual void Dispose()
		{
			buttonSp.Dispose();
			buttonSp = null;

			if(iconSp != null)
			{
				iconSp.Dispose();
				iconSp = null;
			}
			if(effectSp != null)
			{
				effectSp.Dispose();
				effectSp = null;
			}
			if(disableSp != null)
			{
				disableSp.Dispose();
				disableSp = null;
			}
		}
		/// <summary>
		/// While moveAnim runs, it overwrites Y every frame and suspends itself at the end, so Y
		/// keeps the final value.
		/// </summary>
		public virtual void Update(float elapsedTime)
		{
			if (!effectAnim.IsSuspend()) {
				effectAnim.Process (elapsedTime);
			}
			scaleAnim.Process(elapsedTime);
			offsetAnimX.Process(elapsedTime);
			offsetAnimY.Process(elapsedTime);

			//移動アニメ
			if (!moveAnim.IsSuspend ()) {
				moveAnim.Process (elapsedTime);

				Y = moveAnim.GetNowValue ();

				if(moveAnim.IsEndAnimation() == true)
				{
					moveAnim.Suspend();
				}
			}

		}
		public virtual ButtonSprite2D.State Process()
		{
			// A disabled button returns UNKNOWN without polling the sprite, and the press feedback
			// is not reset.
			if (Enable == false)
				return ButtonSprite2D.State.UNKNOWN;

			ButtonSprite2D.State result = buttonSp.Process();

			switch (result) {
			case ButtonSprite2D.State.DOWN:
				// bDown ensures the feedback starts only on the first DOWN frame of a press, not
				// on every frame it is held.
				if (!bDown) {
					bDown = true;
					effectAnim.Resume ();
					effectAnim.Reset ();
					// The effect alpha is keyed 0, then 128, then 0.
					effectAnim.SetFrame (0, 0, 10, -99999999);
					effectAnim.SetFrame (1, 128, 10, -99999999);
					effectAnim.SetFrame (2, 0, 0, -99999999);
					effectAnim.SetForward ();

					scaleAnim.Reset ();
					scaleAnim.SetFrame (0, 0, 5, -99999999);
					// The animation holds a delta that Draw adds to 1.0. For example, TouchScale
					// 1.1 animates from 0 to 0.1, so the drawn scale goes from 1.0 to 1.1 over 5
					// frames.
					scaleAnim.SetFrame (1, TouchScale - 1.0f, 0, -99999999);
					scaleAnim.SetForward ();
					offsetAnimX.Reset ();
					offsetAnimX.SetFrame (0, 0, TouchOffsetFrame, -99999999);
					offsetAnimX.SetFrame (1, TouchOffsetX, 0, -99999999);
					offsetAnimX.SetForward ();
					offsetAnimY.Reset ();
					offsetAnimY.SetFrame (0, 0, TouchOffsetFrame, -99999999);
					offsetAnimY.SetFrame (1, TouchOffsetY, 0, -99999999);
					offsetAnimY.SetForward ();
				}
				break;
			case ButtonSprite2D.State.OK:
				//SE
				if (SoundName != null) {
					SystemSoundEffect.Play (SoundName);
				} else {
					SystemSoundEffect.Play ("se208_menu_ok");
				}
				break;
			// Any other state ends the press. If feedback was running, all keyframes are set to
			// zero so the button snaps back to rest.
			default:
				bDown = false;	
				if (!effectAnim.IsSuspend ()) {
					effectAnim.Suspend ();
					scaleAnim.Reset ();
					scaleAnim.SetFrame (0, 0, 0, -99999999);
					scaleAnim.SetFrame (1, 0, 0, -99999999);
					offsetAnimX.Reset ();
					offsetAnimX.SetFrame (0, 0, 0, -99999999);
					offsetAnimX.SetFrame (1, 0, 0, -99999999);
					offsetAnimY.Reset ();
					offsetAnimY.SetFrame (0, 0, 0, -99999999);
					offsetAnimY.SetFrame (1, 0, 0, -99999999);
				}
				break;
			}
			return result;
		}
		public virtual void Draw()
		{
			// A button that is not moving and has Y outside 0..Display.Height2D is skipped
			// entirely.
			if (moveAnim.IsSuspend() && (Y < 0 || Y > Display.Height2D))
				return;

			//ボタン
			buttonSp.ScaleX = buttonSp.ScaleY = 1.0f + scaleAnim.GetNowValue();
			if (!isDivide) {
				// A disabled button shows the disable sprite if there is one, and otherwise the
				// normal sprite.
				if (Enable == false && disableSp != null) {
					disableSp.X = X + offsetAnimX.GetNowValue ();
					disableSp.Y = Y + offsetAnimY.GetNowValue ();
					disableSp.Draw ();
				} else {
					buttonSp.X = X + offsetAnimX.GetNowValue ();
					buttonSp.Y = Y + offsetAnimY.GetNowValue ();
					buttonSp.Draw ();
				}
			} else {
				if (Enable == false && disableSp != null) {
					disableSp.Z = buttonSp.Z - 1;
					DrawDivide (disableSp);
				} else {
					DrawDivide (buttonSp);
				}
			}
			//ボタン効果
			if (!effectAnim.IsSuspend() && IsEffect) {
				effectSp.ScaleX = effectSp.ScaleY = 1.0f + scaleAnim.GetNowValue();
				effectSp.A = (byte)effectAnim.GetNowValue();
				effectSp.X = X + offsetAnimX.GetNowValue();
				effectSp.Y = Y + offsetAnimY.GetNowValue();
				effectSp.Draw ();
			}
			//テキストラベル
			if (textLabel != null && Enable) {
				textLabel.X = X + LabelOfsX + ((IsScale)?0:offsetAnimX.GetNowValue());
				textLabel.Y = Y + LabelOfsY + ((IsScale)?0:offsetAnimY.GetNowValue());
				textLabel.Z = Z - 1;
				textLabel.Draw ();
			}
			if(iconSp != null && IsIcon)
			{
				iconSp.X = X + IconOfsX + offsetAnimX.GetNowValue();
				iconSp.Y = Y + IconOfsY + offsetAnimY.GetNowValue();
				iconSp.Z = Z - 1;
				iconSp.Draw();
			}
		}
		/// <summary>
		/// Sets the icon.
		/// </summary>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		public void SetIcon(string filename)
		{
			// Frees any previous icon before loading the new one. Loading is asynchronous, so the
			// size is set once the load ends.
			if (iconSp != null)
				iconSp.Dispose ();
			
			iconSp = new Sprite2D(filename, PuzzleMain.asyncLoad);
			iconSp.SetOnLoadDelegate(() => { iconSp.SetDefaultSize(); });
			IsIcon = true;
		}
		/// <summary>
		/// Sets the text label.
		/// </summary>
		/// <param name='text'>
		/// Text.
		/// </param>
		/// <param name='align'>
		/// Align.
		/// </param>
		public void SetTextLabel(string text, TextLabel.TextAlign align = TextLabel.TextAlign.Center)
		{
			// The label is created once. Later calls change only its text and alignment, and Draw
			// sets its position each frame.
			if (textLabel == null) {
				textLabel = new TextLabel (GameScene.mellaviaFont, text, X + LabelOfsX, Y + LabelOfsY);
				textLabel.SpaceChar = 2;
				textLabel.SpaceLine = 8;
			}
			textLabel.Text = text;
			textLabel.AlignH = align;
		}
		/// <summary>
		/// Sets the text scale.
		/// </summary>
		/// <param name='scaleX'>
		/// Scale x.
		/// </param>
		/// <param name='scaleY'>
		/// Scale y.
		/// </param>
		public void SetTextScale(float scaleX, float scaleY)
		{
			if (textLabel != null) {
				textLabel.ScaleX = scaleX;
				textLabel.ScaleY = scaleY;
			}
		}
		/// <summary>
		/// Sets the text space char.
		/// </summary>
		/// <param name='space'>
		/// Space.
		/// </param>
		public void SetTextSpaceChar(float space)
		{
			if (textLabel != null) {
				textLabel.SpaceChar = space;
			}
		}
		/// <summary>
		/// Sets the text space line.
		/// </summary>
		/// <param name='space'>
		/// Space.
		/// </param>
		public void SetTextSpaceLine(float space)
		{
			if (textLabel != null) {
				textLabel.SpaceLine = space;
			}
		}
		/// <summary>
		/// ボタンをフェードイン
		/// </summary>
		public void FadeIn()
		{
			moveAnim.Resume();
			moveAnim.Reset();
			// Starts from the current Y and moves FadeOffset upward over 10 frames. FadeOut moves
			// the same distance downward.
			moveAnim.SetFrame(0, Y, 10, -2);
			moveAnim.SetFrame(1, Y - FadeOffset, 0, 0);
			moveAnim.SetForward();
		}
		/// <summary>
		/// ボタンをフェードアウト
		/// </summary>
		public void FadeOut()
		{
			moveAnim.Resume();
			moveAnim.Reset();
			moveAnim.SetFrame(0, Y, 10, -2);
			moveAnim.SetFrame(1, Y + FadeOffset, 0, 0);
			moveAnim.SetForward();
		}
		/// <summary>
		/// ボタン移動中
		/// </summary>
		/// <returns>
		/// 移動中:true　停止中:false
		/// </returns>
		public bool IsFade () {
			// True while FadeIn or FadeOut is still moving the button.
			return !moveAnim.IsSuspend ();
		}
		bool bDown = false;
		protected bool isDivide = false;
		protected int width = 0;
		protected int edgeSize = 0;
		/// <summary>
		/// ボタンを3種類に分割する
		/// </summary>
		/// <param name="w">W.</param>
		/// <param name="edge">Edge.</param>
		public void SetDivide(int w, int edge)
		{
			isDivide = true;
			// Once set, the button is always drawn in three parts. w is the total drawn width and
			// edge is the width of each end, both in pixels.
			buttonSp.Width = width = w;
			buttonSp.CenterX = buttonSp.Width / 2f;
			edgeSize = edge;
		}
		private void DrawDivide(Sprite2D sprite)
		{
			sprite.ScaleX = sprite.ScaleY = 1.0f + scaleAnim.GetNowValue();
			sprite.Y = Y + offsetAnimY.GetNowValue();
			//左
			sprite.TextureUV.Width = sprite.Width = edgeSize;
			sprite.CenterX = sprite.Width / 2f;
			sprite.TextureUV.X = 0;
			// Worked numbers: width 300, edge 20 and a texture 100 wide put the left end at X−140
			// (texels 0..20), a 260-wide middle at X (texels 20..80) and the right end at X+140
			// (texels 80..100). Both values are int, so odd values round down when halved.
			sprite.X = X + offsetAnimX.GetNowValue() - width / 2 + edgeSize / 2;
			sprite.Draw();
			//中
			sprite.Width = width - edgeSize * 2;
			sprite.TextureUV.Width = sprite.Material.Texture.Width - edgeSize * 2;
			sprite.CenterX = sprite.Width / 2f;
			sprite.TextureUV.X = edgeSize;
			sprite.X = X + offsetAnimX.GetNowValue();
			sprite.Draw();
			//右
			sprite.TextureUV.Width = sprite.Width = edgeSize;
			sprite.CenterX = sprite.Width / 2f;
			sprite.TextureUV.X = sprite.Material.Texture.Width - edgeSize;
			sprite.X = X + offsetAnimX.GetNowValue() + width / 2 - edgeSize / 2;
			sprite.Draw();
			//戻し処理
			sprite.X = X + offsetAnimX.GetNowValue();
			sprite.Y = Y + offsetAnimY.GetNowValue();
			sprite.Width = width;
			sprite.CenterX = sprite.Width / 2f;
		}
	}
}
