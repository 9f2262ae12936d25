using System;
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;

namespace Mellavia
{
    /// <summary>
    /// Drives one model texture slot from a time-keyed table. m_pKey holds the times, m_pVal picks
    /// which source texture applies from each key, and m_TexName and m_pSrcTexture are the sources,
    /// indexed alike.
    /// </summary>
    public class TexAnim : libdef, IDisposable
    {
		protected string m_pTexAnimName;
		protected string[] m_TexName;
		protected float[] m_pKey;
		protected int[] m_pVal;
		// Sce.PlayStation.Core.Graphics.Texture2D
		protected Texture2D[] m_pSrcTexture;
		/// <summary>
		/// A negative value means no target slot, and SetTextureToModel then does nothing.
		/// </summary>
		protected int m_DstTexID = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="TexAnim"/> class.
		/// </summary>
		public 
		TexAnim(
		)
		{
			m_DstTexID = -1;
			m_pTexAnimName = null;
			m_pKey = null;
			m_pVal = null;
			m_pSrcTexture = null;
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public void
		Dispose()
		{
			m_pTexAnimName = null;
			m_TexName = null;
			m_pKey = null;
			m_pVal = null;
			if (m_pSrcTexture != null) {
				foreach (Texture2D tex in m_pSrcTexture) {
					if (tex != null) {
						// The textures came from TextureManager.Create, so each is handed back
						// through Release to drop its link count rather than being disposed here.
						TextureManager.Release(tex);
					}
				}
				m_pSrcTexture = null;
			}
		}
		
		/// <summary>
		/// Init the specified pTexAnimName, targetTexID, texName, key and val.
		/// </summary>
		/// <param name='pTexAnimName'>
		/// p tex anim name.
		/// </param>
		/// <param name='targetTexID'>
		/// Target tex ID.
		/// </param>
		/// <param name='texName'>
		/// Source tex names.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		/// <param name='val'>
		/// Value.
		/// </param>
		public void
		Init(
			string pTexAnimName,
			int targetTexID,
			IList<string> texName,
			IList<float> key,
			IList<int> val
		)
		{
			m_pTexAnimName = pTexAnimName;
			m_DstTexID = targetTexID;
			
			m_TexName = new string[texName.Count];
			// Sized to match the names, but every slot stays null until LoadTexture fills it.
			m_pSrcTexture = new Texture2D[texName.Count];
			texName.CopyTo( m_TexName, 0 );
			
			m_pKey = new float[key.Count];
			key.CopyTo( m_pKey, 0 );
			
			m_pVal = new int[val.Count];
			val.CopyTo( m_pVal, 0 );
		}
		
		/// <summary>
		/// Loads the textures.
		/// </summary>
		/// <param name='pTexDir'>
		/// P tex dir.
		/// </param>
		/// <param name='format'>
		/// Format.
		/// </param>
		public virtual bool
		LoadTexture(
			string pTexDir,
			PixelFormat format = PixelFormat.None
		)
		{
			// テクスチャ作成
			for ( int cnt = 0; cnt < m_TexName.Length; cnt++ ) {
				string pathName;
				// No separator is added between pTexDir and the name, so pTexDir must carry its
				// own.
				pathName = pTexDir + m_TexName[cnt] + IMAGE_FORMAT;
				// Each call adds one link in TextureManager, which Dispose gives back once per
				// slot.
				m_pSrcTexture[cnt] = TextureManager.Create( pathName, format );
			}
			return true;
		}

		/// <summary>
		/// Sets the texture to model.
		/// </summary>
		/// <param name='model'>
		/// Model.
		/// </param>
		/// <param name='time'>
		/// Time.
		/// </param>
		public void
		SetTextureToModel(
			BasicModel model,
			float time
		)
		{
			if ( model != null ) {
				if ( m_DstTexID >= 0 ) {
					// Negative times leave the slot's current texture in place.
					if ( time >= 0.0f ) {
						Texture2D tex;
						string texName;
						// The index comes from m_pVal, so every value in val must be below the
						// number of texture names.
						int index = GetIndex( time );
						tex = m_pSrcTexture[index];
						texName = m_TexName[index];
						model.Textures[m_DstTexID].Texture = tex;
						model.Textures[m_DstTexID].FileName = texName;
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the max time.
		/// </summary>
		/// <returns>
		/// The max time.
		/// </returns>
		public float
		GetMaxTime()
		{
			if ( ( m_pKey != null )
				&& ( m_pKey.Length > 0 )
			) {
				// The last key is taken as the animation's full length.
				return m_pKey[ m_pKey.Length - 1 ];
			}
			return 0.0f;
		}
		
		/// <summary>
		/// Gets the name of the tex anim.
		/// </summary>
		/// <returns>
		/// The tex anim name.
		/// </returns>
		public string 
		GetTexAnimName()
		{
			return m_pTexAnimName;
		}

		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <returns>
		/// The index.
		/// </returns>
		/// <param name='time'>
		/// Time.
		/// </param>
		protected int
		GetIndex(
			float time
		)
		{
			if ( ( m_pKey == null ) || ( m_pKey.Length == 0 ) ) {
				// キーがない場合
				return -1;
			}
			// 端の時間、つまり 0.0f:0 とかはループしてはいけないので、少しずらす。
			time += ( 0.0000001f );	// 0.0f:0 と 0.1f:1 の場合はループしない
			// 指定された時間からインデックスを取得する。
			int index = 0;
			// The search stops before the last key, so any time past it stays on the last value
			// and never wraps. val therefore needs at least as many entries as key.
			int keyCount = m_pKey.Length - 1;	// 全体時間をとばす
			for ( ; index < keyCount; index++ ) {
				if ( m_pKey[ index + 1 ] > time ) {
					break;
				}
			}
			return m_pVal[ index ];
		}
    }
    
    /// <summary>
    /// A group of texture animations driven by one frame counter at 30 frames per second.
    /// </summary>
    public class TexAnimList : IDisposable
    {
		protected string m_File;
		protected float m_MaxFrame;
		protected List<TexAnim> m_TexAnim = new List<TexAnim>();

		public
		TexAnimList()
		{
			Init();
		}
		
		/// <summary>
		/// 破棄
		/// </summary>
		public void
		Dispose()
		{
			// Textures are released, but the entries stay in the list.
			foreach ( TexAnim texAnim in m_TexAnim ) {
				texAnim.Dispose();
			}
		}

		/// <summary>
		/// 指定したフレームでのテクスチャ割り当てを行う。
		/// </summary>
		/// <param name="model"></param>
		/// <param name="frame"></param>
		public void
		SetTextureToModel(
			BasicModel model,
			float frame
		)
		{
			// とりあえず 30frame/sec にする
			float time = frame / 30.0f;
			// For example, frame 45 becomes 1.5 seconds.
			foreach ( TexAnim texAnim in m_TexAnim ) {
				texAnim.SetTextureToModel( model, time );
			}
		}

		/// <summary>
		/// Gets the max frame.
		/// </summary>
		/// <returns>
		/// The max frame.
		/// </returns>
		public float
		GetMaxFrame()
		{
			return m_MaxFrame;
		}

		/// <summary>
		/// テクスチャアニメーションの数を取得
		/// </summary>
		/// <returns>
		/// The num tex anim.
		/// </returns>
		public int 
		GetNumTexAnim()
		{
			return m_TexAnim.Count;
		}

		/// <summary>
		/// 指定したインデックスにあるテクスチャアニメーションを取得
		/// </summary>
		/// <returns>
		/// The tex anim.
		/// </returns>
		/// <param name='index'>
		/// Index.
		/// </param>
		public TexAnim 
		GetTexAnim(
			uint index
		)
		{
			// index must be below GetNumTexAnim().
			return m_TexAnim[ (int)index];
		}

		/// <summary>
		/// テクスチャアニメーションを追加
		/// </summary>
		public void 
		Append(
			string pTexAnimName,
			int targetTexture,
			IList<string> texName,
			IList<float> key,
			IList<int> val
		)
		{
			TexAnim texAnim = new TexAnim();
			texAnim.Init( pTexAnimName, targetTexture, texName, key, val );
			m_TexAnim.Add( texAnim );
			// 最大フレームを算出
			m_MaxFrame = FMath.Max( m_MaxFrame, texAnim.GetMaxTime() * 30.0f );
		}

		protected void 
		Init()
		{
			m_File = null;
			m_MaxFrame = 0.0f;
		}
		
		/// <summary>
		/// Loads the texture.
		/// </summary>
		/// <param name="pTexDir">テクスチャディレクトリへのポインタ</param>
		public bool 
		LoadTexture(
			string pTexDir,
			PixelFormat forceformat = PixelFormat.None
		)
		{
			bool ret = true;
			// Every animation is loaded even after one fails. The result is false if any of them
			// reports failure.
			foreach ( TexAnim texAnim in m_TexAnim ) {
				if ( !texAnim.LoadTexture( pTexDir, forceformat ) ) {
					ret = false;
				}
			}
			return ret;
		}
    }
}
