/*
 * Draws one textured quad from a Material with position, scale, rotation, flipping, color and
 * blend mode. Constructors assign or create the Material and call SetDefaultSize, which takes the
 * size and UV extent from the texture and puts the pivot at the middle. Each Draw waits until the
 * texture exists. It then sets priority and blend, builds LocalToWorld in CalcMatrix, transforms
 * the corners in CalcPoint and picks UVs in GetUV. Finally it issues one DrawSpriteUVRotation
 * between Material.Open and Close. Dispose releases the Material, and LoadMaterial rebuilds it
 * synchronously from TexturePath.
 */
using System;
using Sce.PlayStation.Core;

namespace Mellavia
{
public class Sprite2D : IDisposable
{
	//!出力

	public Rectangle TextureUV = new Rectangle(0,0,-1,-1); // テクスチャのUV左上、右下

	//出力用
	protected Matrix4 LocalToWorld; // ローカルからワールドへの変換行列

	protected Vector2 LeftUpPoint;
	protected Vector2 LeftDownPoint;
	protected Vector2 RightUpPoint;
	protected Vector2 RightDownPoint;

	//!入力

	// テクスチャファイルのパス (他の画像に差し替えた後でも、ファイル名を取得できるように保持しておく)
	public string TexturePath { get; private set; }
	// マテリアル
	public Material Material { get; set; }
	// マテリアルを読み込んだか
	public bool IsLoaded { get { return Material.IsLoaded; } }

	protected Vector2 Position = new Vector2(0, 0), Size = new Vector2(0, 0); // 位置, サイズ (ピクセル)
	protected Vector3 Scale = new Vector3(1, 1, 1); // scale 倍率, 1 倍
	protected Vector2 Center = new Vector2(0, 0); // 回転中心
	public Rgba Color = new Rgba(128, 128, 128, 128); // 色
	public float Z { get; set; } // Z値
	public float OffsetX { get; set; }  // 位置のオフセット
	public float OffsetY { get; set; }  // 位置のオフセット
	public bool IsReverseX { get; set; } // あらかじめ左右反転させておく
	public bool IsReverseY { get; set; } // あらかじめ上下反転させておく
	public float AngleRad { get; set; } // 回転角 (Rad)
	/// <summary>
	/// Converts through AngleRad, the only stored angle; setting 90 stores about 1.5708.
	/// </summary>
	public float AngleDeg {
		get { return AngleRad * 180.0f / (float)Math.PI; }
		set { AngleRad = (float)Math.PI / 180.0f * value; }
	}

	public BLEND_MODE BLEND_MODE { get; set; } // 描画用のブレンドモード

	/// <summary>
	/// Stays false for sprites built through the Material, Z and blend constructor, so
	/// SetOnLoadDelegate calls the delegate immediately for them.
	/// </summary>
	private bool IsAsync { get; set; } // 非同期読み込みか ただページ遷移ならOnLoad時に一回だけ呼ばれることが保証されていないので注意

	//////////////////////
	// よく使う取得と設定
	//////////////////////

	public float X { set { Position.X = value; } get { return Position.X; } } // X方向位置取得
	public float Y { set { Position.Y = value; } get { return Position.Y; } } // Y方向位置取得
	public float Width { set { Size.X = value; } get { return Size.X; } } // サイズ幅取得
	public float Height { set { Size.Y = value; } get { return Size.Y; } } // サイズ高さ取得

	// 色取得
	public byte R { set { Color.R = value; } get { return Color.R; } }
	public byte G { set { Color.G = value; } get { return Color.G; } }
	public byte B { set { Color.B = value; } get { return Color.B; } }
	public byte A { set { Color.A = value; } get { return Color.A; } }

	// 倍率取得
	public float ScaleX { set { Scale.X = value; } get { return Scale.X; } }
	public float ScaleY { set { Scale.Y = value; } get { return Scale.Y; } }

	// 回転中心座標取得
	public float CenterX { set { Center.X = value; } get { return Center.X; } }
	public float CenterY { set { Center.Y = value; } get { return Center.Y; } }

	//////////////////////
	// コンストラクタ
	//////////////////////
	protected Sprite2D() { }

	public Sprite2D( string inTextureFilePath, float inZ = 1, BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL , bool async = false )
		: this( new Material( inTextureFilePath , async) , inZ , inBLEND_MODE )
	{
		TexturePath = inTextureFilePath;
		IsAsync = async;
	}

	public Sprite2D( string inTextureFilePath , bool async)
		: this( new Material( inTextureFilePath , async ) , 1, BLEND_MODE.MUL )
	{
		TexturePath = inTextureFilePath;
		IsAsync = async;
	}

	public Sprite2D( Material inMaterial , bool async )
		: this( inMaterial , 1, BLEND_MODE.MUL )
	{
		IsAsync = async;
	}

	public Sprite2D(Material inMaterial, float inZ = 1, BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL )
	{
		Material = inMaterial;
		BLEND_MODE = inBLEND_MODE;
		Z = inZ;
		SetDefaultSize();
	}

	// マテリアルが破棄されていれば、テクスチャパスから読み込み直す
	public void LoadMaterial()
	{
		// Only a null Material triggers the reload, and it loads synchronously whatever IsAsync
		// holds; an existing Material is kept as is.
		if( Material == null ){
			Material = new Material( TexturePath , false );
		}
	}

