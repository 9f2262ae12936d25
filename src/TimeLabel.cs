/*
 * Formats and draws game time and numbers, and draws textured 2D and 3D quads. TimeLabel turns a
 * frame count into hour, minute and second text and lays out the digits with colons, with an
 * optional blinking alpha. LibSprite2D's static Draw gives the material a priority and alpha blend
 * mode by blend type, then draws one quad from a PrimitiveInfo holding source and destination
 * Rects. PrimObject builds a six-vertex, two-triangle quad from a Primitive3DInfo and draws it
 * with a matrix. NumberSprite2D draws an integer one digit at a time from a ten-cell digit
 * texture, and TimeNumberSprite2D reuses it twice per frame to show minutes, a colon sprite and
 * zero-padded seconds.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
/// <summary>
/// Text label that shows Num, a count in the units of the HOUR, MINUTE and SECOND constants, as
/// two-digit groups chosen by digitNum, and can blink its alpha.
/// </summary>
public class TimeLabel : NumberLabel
{
	/// <summary>
	/// Two-frame looping animation whose current value becomes the sprite alpha while it is not
	/// suspended.
	/// </summary>
	IntAnimation	blinkAnim;
	
	
	/// <summary>
	/// When set, a time of all zeros is shown as dashes instead of digits.
	/// </summary>
	private bool	isHiphen;
	
	public bool		IsHiphen	{	get{ return isHiphen; }	set{ isHiphen = value; }	}
	
	public TimeLabel( FontSprite sprite, int digit, float x, float y ) : base( sprite, digit, 0, x, y )
	{
		// The blink animation starts suspended, so the label draws at its normal alpha until
		// BeginBlink is called.
		blinkAnim = new IntAnimation( (uint)2, true, 0 );
		blinkAnim.Suspend();
	}
	/// <summary>
	/// Defaults to four digits, the minutes and seconds layout.
	/// </summary>
	public TimeLabel( FontSprite sprite, float x, float y ) : this( sprite, 4, x, y ) {}
	
	public override int Num
	{
		get { return num; }
		// Num is split into hours, minutes and seconds, each padded to at least two characters,
		// and then trimmed and joined into Text by digitNum. For example, 1 hour 5 minutes 7
		// seconds gives "010507" for 6 digits, "10507" for 5, "0507" for 4 and "507" for 3.
		set
		{
			num = value;
			int	h = num / HOUR;
			// The padding loop only adds leading zeros up to two characters, so an hour count of
			// 100 or more stays three characters long.
			string	hs = h.ToString();	int	hl = hs.Length;	for( ; hl < 2; hl++ ) {	hs = hs.Insert(0, "0");	}
			
			// num is used as scratch space here, with each unit subtracted in turn before the next
			// division.
			num -= h * HOUR;
			int	m = num / MINUTE;
			string	ms = m.ToString();	int ml = ms.Length;	for( ; ml < 2; ml++ ) {	ms = ms.Insert(0, "0");	}
			num -= m * MINUTE;
			int	s = num / SECOND;
			string	ss = s.ToString();	int	sl = ss.Length;	for( ; sl < 2; sl++ ) {	ss = ss.Insert(0, "0");	}
	
			// Dashes replace the text only when every digit of all three groups is '0'. Japanese
			// text uses full-width dashes.
			if( IsHiphen && hs[0] == '0' && hs[1] == '0' && ms[0] == '0' && ms[1] == '0' && ss[0] == '0' && ss[1] == '0' )
			{
				if( IntlPath.IsJapanese() )
				{
					hs = "－－"; ms = "－－"; ss = "－－";
				}
				else
				{
					hs = "--"; ms = "--"; ss = "--";
				}
			}
				
			
			// With five digits only one hour digit is kept, and with three digits only one minute
			// digit. With dashes, this leaves a single dash in that group.
			if( digitNum == 5 )
			{
				hs = hs.Remove(0,1);
			}
			else if( digitNum == 3 )
			{
				ms = ms.Remove(0,1);
			}
			
			// Layouts below five digits drop the hours group entirely.
			if( digitNum >= 5 )
			{
				Text = hs + ms + ss;
			}
			else
			{
				Text = ms + ss;
			}
			
			// num is restored after the scratch subtractions, so the getter returns the value that
			// was set rather than the leftover remainder.
			num = value;
		}
	}
	
	public override void Update( float elapsedTime )
	{
		// The animation only advances while blinking, so a suspended blink keeps its frame until
		// it is reset.
		if( ! blinkAnim.IsSuspend() )	blinkAnim.Process( elapsedTime );
	}
	public override void Draw()
	{
		fontSprite.Color = color;
		fontSprite.Z = Z;
		// Alpha is overridden only while blinking. After StopBlink, Draw stops writing the
		// animated value into the sprite.
		if( ! blinkAnim.IsSuspend() ) fontSprite.A = (byte)blinkAnim.GetNowValue();
		
		// Each glyph cell is FontSize scaled by ScaleX, and every digit is placed at a multiple of
		// this size from sx.
		int		size = (int)( fontSprite.FontSize * ScaleX );
		float	sx = X + fontSprite.FontSize / 2;	// フォント中央を座標に合わせる
		
		// Center and right alignment shift the start left by half or all of the text width
		// measured by GetWidth. Left alignment keeps the start unchanged.
		switch( AlignH )
		{
		case TextAlign.Left: break;
		case TextAlign.Center:	sx -= GetWidth( Text ) / 2f;	break;
		case TextAlign.Right:	sx -= GetWidth( Text );	break;
		}
		
		// Six-digit layout HH:MM:SS. Each colon sits 10*ScaleX left of its slot boundary, and the
		// digits after it move 10*ScaleX right. For example, with ScaleX 1 and size 20, the first
		// colon is at sx+30 and the minute digits are at sx+50 and sx+70.
		if( digitNum == 6 )
		{
			fontSprite.SetDrawInfo( sx + size*0, Y, size, size );	fontSprite.Draw( Text[0] );
			fontSprite.SetDrawInfo( sx + size*1, Y, size, size );	fontSprite.Draw( Text[1] );
			// Japanese text uses the full-width colon, and other languages use ':'.
			fontSprite.SetDrawInfo( sx + ( size*2 - 10 * ScaleX ), Y, size, size );	fontSprite.Draw( IntlPath.IsJapanese()?'：':':' );
			fontSprite.SetDrawInfo( sx + ( size*2 + 10 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[2] );
			fontSprite.SetDrawInfo( sx + ( size*3 + 10 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[3] );
			fontSprite.SetDrawInfo( sx + ( size*4 + 10 * ScaleX - 10 * ScaleX ), Y, size, size );	fontSprite.Draw( IntlPath.IsJapanese()?'：':':' );
			fontSprite.SetDrawInfo( sx + ( size*4 + 20 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[4] );
			fontSprite.SetDrawInfo( sx + ( size*5 + 20 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[5] );
		}
		else if( digitNum == 5 )
		{
			// Five-digit layout H:MM:SS, the same spacing as the six-digit case shifted one slot
			// left.
			fontSprite.SetDrawInfo( sx + size*0, Y, size, size );	fontSprite.Draw( Text[0] );
			fontSprite.SetDrawInfo( sx + ( size*1 - 10 * ScaleX ), Y, size, size );	fontSprite.Draw( IntlPath.IsJapanese()?'：':':' );
			fontSprite.SetDrawInfo( sx + ( size*1 + 10 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[1] );
			fontSprite.SetDrawInfo( sx + ( size*2 + 10 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[2] );
			fontSprite.SetDrawInfo( sx + ( size*3 + 10 * ScaleX - 10 * ScaleX ), Y, size, size );	fontSprite.Draw( IntlPath.IsJapanese()?'：':':' );
			fontSprite.SetDrawInfo( sx + ( size*3 + 20 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[3] );
			fontSprite.SetDrawInfo( sx + ( size*4 + 20 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[4] );
		}
		else if( digitNum == 3 )
		{
			// Three-digit layout M:SS.
			fontSprite.SetDrawInfo( sx + size*0, Y, size, size );	fontSprite.Draw( Text[0] );
			fontSprite.SetDrawInfo( sx + ( size*1 - 10 * ScaleX ), Y, size, size );	fontSprite.Draw( IntlPath.IsJapanese()?'：':':' );
			fontSprite.SetDrawInfo( sx + ( size*1 + 10 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[1] );
			fontSprite.SetDrawInfo( sx + ( size*2 + 10 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[2] );
		}
		else
		{
			// Every other digitNum, including the default of 4, uses the MM:SS layout and reads
			// only Text[0] to Text[3].
			fontSprite.SetDrawInfo( sx + size*0, Y, size, size );	fontSprite.Draw( Text[0] );
			fontSprite.SetDrawInfo( sx + size*1, Y, size, size );	fontSprite.Draw( Text[1] );
			fontSprite.SetDrawInfo( sx + ( size*2 - 10 * ScaleX ), Y, size, size );	fontSprite.Draw( IntlPath.IsJapanese()?'：':':' );
			fontSprite.SetDrawInfo( sx + ( size*2 + 10 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[2] );
			fontSprite.SetDrawInfo( sx + ( size*3 + 10 * ScaleX ), Y, size, size );	fontSprite.Draw( Text[3] );
		}
	}
	
	/// <summary>
	/// ミリ秒を与えて時間表記に変換して表示する。
	/// </summary>
	public void SetTimeMilliSeconds( float milliseconds )
	{
		// Milliseconds are converted to frames at FPS and truncated toward zero. For example, 1500
		// ms at 60 FPS gives 90.
		Num = (int)(milliseconds * FPS / 1000);
	}
	
	/// <summary>
	/// 時間ラベルの点滅を開始する
	/// </summary>
	public void BeginBlink()
	{
		// Returns early if already blinking, so repeated calls do not restart the cycle.
		if( ! blinkAnim.IsSuspend() )	return;
		
		blinkAnim.Reset();
		blinkAnim.Resume();
		// Frame 0 has value 128 and frame 1 has value 0, so the alpha alternates between half and
		// none.
		blinkAnim.SetFrame( 0, 128, 30, -99999999 );
		blinkAnim.SetFrame( 1, 0, 30, -99999999 );
	}
	
	/// <summary>
	/// 時間ラベルの点滅を終了する
	/// </summary>
	public void StopBlink()
	{
		// Suspending the animation keeps Update from advancing it and keeps Draw from applying its
		// alpha.
		blinkAnim.Suspend();
	}
}

	
	/////////////////////////////////////////////////////////////////////////////////////
	// LibSprite2D
	/////////////////////////////////////////////////////////////////////////////////////
	public abstract class LibSprite2D : mathmisc
	{
		public const int BLEND_NONE	=  0;						// 元絵の色のみを画面上に表示します。描かれない部分の透過度は0になります。
		public const int BLEND_ONE	=  1;						// 元絵の色のみを画面上に表示します。描かれない部分の透過度は1になります。
		public const int BLEND_MUL	=  2;						// 元絵の色を乗算して画面上に表示します。アルファ値の初期値は1です。
		public const int BLEND_ADD	=  3;						// 元絵の色を加算して画面上に表示します。
		public const int BLEND_SUB	=  4;						// 元絵の色を減算して画面上に表示します。
		public const int BLEND_MAX	=  5;						// 加算を行うとき、最大値を255で制限する。
	
		/// <summary>
		/// Alignment values for PrimitiveInfo.align. Any value other than E_ALIGN_LEFTUP is treated
		/// as centered by DrawSubDivide.
		/// </summary>
		public const int E_ALIGN_LEFTUP	=  0;
		public const int E_ALIGN_CENTER	=  1;
		public const int E_ALIGN_MAX	=  2;
		
		public const int	DIVIDE_SIZE = 64;
		
		/// <summary>
		/// Enum with the same numeric values as the BLEND_ constants, so either form can be
		/// switched on after an int cast.
		/// </summary>
		public enum BLEND_MODE : int
		{
			BLEND_NONE	= 0,
			BLEND_ONE	= 1,
			BLEND_MUL	= 2,
			BLEND_ADD	= 3,
			BLEND_SUB	= 4,
			BLEND_MAX	= 5,
		}
		
		// 分割描画
		public static void	DrawSubDivide( Material material, PrimitiveInfo primitive, float z )
		{
			Rgba		col;
			
			// Texture size is the fallback for any source or destination width or height that is
			// zero or negative. The default Rect uses -1, so a default Rect means the whole
			// texture.
			float	w = material.GetTextureWidth();
			float	h = material.GetTextureHeight();
			
			float	ss_w = (primitive.src.w > 0.0f)?	primitive.src.w : w;
			float	ss_h = (primitive.src.h > 0.0f)?	primitive.src.h : h;
			
			float	dest_w = (primitive.dest.w > 0.0f)?	primitive.dest.w : w;
			float	dest_h = (primitive.dest.h > 0.0f)?	primitive.dest.h : h;
			
			// For centered alignment the quad extends half its size on each side of dest.x and
			// dest.y.
			float	dest_offset_x = ((primitive.align != E_ALIGN_LEFTUP )? ( dest_w / 2.0f ): 0.0f);
			float	dest_offset_y = ((primitive.align != E_ALIGN_LEFTUP )? ( dest_h / 2.0f ): 0.0f);
			
			// カラー・アルファのヌルチェック
			if( primitive.color == PrimitiveInfo.UnSet )
			{
				// A color equal to UnSet is replaced by mid gray 0x80 with alpha scaled by
				// primitive.alpha. For example, an alpha of 0.5 gives (byte)(128*0.5) = 64.
				col = new Rgba( 0x80, 0x80, 0x80, (byte)( 0x80 * primitive.alpha ) );
			}
			else
			{
				col = primitive.color;
			}
			
			float	u1 = primitive.src.x;
			float	v1 = primitive.src.y;
			// The bottom texture edge is the source height times src.sy, clamped so it never goes
			// past the texture height. The right edge u2 is not clamped.
			float	v2 = primitive.src.y + ss_h * primitive.src.sy;
			v2 = v2 > h ? h : v2;
			
			float	x1 = primitive.dest.x - primitive.dest.sx * dest_offset_x;
			float	y1, y2;
			// Centered example: dest.y 100, dest_h 40 and sy 1 give y1 80 and y2 120. Left-up
			// alignment with the same values gives 100 to 140.
			if( primitive.align != LibSprite2D.E_ALIGN_LEFTUP )
			{
				y1 = primitive.dest.y - primitive.dest.sy * dest_offset_y;
				y2 = primitive.dest.y + primitive.dest.sy * dest_offset_y;
			}
			else
			{
				y1 = primitive.dest.y;
				y2 = primitive.dest.y + dest_h * primitive.dest.sy;
			}
			float	x2;
			if( primitive.align != LibSprite2D.E_ALIGN_LEFTUP )
			{
				x1 = primitive.dest.x - primitive.dest.sx * dest_offset_x;
				x2 = primitive.dest.x + primitive.dest.sx * dest_offset_x;
			}
			else
			{
				x1 = primitive.dest.x;
				x2 = primitive.dest.x + dest_w * primitive.dest.sx;
			}
			
			// Texture coordinates are passed in the pixel units computed here, not divided by the
			// texture size.
			float	u2 = primitive.src.x + ss_w * primitive.src.sx;
			Display.DrawSpriteUV(u1, v1, x1, y1, u2, v2, x2, y2, z, col);
		}
		
		
		// 描画
		public static void	Draw( Material material, PrimitiveInfo primitive, CPPCompatible.Enum<BLEND_MODE> blend_mode, float z=0.0f )
		{
			// Sets a priority band before drawing: NONE is priority+50, ONE is 1000+, MUL is
			// 2000+, and ADD and SUB are 3000+. Any other value, such as BLEND_MAX, leaves the
			// material's earlier priority and blend mode in place.
			switch ( (int)blend_mode )
			{
			case BLEND_ONE: //描画結果の加算用
				material.SetPriority( 1000 + primitive.priority );
				material.SetAlphaBlendMode(Mellavia.BLEND_MODE.MUL);
				break;
			case BLEND_ADD: // ブレンドモード加算
				material.SetPriority( 3000 + primitive.priority );
				material.SetAlphaBlendMode(Mellavia.BLEND_MODE.ADD);
				break;
			case BLEND_SUB: // ブレンドモード減算
				material.SetPriority( 3000 + primitive.priority );
				material.SetAlphaBlendMode(Mellavia.BLEND_MODE.SUB);
				break;
			case BLEND_MUL: // ブレンドモード乗算
				material.SetPriority( 2000 + primitive.priority );
				material.SetAlphaBlendMode(Mellavia.BLEND_MODE.MUL);
				break;
			case BLEND_NONE: // なし
				material.SetPriority( primitive.priority + 50 );
				material.SetAlphaBlendMode(Mellavia.BLEND_MODE.MUL);
				break;
			}
			
			// Open and Close bracket the draw call, so DrawSubDivide must run between them.
			material.Open();
			
			DrawSubDivide( material, primitive, z );
			
			material.Close();
		}
		
		
		// からっぽのコンストラクタ
		protected LibSprite2D()
		{
		}
		
		
		
		/////////////////////////////////////////////////////////////////////////////////////
		// Rectクラス
		/////////////////////////////////////////////////////////////////////////////////////
		public class	Rect
		{
			/// <summary>
			/// Fields x and y are the position, w and h the size (zero or negative means use the
			/// texture size), and sx and sy the scale factors.
			/// </summary>
			public float	x;
			public float	y;
			public float	w;
			public float	h;
			public float	sx;
			public float	sy;
			
			public Rect( float _x, float _y, float _w, float _h, float _sx, float _sy )
			{
				x = _x;
				y = _y;
				w = _w;
				h = _h;
				sx = _sx;
				sy = _sy;
			}
			public Rect( float _x, float _y, float _w, float _h )
			{
				x = _x;
				y = _y;
				w = _w;
				h = _h;
				sx = 1.0f;
				sy = 1.0f;
			}
			/// <summary>
			/// Width and height of -1 mark the size as unset for the drawing code.
			/// </summary>
			public Rect()
			{
				x = 0.0f;
				y = 0.0f;
				w = -1.0f;
				h = -1.0f;
				sx = 1.0f;
				sy = 1.0f;
			}
			public void CopyFrom( Rect others )
			{
				x = others.x;
				y = others.y;
				w = others.w;
				h = others.h;
				sx = others.sx;
				sy = others.sy;
			}
			
			/// <summary>
			/// Both operators change the left operand in place and return that same instance, so
			/// a+b also changes a. Scales are summed as well, so 1 plus 1 gives a scale of 2.
			/// </summary>
			public static Rect operator + ( Rect m, Rect others )
			{
				m.x += others.x;
				m.y += others.y;
				m.w += others.w;
				m.h += others.h;
				m.sx += others.sx;
				m.sy += others.sy;
				return m;
			}
			public static Rect operator - ( Rect m, Rect others )
			{
				m.x -= others.x;
				m.y -= others.y;
				m.w -= others.w;
				m.h -= others.h;
				m.sx -= others.sx;
				m.sy -= others.sy;
				return m;
			}
		}
		
		
		
		/////////////////////////////////////////////////////////////////////////////////////
		// PrimitiveInfoクラス
		/////////////////////////////////////////////////////////////////////////////////////
		public class PrimitiveInfo
		{
			/// <summary>
			/// Each instance owns its own Rects. The constructors copy values into them with
			/// CopyFrom instead of keeping the caller's Rects.
			/// </summary>
			public Rect src = new Rect();
			public Rect dest = new Rect();
			public float alpha;
			public int priority;
			/// <summary>
			/// Opaque white doubles as the "no color set" marker, so an explicitly set opaque white
			/// is treated the same as unset by DrawSubDivide.
			/// </summary>
			public static readonly Rgba	UnSet = new Rgba(255, 255, 255, 255);
			public Rgba	color;
			public CPPCompatible.Enum<BLEND_MODE> blend;
			public int align;
			
			public PrimitiveInfo()
			{
				alpha = 1.0f;
				priority = 0;
				color = UnSet;
				blend = BLEND_MUL;
				align = LibSprite2D.E_ALIGN_CENTER;
			}
			public PrimitiveInfo( Rect _src, Rect _dest, float _alpha, int _priority, BLEND_MODE _blend )
			{
				src.CopyFrom(_src);
				dest.CopyFrom(_dest);
				alpha = _alpha;
				priority = _priority;
				color = UnSet;
				blend = _blend;
				align = LibSprite2D.E_ALIGN_CENTER;
			}
			public PrimitiveInfo( Rect _src, Rect _dest, int _priority )
			{
				src.CopyFrom(_src);
				dest.CopyFrom(_dest);
				alpha = 1.0f;
				color = UnSet;
				priority = _priority;
				blend = BLEND_MUL;
				align = LibSprite2D.E_ALIGN_CENTER;
			}
			public PrimitiveInfo( Rect _src, Rect _dest, int _priority, int _align )
			{
				src.CopyFrom(_src);
				dest.CopyFrom(_dest);
				alpha = 1.0f;
				color = UnSet;
				priority = _priority;
				blend = BLEND_MUL;
				align = _align;
			}
			public PrimitiveInfo( Rect _src, Rect _dest, float _alpha, int _pri )
			{
				src.CopyFrom(_src);
				dest.CopyFrom(_dest);
				alpha = _alpha;
				color = UnSet;
				priority = _pri;
				blend = BLEND_MUL;
				align = LibSprite2D.E_ALIGN_CENTER;
			}
			public void	SetColor( Rgba _color )
			{
				color = _color;
			}
			
			/// <summary>
			/// Unlike the constructors, this shares the other instance's src and dest Rect objects,
			/// so later changes to one's rects are seen by the other.
			/// </summary>
			public void CopyFrom( PrimitiveInfo others )
			{
				src = others.src;
				dest = others.dest;
				alpha = others.alpha;
				priority = others.priority;
				blend = others.blend;
				align = others.align;
				color = others.color;
			}
		}
		

		
		/////////////////////////////////////////////////////////////////////////////////////
		// Primitive3DInfoクラス
		/////////////////////////////////////////////////////////////////////////////////////
		public class Primitive3DInfo
		{
			/// <summary>
			/// Source rectangle in texture pixels. A negative width or height is replaced by the
			/// texture size during Draw.
			/// </summary>
			public Rect src = new Rect();
			public Rgba	color;
			public int	priority;
			
			public Primitive3DInfo( int priority_ = 0 )
			{
				color = PrimitiveInfo.UnSet;
				priority = priority_;
			}
			public Primitive3DInfo( Rect _src, int priority_ = 0 )
			{
				src.CopyFrom(_src);
				color = PrimitiveInfo.UnSet;
				priority = priority_;
			}
			public Primitive3DInfo( Rect _src, Rgba _color, int priority_ = 0 )
			{
				src.CopyFrom(_src);
				color = _color;
				priority = priority_;
			}
		}
		
		
		
		/////////////////////////////////////////////////////////////////////////////////////
		// PrimObjectクラス
		/////////////////////////////////////////////////////////////////////////////////////
		public class PrimObject
		{
			/// <summary>
			/// Six-vertex triangle buffer reused for every draw of this object, filled between Open
			/// and Close each time.
			/// </summary>
			public		PrimTriangles	m_pTriangle;
			
			public PrimObject()
			{
				m_pTriangle = null;
				
				// The two trailing flags are passed straight to PrimTriangles. Six vertices form
				// two triangles that make one quad.
				m_pTriangle = new PrimTriangles( 6, true, true );
				libdef.assert ( m_pTriangle != null );
			}
			/// <summary>
			/// Releases the triangle buffer through libdef.RELEASE, which takes the field by
			/// reference.
			/// </summary>
			public void Dispose()
			{
				libdef.RELEASE( ref m_pTriangle );
			}
			/// <summary>
			/// Uses the same 2000 band as the MUL blend in LibSprite2D.Draw.
			/// </summary>
			public static void	SetMaterialPriority( Material material, int priority )
			{
				material.SetPriority( 2000 + priority );
			}
			
			/// <summary>
			/// Builds a quad centered on the origin, sized by half the source width and height
			/// passed through libdef.Cm, and draws it with the given matrix. The vertices run
			/// top-left, bottom-left, top-right, then top-right, bottom-left, bottom-right.
			/// </summary>
			public virtual void	Draw( Material material, Scene pScene, PMatrix4 matrix, Primitive3DInfo info, int alpharef = 0, bool ZTestEnable = true )
			{
				// 基本ブレンドのセット
				m_pTriangle.Open();
				
				float iW, iH;
				
				iW = material.GetTextureWidth();
				iH = material.GetTextureHeight();
				
				// These fallbacks write the texture size back into info.src, so the caller's
				// Primitive3DInfo keeps the resolved size after the call.
				if (info.src.w < 0)
					info.src.w = iW;
				if (info.src.h < 0)
					info.src.h = iH;
				
				// タスク優先順位の設定
				SetMaterialPriority( material, info.priority );

                float	hw = libdef.Cm(info.src.w/2);
                float	hh = libdef.Cm(info.src.h/2);

				// 左上.
                m_pTriangle.SetPosition( 0, new Sce.PlayStation.Core.Vector4( -( hw ), -( hh ), 0.0f, 1.0f ) );

				// 左下
                m_pTriangle.SetPosition( 1, new Sce.PlayStation.Core.Vector4( -( hw ), ( hh ), 0.0f, 1.0f ) );
				
				// 右上
                m_pTriangle.SetPosition( 2, new Sce.PlayStation.Core.Vector4( ( hw ), -( hh ), 0.0f, 1.0f ) );
				
				// 右上
                m_pTriangle.SetPosition( 3, new Sce.PlayStation.Core.Vector4( ( hw ), -( hh ), 0.0f, 1.0f ) );
				
				// 左下
                m_pTriangle.SetPosition( 4, new Sce.PlayStation.Core.Vector4( -( hw ), ( hh ), 0.0f, 1.0f ) );
				
				// 右下
                m_pTriangle.SetPosition( 5, new Sce.PlayStation.Core.Vector4( ( hw ), ( hh ), 0.0f, 1.0f ) );

                // Texture coordinates are normalized by the texture size. For example, a 256-wide
                // texture with src.x 64 and w 32 spans u 0.25 to 0.375.
                m_pTriangle.SetTexture( 0, new Vector4( info.src.x/iW, info.src.y/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 1, new Vector4( info.src.x/iW, (info.src.y+info.src.h)/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 2, new Vector4( (info.src.x+info.src.w)/iW, info.src.y/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 3, new Vector4( (info.src.x+info.src.w)/iW, info.src.y/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 4, new Vector4( info.src.x/iW, (info.src.y+info.src.h)/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 5, new Vector4( (info.src.x+info.src.w)/iW, (info.src.y+info.src.h)/iH, 1, 0.0f ) );

				// Every vertex gets info.color unchanged. Unlike the 2D path, UnSet is not turned
				// into gray here.
				for ( int i = 0; i < 6; i++ )
					m_pTriangle.SetColor( i, info.color );

                m_pTriangle.Close( 6 );
				
				// The triangle buffer is closed with six vertices before the material is opened
				// and the draw is issued.
				material.Open();
				
				libdef.Log(5, "PrimObject.Draw", material, pScene, material, info, alpharef, ZTestEnable);
				m_pTriangle.Draw( material, pScene, matrix );
				
				material.Close();
			}
			/// <summary>
			/// Draws a quad that is horizontally centered, with width src.x+src.w and height
			/// running from 0 down to src.y+src.h, using the same texture coordinates as Draw. For
			/// example, x 0, w 64, y 0 and h 32 give x within plus or minus Cm(32) and y from 0 to
			/// Cm(32). Unlike Draw, it neither resolves negative sizes nor sets the material
			/// priority.
			/// </summary>
			public virtual void DrawRect( Material material, Scene pScene, PMatrix4 matrix, Primitive3DInfo info )
			{
				// 基本ブレンドのセット
				m_pTriangle.Open();
				
				float iW, iH;
				
				iW = material.GetTextureWidth();
				iH = material.GetTextureHeight();

				//左上
                m_pTriangle.SetPosition( 0, new Vector4( libdef.Cm( -( info.src.x + info.src.w ) / 2 ), 0.0f, 0.0f, 1.0f ) );
				//左下
                m_pTriangle.SetPosition( 1, new Vector4( libdef.Cm( -( info.src.x + info.src.w ) / 2 ), libdef.Cm( info.src.y + info.src.h ), 0.0f, 1.0f ) );
				// 右上
                m_pTriangle.SetPosition( 2, new Vector4( libdef.Cm( ( info.src.x + info.src.w ) / 2 ), 0.0f, 0.0f, 1.0f ) );
				// 右上
                m_pTriangle.SetPosition( 3, new Vector4( libdef.Cm( ( info.src.x + info.src.w ) / 2 ), 0.0f, 0.0f, 1.0f ) );
				// 左下
                m_pTriangle.SetPosition( 4, new Vector4( libdef.Cm( -( info.src.x + info.src.w ) / 2 ), libdef.Cm( info.src.y + info.src.h ), 0.0f, 1.0f ) );
				// 右下
                m_pTriangle.SetPosition( 5, new Vector4( libdef.Cm( ( info.src.x + info.src.w ) / 2 ), libdef.Cm( info.src.y + info.src.h ), 0.0f, 1.0f ) );

                m_pTriangle.SetTexture( 0, new Vector4( info.src.x/iW, info.src.y/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 1, new Vector4( info.src.x/iW, (info.src.y+info.src.h)/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 2, new Vector4( (info.src.x+info.src.w)/iW, info.src.y/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 3, new Vector4( (info.src.x+info.src.w)/iW, info.src.y/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 4, new Vector4( info.src.x/iW, (info.src.y+info.src.h)/iH, 1, 0.0f ) );
                m_pTriangle.SetTexture( 5, new Vector4( (info.src.x+info.src.w)/iW, (info.src.y+info.src.h)/iH, 1, 0.0f ) );

				for ( int i = 0; i < 6; i++ ) m_pTriangle.SetColor( i, info.color );

                m_pTriangle.Close( 6 );
				
				material.Open();
				
				m_pTriangle.Draw( material, pScene, matrix );
				
				material.Close();
			}
		}
		
	}

	/////////////////////////////////////////////////////////////////////////////////////
	// NumberSprite2D
	/////////////////////////////////////////////////////////////////////////////////////
	public class NumberSprite2D : Sprite2D
	{
		/// <summary>
		/// The digit texture holds ten equal cells, and the cell index is the digit value.
		/// </summary>
		public const	int	TEXTURE_VALUE_WIDTH	= 10;
		public const	int	TEXTURE_MINUS_POS	= 0;
		
		/// <summary>
		/// mMargin is the extra spacing added per digit slot. mMaxScale is the number of digit
		/// slots used by the non-centered layouts.
		/// </summary>
		protected int		mMargin;
		protected bool		mIsFillZero;
		protected bool		mIsLeftAlign;
		protected int 		mMaxScale;
		protected bool		mIsCenterAlign;

		private int number;

		public int Number
		{
			get { return number; }
			set { number = value; }
		}
		
		/// <summary>
		/// Loads the texture into a new Material and delegates to the Material constructor.
		/// </summary>
		public NumberSprite2D( string			inTextureFilePath,
							   bool				inIsFillZero = false,
							   bool				inIsLeftAlign = true,
							   int				inMaxScale = 10,
							   bool				inIsCenterAlign = false,
							   int				inMargin = 0,
							   float			inZ = 1.0f,
							   BLEND_MODE		inBLEND_MODE = BLEND_MODE.MUL )
			: this( new Material(inTextureFilePath, false), inIsFillZero, inIsLeftAlign, inMaxScale, inIsCenterAlign, inMargin, inZ, inBLEND_MODE)
		{
		}
		
		/// <summary>
		/// 数字スプライトをコンストラクトする。
		/// </summary>
		public NumberSprite2D( Material			inMaterial,
							   bool				inIsFillZero = false,
							   bool				inIsLeftAlign = true,
							   int				inMaxScale = 10,
							   bool				inIsCenterAlign = false,
							   int				inMargin = 0,
							   float			inZ = 1.0f,
							   BLEND_MODE		inBLEND_MODE = BLEND_MODE.MUL )
			: base( inMaterial, inZ, inBLEND_MODE)
		{
			// 1つの数字の横幅 = テクスチャの横幅 / 10
			TextureUV.Width = Width = ( inMaterial.Texture as PixelBuffer).Width / TEXTURE_VALUE_WIDTH;
			
			// The digit cell width is the texture width divided by ten with integer division. For
			// example, a 256-pixel texture gives 25.
			mIsFillZero		= inIsFillZero;
			mIsLeftAlign	= inIsLeftAlign;
			mMaxScale		= inMaxScale;
			mIsCenterAlign	= inIsCenterAlign;
			mMargin			= inMargin;
		}
		
		/// <summary>
		/// inNumber番目の数字を指定座標に描画する。
		/// </summary>
		protected void DrawNumber( int inNumber, float inOffset )
		{
			// Draws one digit cell at a slot offset by moving X temporarily, then restores X so
			// later digits measure from the same origin.
			float	defX = X;
			
			// Selects the digit's cell in the texture strip. For example, digit 7 with cell width
			// 25 starts at u 175.
			TextureUV.X = inNumber * TextureUV.Width;
			X			+= GetDrawOffsetFromNumberOffset( inOffset );
			base.Draw();
			
			X = defX;
		}
		
		/// <summary>
		/// 数字オフセットから、描画オフセットを計算して返す。
		/// </summary>
		protected float GetDrawOffsetFromNumberOffset( float inOffset )
		{
			// Each slot advances by the cell width plus the margin. For example, width 25, margin
			// 2 and offset 3 give 81.
			return inOffset * TextureUV.Width + inOffset * mMargin;
		}
		
		/// <summary>
		/// 左端の描画位置を返す。
		/// </summary>
		public float GetLeftDrawOffset()
		{
			// Returns the X position one slot left of the first drawn digit, matching the slot
			// layout used in Draw.
			if ( !mIsCenterAlign )
			{
				if ( mIsLeftAlign )
				{
					return X + GetDrawOffsetFromNumberOffset( -1 );
				}
				else
				{
					// Right-aligned numbers start at slot mMaxScale minus their length. For
					// example, 42 with mMaxScale 5 starts at slot 3, so this returns slot 2.
					return X + GetDrawOffsetFromNumberOffset( mMaxScale - Number.ToString().Length - 1 );
				}
			}
			else
			{
				// Centered numbers start at minus half their length, so three digits give slot
				// -1.5 and this returns slot -2.5.
				return X + GetDrawOffsetFromNumberOffset( ( -1 * GetNumberScale() / 2.0f ) - 1 );
			}
		}
		
		/// <summary>
		/// Numberの桁数を取得する。
		/// </summary>
		protected int GetNumberScale()
		{
			// Counts the characters of the decimal string, so a negative Number also counts its
			// minus sign.
			return Number.ToString().Length;
		}
		
		/// <summary>
		/// 必要なExpの倍率をinScaleから取得する。
		/// </summary>
		protected int GetExp( int inScale )
		{
			// Returns 10 to the power inScale for 0 to 9, and 1 for any other value.
			switch ( inScale )
			{
				case 0: return 1;
				case 1: return NumberSprite2D.TEXTURE_VALUE_WIDTH;
				case 2: return 100;
				case 3: return 1000;
				case 4: return 10000;
				case 5: return 100000;
				case 6: return 1000000;
				case 7: return 10000000;
				case 8: return 100000000;
				case 9: return 1000000000;
			}
			return 1;
		}
		
		/// <summary>
		/// GetExpで取得した倍率から、NumberのinScale桁目の数字を取得する。
		/// </summary>
		protected int GetNumberFromScale( int inScale )
		{
			// Picks the digit at position inScale, counting from the ones place. For example, 4096
			// with inScale 1 gives 409 % 10 = 9.
			return ( Number / GetExp( inScale ) ) % NumberSprite2D.TEXTURE_VALUE_WIDTH;
		}

		/// <summary>
		/// 数字を描画する。
		/// </summary>
		public override void Draw()
		{
			// 描画すべき数字の桁数を取得
			int scale = GetNumberScale();
			int i;

			if ( ! mIsCenterAlign )
			{
				// Digits are drawn most significant first into slots 0 and up. When the digit
				// count is above mMaxScale, each non-centered branch draws nothing, because every
				// loop is guarded by scale < mMaxScale or an empty range.
				if ( scale == mMaxScale )
				{
					if ( !mIsCenterAlign )
					{
						for ( i = 0; i < mMaxScale; i++ )
						{
							DrawNumber( GetNumberFromScale( mMaxScale - i - 1 ), i );
						}
					}
				}
				else
				{
					// 描画に必要なスケール( 10のN乗の値 ) を取得して、必要なだけ描画する。
					int		normalOffset;
					
					if ( mIsFillZero )
					{
						// Zero fill draws leading zeros in the empty slots. For example, 42 with
						// mMaxScale 5 draws "00042".
						for ( normalOffset = 0; normalOffset < mMaxScale - scale; normalOffset++ )
						{
							DrawNumber( 0, normalOffset );
						}
						for ( i = 0; i < scale && scale < mMaxScale; i++ )
						{
							DrawNumber( GetNumberFromScale( scale - 1 - i ), i + normalOffset );
						}
					}
					else if ( mIsLeftAlign )
					{
						// Left alignment places the digits in slots 0 and up, leaving the trailing
						// slots empty.
						for ( i = 0; i < scale && scale < mMaxScale; i++ )
						{
							DrawNumber( GetNumberFromScale( scale - 1 - i ), i );
						}
					}
					else
					{

						// This empty loop only leaves normalOffset equal to mMaxScale minus scale,
						// so the digits that follow are right-aligned. For example, 42 with
						// mMaxScale 5 lands in slots 3 and 4.
						for ( normalOffset = 0; normalOffset < mMaxScale - scale; normalOffset++ ) { }
						for ( i = 0; i < scale && scale < mMaxScale; i++ )
						{
							DrawNumber( GetNumberFromScale( scale - 1 - i ), i + normalOffset );
						}
					}
				}
			}
			else
			{
				// Centered digits start half their count left of X. For example, three digits use
				// slots -1.5, -0.5 and 0.5, with no mMaxScale limit.
				float	offset = ( -1 * scale / 2.0f );
				
				for ( i = 0; i < scale; i++ )
				{
					DrawNumber( GetNumberFromScale( scale - 1 - i ), offset + i );
				}
			}
		}
	};
	
	/////////////////////////////////////////////////////////////////////////////////////
	// TimeNumberクラス( NumberSprite2D継承版 )
	/////////////////////////////////////////////////////////////////////////////////////
	public class TimeNumberSprite2D : NumberSprite2D
	{
		/// <summary>
		/// Colon sprite drawn at the label's own position, between the minute and second digits.
		/// </summary>
		private Sprite2D Colon;

		private int totalSecond;

		private int TotalSecond
		{
			get { return totalSecond; }
			set { totalSecond = value; }
		}
		
		// 分の部分を返す
		private int Minute
		{
			// Whole minutes from the total. For example, 125 seconds gives 2, and Second gives the
			// remaining 5.
			get { return ( TotalSecond / 60 ); }
		}
		
		// 秒の部分を返す
		private int Second
		{
			get { return ( TotalSecond - ( Minute * 60 ) ); }
		}

		/// <summary>
		/// The base is set up as two right-aligned digit slots with zero fill. DrawMinute and
		/// DrawSecond change the fill flag and Number before each draw.
		/// </summary>
		public TimeNumberSprite2D( Material inNumberMaterial,
								   Material inColonMaterial,
								   int inMargin = 0 ) : base( inNumberMaterial, true, false, 2, false, inMargin, 1.0f, BLEND_MODE.MUL )
		{
			Colon = new Sprite2D( inColonMaterial, 1.0f, BLEND_MODE.MUL );
		}

		public void SetTotalSecond( int inTotalSecond )
		{
			TotalSecond = inTotalSecond;

			// 10秒以内  は赤色
			if ( TotalSecond <= 10 )
			{
				// Ten seconds or less clears the blue and green of both the digits and the colon,
				// leaving only the red channel. Above ten seconds both are set back to 128.
				Colon.B = Colon.G		= B		= G = 0;
			}
			else
			{
				Colon.B = Colon.G		= B		= G = 128;
			}
		}
		/// <summary>
		/// Disposes the colon sprite too, since this object creates it.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			Colon.Dispose();
		}

		/// <summary>
		/// 分を描画する
		/// </summary>
		private void DrawMinute()
		{
			// この部分の描画のみ影響でもらいたくないので、Xは一度確保しておく
			float	defX = X;
			
			// Minutes are drawn without leading zeros, two slots left of X. A minute count of
			// three or more digits draws nothing, because it exceeds the two-slot limit.
			mIsFillZero = false;
			Number		= Minute;
			X			+= -Width * 2;

			base.Draw();
			X = defX;
		}
		/// <summary>
		/// 秒を描画する
		/// </summary>
		private void DrawSecond()
		{
			// この部分の描画のみ影響でもらいたくないので、Xは一度確保しておく
			float	defX = X;

			// Seconds are always zero-padded to two digits, starting one slot right of X. For
			// example, 5 is drawn as "05".
			mIsFillZero = true;
			Number		= Second;
			X			+= Width;
			
			

			base.Draw();
			X = defX;
		}

		public override void Draw()
		{
			// Copies position, offset and Z to the colon each frame so it follows the label when
			// it moves.
			Colon.OffsetX	= OffsetX;
			Colon.OffsetY	= OffsetY;
			Colon.X			= X;
			Colon.Y			= Y;
			Colon.Z			= Z;

			// Minutes must be drawn before seconds because both calls overwrite Number and
			// mIsFillZero, so Number holds the seconds after Draw returns.
			DrawMinute();
			DrawSecond();

			Colon.Draw();
		}
	};
}
