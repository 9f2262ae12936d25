/*
 * Plays a sprite-sheet animation: an image is split into a grid of frameH columns by frameV rows,
 * and an IntAnimation steps through cell indices over time. The load callback sizes the sprite to
 * one cell, Update turns the current index into a texture UV offset, and Draw copies the stored
 * position and scale onto the sprite before drawing it. Setup rebuilds the frame list and can be
 * called again later.
 */
using System;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core;

namespace Mellavia {

	/// フレームアニメーション
	public class FrameAnimation: libdef, IDisposable
	{
		private Sprite2D sprite;

		private float _x, _y, _z;
		private float _sx, _sy;

		private IntAnimation anim;

		private int frame;
		private int frameH;			///< 横枚数
		private int frameV;			///< 縦枚数

		public float X { get { return _x; } set { _x = value; } }			///< X座標
		public float Y { get { return _y; } set { _y = value; } }			///< Y座標
		public float Z { get { return _z; } set { _z = value; } }			///< Z座標
		public float ScaleX { get { return _sx; } set { _sx = value; } }		///< X拡大率
		public float ScaleY { get { return _sy; } set { _sy = value; } }		///< Y拡大率
		/// <summary>
		/// Colour and angle pass straight through to the sprite, unlike position and scale, which
		/// only reach it in Draw.
		/// </summary>
		public byte R { get { return sprite.R; } set { sprite.R = value; } }	///< 赤(0-255)
		public byte G { get { return sprite.G; } set { sprite.G = value; } }	///< 緑(0-255)
		public byte B { get { return sprite.B; } set { sprite.B = value; } }	///< 青(0-255)
		public byte A { get { return sprite.A; } set { sprite.A = value; } }	///< 透過(0-255)

		public float AngleDeg { get { return sprite.AngleDeg; } set { sprite.AngleDeg = value; } }	///< 回転角度(Degrees)
		public float AngleRad { get { return sprite.AngleRad; } set { sprite.AngleRad = value; } }	///< 回転角度(Radians)



		/// アニメスプライトコンストラクタ
		/// @param path		画像ファイルパス
		/// @param num		最大フレーム数
		/// @param horzNum	横のアニメ枚数
		/// @param vertNum	縦のアニメ枚数
		/// @param interval	フレームとフレームの間隔
		/// @param isLoop	ループアニメの場合 true
		/// @param async	非同期で読み込む場合 true
		public FrameAnimation(string path, int num, int horzNum, int vertNum, int interval, bool isLoop = false, bool async = false)
		{
			frame		= num;
			frameH 		= horzNum;
			frameV		= vertNum;
			ScaleX 		= 1.0f;
			ScaleY 		= 1.0f;
			sprite		= new Sprite2D(path, async);
			sprite.SetOnLoadDelegate(delegate() {
										 //自動でテクスチャサイズをセットする
										 sprite.SetDefaultSize();
										 //設定
										 sprite.TextureUV.X = 0;
										 sprite.TextureUV.Y = 0;
										 float sz;
										 // Each cell is the texture size divided by the grid
										 // counts, e.g. a 256x128 texture with frameH 4 and frameV
										 // 2 gives 64x64 cells with the centre at 32,32.
										 sprite.Width = sz  = ((PixelBuffer)sprite.Material.Texture).Width/frameH;
										 sprite.TextureUV.Width  = sz;
										 sprite.Height = sz = ((PixelBuffer)sprite.Material.Texture).Height/frameV;
										 sprite.TextureUV.Height  = sz;
										 sprite.CenterX = sprite.Width/2;
										 sprite.CenterY = sprite.Height/2;
			});
			// Created with num frames; Setup then registers every one of them.
			anim	= new IntAnimation(((uint)(num)), true, 0);
			Setup(interval, isLoop, false);
		}
		/// 解放
		public void Dispose()
		{
			// The sprite is nulled afterwards, so any later call on this object throws
			// NullReferenceException.
			TextureManager.RemoveImageCache(sprite.TexturePath);
			sprite.Dispose();
			sprite = null;
		}

		/// 更新
		public void Update(float elapsedTime)
		{
			anim.Process(elapsedTime);
			// Cells are read row by row: with frameH 4, index 6 gives column 6%4=2 and row 6/4=1,
			// so the UV offset is (2 x cell width, 1 x cell height).
			sprite.TextureUV.X = ((float)(anim.GetNowValue()%frameH) * sprite.TextureUV.Width);
			sprite.TextureUV.Y = ((float)(anim.GetNowValue()/frameH) * sprite.TextureUV.Height);
		}

		/// 描画
		public void Draw()
		{
			sprite.X = _x;
			sprite.Y = _y;
			sprite.Z = _z;
			sprite.ScaleX = _sx;
			sprite.ScaleY = _sy;
			sprite.Draw();
		}

		/// アニメ情報を新しく生成する
		/// @param interval		フレームの待機時間
		/// @param isLoop		ループアニメの場合 true
		/// @param bEquality	各フレームの待機時間を interval に
		public void Setup(int interval, bool isLoop, bool bEquality = false)
		{
			anim.Reset();
			//アニメーション登録
			for(int i=0; i<frame; ++i) {
				// Frame i shows cell i and waits interval, except the last frame, which gets 0
				// unless bEquality is true; the constructor passes false.
				anim.SetFrame((uint)(i), i, (i<(frame-1)||bEquality) ? interval : 0, 0, null);
			}
			anim.SetForward();
			anim.IS_LOOP = isLoop;
			anim.SetFrameIndex(1);  //再生時はここから
		}
		/// アニメのフレーム数変更
		public void SetFrameCount(int frameCount)
		{
			anim.SetFrameCount(frameCount);
		}

		/// アニメが終了したか
		/// @return		終了した場合 true
		public bool IsEndAnimation()
		{
			return anim.IsEndAnimation();
		}

		/// ループアニメか
		public bool IsLoop()
		{
			return anim.IS_LOOP;
		}

		/// フリップ
		public void ReverseH(bool rev)
		{
			sprite.IsReverseX = rev;
		}

		/// フリップ
		public bool IsReverseH()
		{
			return sprite.IsReverseX;
		}

		/// スプライトが読み込まれているかのチェック
		/// @return		読み込まれていれば true
		public bool IsLoaded()
		{
			return sprite.IsLoaded;
		}

		/// テクスチャ取得
		public Sce.PlayStation.Core.Graphics.Texture2D GetTexture()
		{
			return sprite.Material.Texture;
		}

	}
}