	public virtual void SetDefaultSize()
	{
		// TextureUV takes the full texture size with X and Y left at 0, replacing the initial -1
		// values, so GetUV covers the whole image until TextureUV is changed.
		TextureUV.Width = Width = Material.GetTextureWidth();
		TextureUV.Height = Height = Material.GetTextureHeight();
		// The pivot defaults to the quad's middle, so rotation and scaling happen around it.
		CenterX = Width / 2;
		CenterY = Height / 2;
	}

	public virtual void Dispose()
	{
		// A second Dispose finds Material null and does nothing; afterwards Draw returns early
		// until LoadMaterial rebuilds it.
		if( Material != null ){
			Material.Dispose();
			Material = null;
		}
	}

	public void SetOnLoadDelegate( OnLoadDelegate onLoadProc )
	{
		// With a null Material the delegate is neither stored nor called.
		if( Material != null ){
			Material.SetOnLoadDelegate( onLoadProc );
			//!マテリアル読込み後に、コールバック登録しても、関数を呼ばないので、明示的に呼ぶ
			if ( !IsAsync ) onLoadProc();
		}
	}

	///////////////////////////

	// 優先度と、ブレンドモードを設定するメソッド
	public void SetMaterialPriority()
	{
		// ADD and SUB share priority 3000 and MUL uses 2000; any other mode throws
		// NotSupportedException, which reaches the caller of Draw.
		switch( BLEND_MODE )
		{
		case BLEND_MODE.ADD:
			Material.SetPriority( 3000 );
			Material.SetAlphaBlendMode( BLEND_MODE.ADD );
			break;

		case BLEND_MODE.MUL:
			Material.SetPriority( 2000 );
			Material.SetAlphaBlendMode( BLEND_MODE.MUL );
			break;

		case BLEND_MODE.SUB:
			Material.SetPriority( 3000 );
			Material.SetAlphaBlendMode( BLEND_MODE.SUB );
			break;

		default:
			throw new NotSupportedException();
		}

	}

	protected virtual void CalcMatrix()
	{
		// LocalToWorld applies these right to left: shift the pivot to the origin, scale, rotate,
		// then translate.
		Matrix4 Local00 = Matrix4.Translation( -CenterX , -CenterY , 0 ); // ローカル原点を移動
		Matrix4 S = Matrix4.Scale( Scale ); // 拡大
		Matrix4 R = Matrix4.RotationZ( AngleRad ); // 回転

		// Adding the pivot back and subtracting half the size puts Position on the quad's middle
		// at scale 1 with no rotation, whatever Center is: Width 100, CenterX 0, X 320 gives
		// translation 270, placing local x 0..100 at 270..370.
		Matrix4 World = Matrix4.Translation( CenterX + Position.X + OffsetX - Width/2 , CenterY + Position.Y + OffsetY - Height/2 , 0 );

		// 作成した 拡大、回転、原点をまとめる
		LocalToWorld = World * R * S * Local00;
	}

	protected void CalcPoint()
	{
		// Corners are local (0,0), (Width,0), (0,Height) and (Width,Height); LeftDownPoint holds
		// (Width,0) and RightUpPoint (0,Height), in the order Draw passes them.
		LeftUpPoint = new Vector2( 0, 0 );
		LeftDownPoint = new Vector2( Size.X, 0 );
		RightUpPoint = new Vector2( 0, Size.Y );
		LeftUpPoint = Matrix4.TransformPoint( LocalToWorld , LeftUpPoint );
		LeftDownPoint =  Matrix4.TransformPoint(LocalToWorld , (LeftDownPoint));
		RightUpPoint =  Matrix4.TransformPoint(LocalToWorld , (RightUpPoint));
		RightDownPoint = Matrix4.TransformPoint( LocalToWorld , Size ); // 右下座標の変換
	}



	protected void GetUV( out float u1 , out float u2 , out float v1 , out float v2 )
	{
		// Flipping swaps start and end coordinates rather than mirroring the quad: X 0 and Width
		// 64 reversed give u1 64, u2 0.
		if( IsReverseX ){
			u1 = TextureUV.X + TextureUV.Width;
			u2 = TextureUV.X;
		}
		else{
			u1 = TextureUV.X;
			u2 = TextureUV.X + TextureUV.Width;
		}

		if( IsReverseY ){
			v1 = TextureUV.Y + TextureUV.Height;
			v2 = TextureUV.Y;
	}
		else{
			v1 = TextureUV.Y;
			v2 = TextureUV.Y + TextureUV.Height;
		}
}

	public virtual void Draw()
	{
		// Both checks make Draw do nothing after Dispose or while an async load is pending.
		if( Material == null ) return;
		if( Material.Texture == null ) return; // ロード未完了

		// Everything is recomputed every frame, so changes to blend mode, position, angle, scale
		// or UV show at once; CalcMatrix must run before CalcPoint, which reads LocalToWorld.
		SetMaterialPriority();
		CalcMatrix();
		CalcPoint();
		float u1,u2,v1,v2;
		GetUV( out u1 , out u2 , out v1 , out v2 );
		Material.Open();


		// 各辺の始点と終点の座標を長方形の各辺からもとめ
		// 引数に渡す
		// 出力用4点
		Display.DrawSpriteUVRotation(u1 , v1 , LeftUpPoint.X, LeftUpPoint.Y, //左上
									u2 , v2, LeftDownPoint.X, LeftDownPoint.Y, //右上
									RightUpPoint.X, RightUpPoint.Y, //左下
									RightDownPoint.X, RightDownPoint.Y,  //右下
									Z , Color); // Z、色

		Material.Close();
	}

}
}
