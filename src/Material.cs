/*
 * Wraps one texture together with the render state used when drawing with it: a blend function, an
 * alpha-blend switch and a sort priority. Textures are fetched from TextureManager by name,
 * optionally asynchronously; in the async case the Texture getter polls the manager, then updates
 * the size and fires the load callback once the texture appears. If the manager returns null, a
 * shared blank texture made by InitModule stands in. Each load or replacement goes through
 * DeleteTexture, which releases the old texture and restores default render state, and static
 * fields hold frame-buffer handles and a format shared by all materials.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
	public class Material : libdef, IDisposable
	{
		public	static readonly Rgba COLOR_WHITE = new Rgba( 128, 128, 128, 128 );
		public	static readonly Rgba COLOR_WHITE2 = new Rgba( 127, 127, 127, 127 );

		/// <summary>
		/// Priority bands; each material starts with the MIX_SORT_ON value through Init.
		/// </summary>
		public const int MATERIAL_KEY_PIXEL_BLEND_REPLACE			= 0;
		public const int MATERIAL_KEY_PIXEL_BLEND_MIX_SORT_OFF		= 1000;
		public const int MATERIAL_KEY_PIXEL_BLEND_MIX_SORT_ON		= 2000;
		public const int MATERIAL_KEY_PIXEL_BLEND_ADDSUB			= 3000;

		protected bool	mDummy;
		protected string	mTextureFileName;
		protected Texture2D	mTexture;
		protected int	tw;
		protected int	th;
		/// <summary>
		/// Reciprocals of the texture width and height (0.00390625 for 256 pixels). Init sets both
		/// to 1 while there is no texture.
		/// </summary>
		protected float	u2s;
		protected float	v2t;
		protected int priority;
		protected BlendFunc     mBlendFunc;
		protected bool bZMask;
		protected bool bAlphaBlendEnable;
		protected bool bTextureAlphaEnable;
		protected uint	m_SortParam;

		protected static Texture2D	s_DummyTexture;
		
		/// <summary>
		/// Builds the shared 128x128 Rgba5551 fallback texture with zeroed pixels. It must run
		/// before any LoadTexture whose lookup can fail, since the fallback's size is read right
		/// after the substitution. The pixel array is dropped and a collection forced once the
		/// upload is done.
		/// </summary>
		public static void InitModule()
		{
			s_DummyTexture = new Texture2D( 128, 128, false, PixelFormat.Rgba5551 );
			ushort[] p = new ushort[128*128];
			Array.Clear( p, 0, 128*128 );
			s_DummyTexture.SetPixels( 0, p );
			p = null;
			GC.Collect();
		}

		/// <summary>
		/// Disposes the shared fallback; call it only once no material still draws with it.
		/// </summary>
		public static void TermModule()
		{
			s_DummyTexture.Dispose();
		}
		  
		  
		public Material()
		{
			Init();
		}

		public Material(string	pTextName ,bool async = false )
		{
			Init();
			LoadTexture( pTextName ,async );
		}

		public Material(string pTexName ,Object ptr ,bool async = false )
		{ 
			Init(); 
			LoadTexture( pTexName ,ptr ,async ); 
		}

		public void Dispose()
		{
			DeleteTexture();
		}

		// テクスチャ絡み。
		/// <summary>
		/// テクスチャのロード。ロードできなかった場合はダミーテクスチャを使う。
		/// </summary>
		public void LoadTexture( string pTexName ,bool async = false )
		{
			// Releasing first also resets priority and blending via Init, so custom state must be
			// reapplied after every load. For async loads IsLoaded stays false, and the Texture
			// getter completes the load later.
			DeleteTexture();
			mTextureFileName = pTexName;
			IsLoaded = !async;

			mTexture	= TextureManager.Create( pTexName ,PixelFormat.None ,async );
			// The fallback keeps the width and height at 128, so u2s and v2t stay finite; IsDummy
			// reports the substitution.
			if( mTexture == null )
			{
				mTexture = s_DummyTexture;
				mDummy = true;
			}else mDummy = false;

			tw		= mTexture.Width;
			th		= mTexture.Height;
			u2s		= 1.0f / (tw);
			v2t		= 1.0f / (th);
		}

		public void LoadTexture( string pTexName ,Object ptr ,bool async = false )
		{
			LoadTexture( pTexName, async );
		}
		
		/// <summary>
		/// Takes an already-loaded texture and marks the material as loaded, so the getter never
		/// polls by file name. The previous texture is released and defaults are restored first.
		/// </summary>
		public void SetTexture(Texture2D tex)
		{
			DeleteTexture();
			IsLoaded = true;

			mTexture	= tex;
			mDummy 		= false;
			tw			= mTexture.Width;
			th			= mTexture.Height;
			u2s			= 1.0f / (tw);
			v2t			= 1.0f / (th);
		}

		/// <summary>
		/// Also serves as a reset: Init runs even when no texture was held, restoring default
		/// priority and blending.
		/// </summary>
		public void DeleteTexture()
		{
			if( mTexture != null )
			{
				TextureManager.Release( mTexture );
				mTexture = null;
			}
			Init();
		}
		
		public bool IsDummy { get { return mDummy; } }

		/// <summary>
		/// Called at most once per async load, from the Texture getter, on the access where the
		/// texture is first found; synchronous loads and SetTexture never trigger it because
		/// IsLoaded is already true.
		/// </summary>
		OnLoadDelegate onLoadDelegate = null;
		public void SetOnLoadDelegate(OnLoadDelegate onLoadProc)
		{
			onLoadDelegate = onLoadProc;
		}

		/// <summary>
		/// Until an async load completes, this returns what TextureManager.Create gave or the
		/// fallback; the swap happens lazily on the first access after the manager has the texture.
		/// </summary>
		public Texture2D Texture
		{
			get {
				if( !IsLoaded ) {
					Texture2D t = TextureManager.GetTexture( mTextureFileName );
					if( t != null ) {
						mTexture	= t;
						tw			= mTexture.Width;
						th			= mTexture.Height;
						u2s			= 1.0f / (tw);
						v2t			= 1.0f / (th);
						IsLoaded = true;
						
						if( onLoadDelegate != null ) onLoadDelegate();
					}
				}
				return mTexture;
			}
		}

		public void SetPriority(int _priority)
		{
			priority = _priority;
		}

		public int Priority { get { return priority; } }

		public bool IsLoaded { get; set; }

		/// <summary>
		/// Same value as Priority, widened to float.
		/// </summary>
		public float GetPriority()
		{
			return priority;
		}

		/// <summary>
		/// MUL is ordinary alpha blending, src*a + dst*(1-a); ADD is src*a + dst; SUB uses reverse
		/// subtract, dst - src*a. Any other mode leaves the current function unchanged.
		/// </summary>
		public void SetAlphaBlendMode( BLEND_MODE mode )
		{
			Log( 5, "Material.SetAlphaBlendMode", mode );
			switch( mode )
			{
			case BLEND_MODE.MUL:
				mBlendFunc = new BlendFunc(
					BlendFuncMode.Add,
					BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha
				);
				break;
			case BLEND_MODE.ADD:
				mBlendFunc = new BlendFunc(
					BlendFuncMode.Add,
					BlendFuncFactor.SrcAlpha, BlendFuncFactor.One
				);
				break;
			case BLEND_MODE.SUB:
				mBlendFunc = new BlendFunc(
					BlendFuncMode.ReverseSubtract,
					BlendFuncFactor.SrcAlpha, BlendFuncFactor.One
				);
				break;
			}
		}

		public void SetAlphaBlendEnable( bool flag )
		{
			bAlphaBlendEnable = flag;
		}

		public bool	AlphaBlendEnable{ get{ return bAlphaBlendEnable; } } 

		public BlendFunc BlendFunc
		{
			get {
				return mBlendFunc;
			}
		}

		public void SetTextureAlphaEnable( bool flag )
		{
			bTextureAlphaEnable = flag;
		}

		public int GetTextureWidth() { return tw; }
		public int GetTextureHeight() { return th; }
		/// <summary>
		/// Applies to the texture object rather than the material, so a later load or SetTexture
		/// does not carry the setting over; with no texture it does nothing.
		/// </summary>
		public void SetWrapMode( TextureWrapMode wrapS, TextureWrapMode wrapT ) {
			Log( 3, "Material.SetWrapMode", wrapS, wrapT );
			if( mTexture != null ) {
				mTexture.SetWrap( wrapS, wrapT );
			}
		}

		protected static object s_pDispBufferAddr = null;
		protected static object s_pDrawBufferAddr = null;
		protected static int s_FrameBufferFormat = 0;

		public void SetTextureFromDispBuffer()
		{
			if( s_pDispBufferAddr != null )
			{
				SetTextureFromFrameBuffer( s_pDispBufferAddr );
			}
		}
		
		public void SetTextureFromDrawBuffer()
		{
			if( s_pDrawBufferAddr != null )
			{
				SetTextureFromFrameBuffer( s_pDrawBufferAddr );
			}
		}

		/// <summary>
		/// Passes this material to Display.OpenMaterial for the draws that follow; Close calls
		/// Display.CloseMaterial.
		/// </summary>
		public bool Open()
		{ 
			return Display.OpenMaterial( this );
		}
		
		public bool Open(int scissorX ,int scissorY ,int scissorW ,int scissorH )
		{ 
			return Display.OpenMaterial( this, scissorX, scissorY, scissorW, scissorH );
		}

		public void Close()
		{
			Display.CloseMaterial();
		}
		
		public static void SetDispBufferAddr(Object pBuffer)
		{
			s_pDispBufferAddr = pBuffer;
		}
		
		public static void SetDrawBufferAddr(Object pBuffer)
		{
			s_pDrawBufferAddr = pBuffer;
		}
		
		public static void SetFrameBufferFormat(int format)
		{
			s_FrameBufferFormat = format;
		}
		
		public static Object GetDispBufferAddr()
		{
			return s_pDispBufferAddr;
		}
		
		public static object GetDrawBufferAddr()
		{
			return s_pDrawBufferAddr;
		}
		
		public static int GetFrameBufferFormat()
		{
			return s_FrameBufferFormat;
		}

		/// <summary>
		/// Leaves mDummy, IsLoaded and the file name untouched; the loading paths set those
		/// themselves.
		/// </summary>
		protected void Init()
		{
			mTexture	= null;
			tw			= 0;
			th			= 0;
			u2s			= 1.0f;
			v2t			= 1.0f;
			SetPriority( MATERIAL_KEY_PIXEL_BLEND_MIX_SORT_ON );
			SetAlphaBlendMode( BLEND_MODE.MUL );
				SetAlphaBlendEnable( true );
		}

		protected void SetTextureFromFrameBuffer(Object pBuffer)
		{
			Log( 5, "Material.SetTextureFromFrameBuffer", pBuffer );
		}
	}
}
