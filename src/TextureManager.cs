/*
 * Keeps one shared, reference-counted Texture2D per filename: sDictionary maps each filename to a
 * slot in sTextureList whose Entry holds a link count and the texture. Create either loads the
 * file at once or, in async mode, only records the name as pending in loadingImageFilename and
 * bumps loadingCount. Pending names are loaded into imageCache under lockObj by InitSyncLoad plus
 * repeated SyncLoad calls, or by AsyncLoad, each load bumping loadedCount. GetTexture(filename)
 * later moves a finished result into the slot. IsLoadedAll compares the two counters, Clone and
 * Release adjust link counts, and Release disposes a texture when its count reaches zero.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace Mellavia
{
    /// <summary>
    /// Result of a deferred load kept in imageCache: SyncLoad fills Tex, while AsyncLoad fills Size
    /// and Buffer.
    /// </summary>
    class ImageInfo
    {
        public Texture2D Tex;
        public ImageSize Size;
        public byte[] Buffer;
    }
    
	public static class TextureManager
	{
		/// <summary>
		/// Entry is a struct, so every change is made on a copy and must be written back into
		/// sTextureList by index.
		/// </summary>
		private struct Entry {
			public int mLinkCount;
			public Texture2D mTexture;
		}

        public static WaitCallback asyncCallBack = null;

        /// <summary>
        /// Snapshot of pending filenames built by InitSyncLoad; SyncLoad consumes it from the
        /// front.
        /// </summary>
        private static List<string> syncLoadList = new List<string>();

		/// <summary>
		/// Slots are never removed except by Clear, so an index stored here stays valid even after
		/// its texture is released.
		/// </summary>
		private static Dictionary<string, int> 	sDictionary 	= new Dictionary<string, int>();
		private static List<Entry>				sTextureList	= new List<Entry>();

        /// <summary>
        /// Only the keys are used; every value added is null.
        /// </summary>
        private static Dictionary<string, object> loadingImageFilename = new Dictionary<string, object>();
        /// <summary>
        /// Guards imageCache between the loaders and GetTexture.
        /// </summary>
        private static object lockObj = new object();
        private static Dictionary<string, ImageInfo> imageCache = new Dictionary<string, ImageInfo>();
        /// <summary>
        /// loadingCount counts names queued by asynchronous Create, and loadedCount counts results
        /// stored by SyncLoad or AsyncLoad.
        /// </summary>
        private static int loadingCount = 0;
        private static int loadedCount = 0;


		/// <summary>
		/// リソースを消去
		/// </summary>
		public static void
		Clear()
		{
			// Every texture is disposed regardless of its link count, so any Texture2D handed out
			// earlier is invalid afterwards.
			sDictionary.Clear() ;
			foreach ( Entry entity in sTextureList ) {
				if ( entity.mTexture != null ) {
					entity.mTexture.Dispose(); 
				}
			}
			sTextureList.Clear();
            loadingCount = 0;
            loadedCount = 0;
            loadingImageFilename.Clear();
            
            foreach (var item in imageCache)
            {
                item.Value.Buffer = null;
            }
            imageCache.Clear();
		}
		
		/// <summary>
		/// Register the specified filename and texture.
		/// </summary>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='texture'>
		/// Texture.
		/// </param>
		public static bool 
		Register(
			string filename,
			Texture2D texture
		)
		{
			Entry entity;
			// すでに登録されているか？
			if ( sDictionary.ContainsKey( filename ) ) {
				// For an existing name the texture is accepted only if it is the same object or
				// the slot is empty. Otherwise false is returned and the incremented count is
				// lost, because the copy is never written back.
				int index = sDictionary[ filename ];
				entity = sTextureList[ index ];
				// リンク数++
				entity.mLinkCount++;
				if ( ( entity.mTexture == texture )
					|| ( entity.mTexture == null )
				) {
					entity.mTexture = texture;
					sTextureList[ index ] = entity;
				} else {
					return( false );
				}
		    } else {
				// まだ登録されていない
				entity.mLinkCount = 1;
				entity.mTexture = texture;
				// The new slot index is the list count before Add.
				sDictionary[ filename ] = sTextureList.Count;
				sTextureList.Add( entity );
		    }
		    return( true );
		}
		
		/// <summary>
		/// Create the specified filename and format.
		/// </summary>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='forceformat'>
		/// Format.
		/// </param>
		public static Texture2D 
		Create(
			string filename,
			PixelFormat forceformat = PixelFormat.None,
			bool async = false
		)
		{
			Entry entity;
			// すでに登録されているか？
			if ( sDictionary.ContainsKey( filename ) ) {
				// A known filename counts as one more link even when its texture still has to be
				// loaded or failed to load before.
				int index = sDictionary[ filename ];
				entity = sTextureList[ index ];
				// リンク数++
				entity.mLinkCount++;
				
		        // まだテクスチャ作成されていないなら作成する
		        if ( entity.mTexture == null ) {
		            try {
                        if (async)
                        {
                            // Async mode only queues the name, once; the slot stays null until
                            // GetTexture collects the result from imageCache.
                            if (!loadingImageFilename.ContainsKey(filename))
                            {
                                loadingImageFilename.Add(filename, null);
                                ++loadingCount;
                            }
                        }
                        else
                        {
                            // PixelFormat.None selects the constructor without a format argument.
                            if (forceformat == PixelFormat.None)
                                entity.mTexture = new Texture2D(filename, false);
                            else
                                entity.mTexture = new Texture2D(filename, false, forceformat);
                            // Remove on an absent key does nothing, so this also works when the
                            // name was never queued.
                            loadingImageFilename.Remove(filename);
                        }
		            } catch ( Exception ) {
		            	// A failure is logged and the slot keeps a null texture, so a later Create
		            	// for the same name tries the load again.
		            	libdef.Log( 2, "Warning: TextureDictionary.Create: FileNotFound: " + filename );
		            	// ここではとりあえず処理続行
		            	entity.mTexture = null;
		            }
		        }
				// Written back in every case, because the link count changed on the copy.
				sTextureList[ index ] = entity;
				// 暫定テクスチャ割り当て
				return( sTextureList[index].mTexture );
				
			} else {
				// まだ登録されていない
				Texture2D tex = null;
		        try {
                    if (async)
                    {
                        if (!loadingImageFilename.ContainsKey(filename))
                        {
                            loadingImageFilename.Add(filename, null);
                            ++loadingCount;
                        }
                    }
                    else
                    {
                        if (forceformat == PixelFormat.None)
                            tex = new Texture2D( filename, false );
                        else
                            tex = new Texture2D( filename, false, forceformat );
                        // Linear minification and magnification filtering with mipmaps disabled is
                        // applied on this new-entry path.
                        tex.SetFilter( TextureFilterMode.Linear, TextureFilterMode.Linear, TextureFilterMode.Disabled );
                        loadingImageFilename.Remove(filename);
                    }
		        } catch ( Exception ) {
		        	libdef.Log( 2, "Warning: TextureDictionary.RegisterTexture: FileNotFound: " + filename );
		        	tex = null;
		        }
				// In async mode or after a failure, the entry is still registered with link count
				// 1 and a null texture.
				entity.mLinkCount = 1;
				entity.mTexture = tex;
				sDictionary[ filename ] = sTextureList.Count;
				sTextureList.Add( entity );
				
				// Null in async mode or on failure; the finished texture is fetched later through
				// GetTexture(filename).
				return tex;
			}
		}

        /// <summary>
        /// 同期読み込みリストを作成する
        /// </summary>
        public static void InitSyncLoad()
        {
            // Call this before the SyncLoad loop. It copies the pending names so SyncLoad can
            // shrink its own list while loadingImageFilename stays unchanged.
            syncLoadList.Clear();

            foreach (var item in loadingImageFilename)
            {
                syncLoadList.Add(item.Key);
            }
        }

        /// <summary>
        /// 同期読み込みリスト
        /// </summary>
        /// <returns>nextでMargeしてfalseにする</returns>
        public static bool SyncLoad()
        {
            // 無い場合は全マージ済みです
            if (syncLoadList.Count == 0) {
                // True means every snapshotted name has been handled.
                return true;
            }

            // Loads one file per call so loading can be spread over calls; for example, three
            // pending names return false, false, false, then true.
            string filename = syncLoadList[0];
            lock (lockObj)
            {
                // A name already in imageCache is skipped without bumping loadedCount, but it is
                // still removed from the list.
                if (imageCache.ContainsKey(filename))
                {
                    // 既にMargeしているのでここでは何もしない
                    filename = null;
                }
                if (filename != null)
                {
                    // ここでは同期的に読み込む
                    ImageInfo info = new ImageInfo();
                    try
                    {
                        // Always loaded as Rgba here, whatever format was given to Create.
                        info.Tex = new Texture2D(filename, false, PixelFormat.Rgba);
                    }
                    catch (Exception)
                    {
                        libdef.Log( 2, "Warning: TextureManager.SyncLoad: FileNotFound: " + filename );
                        info.Tex = null;
                    }
                    // Failures are cached too, with a null Tex, so loadedCount still advances and
                    // IsLoadedAll can become true.
                    imageCache.Add(filename, info);
                    ++loadedCount;
                }
            }

            syncLoadList.RemoveAt(0);

            return false; // nextでMargeしてfalseにする
        }

        /// <summary>
        /// 非同期用コールバック
        /// </summary>
        /// <param name="state">ファイル名</param>
        private static void AsyncLoad(object state)
        {
            // state is expected to be the filename string.
            string filename = state as string;
            lock (lockObj)
            {
                if (imageCache.ContainsKey(filename))
                {
                    // 既にMargeしているのでここでは何もしない
                    filename = null;
                }
                if (filename != null)
                {
                    // ここでは非同期で読み込む
                    Image img = new Image(filename);
                    ImageInfo info = new ImageInfo();
                    // Imageの復号
                    img.Decode();
                    info.Size = img.Size;
                    info.Buffer = img.ToBuffer();
                    img.Dispose();
                    img = null;
                    // メインスレッドでTexture2D化するのでキャッシュしておく
                    imageCache.Add(filename, info);
                    ++loadedCount;
                }
            }
        }
        
		/// <summary>
		/// Clone the specified texture.
		/// </summary>
		/// <param name='texture'>
		/// Texture.
		/// </param>
		public static Texture2D 
		Clone(
			Texture2D texture
		)
		{
			// Adds a link to a texture the manager already holds and returns the same instance; an
			// unknown texture gives null.
			int id = GetTextureID( texture );
			if ( id < 0 ) {
				// ありえないけどね
				return null;
			}
			Entry entity = sTextureList[ id ];
			// リンク数++
			entity.mLinkCount++;
			sTextureList[ id ] = entity;
			
			return texture;
		}
		
		/// <summary>
		/// Gets the texture I.
		/// </summary>
		/// <returns>
		/// The texture I.
		/// </returns>
		/// <param name='texture'>
		/// Texture.
		/// </param>
		private static int
		GetTextureID(
			Texture2D texture
		)
		{
			// Linear search by reference; a null argument matches the first slot whose texture is
			// null.
			for ( int index = 0; index < sTextureList.Count; index++ ) {
				if ( sTextureList[ index ].mTexture == texture ) {
					return index;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Release the specified texture.
		/// </summary>
		/// <param name='texture'>
		/// Texture.
		/// </param>
		public static bool
		Release(
			Texture2D texture
		)
		{
			int id = GetTextureID( texture );
			// The null check keeps a null argument from matching an emptied slot.
			if ( texture != null && id >= 0 ) {
				Entry entity = sTextureList[ id ];
				entity.mLinkCount--;
				// リンク数が0ならばテクスチャを削除する
				if ( entity.mLinkCount <= 0 ) {
					entity.mTexture.Dispose();
					entity.mTexture = null;
					entity.mLinkCount = 0;
				}
				sTextureList[ id ] = entity;
				return( true );
			}
			return( false );
		}
		
		/// <summary>
		/// Gets the resource.
		/// </summary>
		/// <returns>
		/// The resource.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public static Texture2D
		GetTexture(
			int id
		)
		{
			// An id outside the list throws from the List indexer.
			return sTextureList[ id ].mTexture;
		}

		/// <summary>
		/// Gets the texture.
		/// </summary>
		/// <returns>
		/// The texture.
		/// </returns>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		public static Texture2D
		GetTexture(
			string filename
		)
		{
			// Returns null for unknown names and for queued names whose result is not in
			// imageCache yet.
			if ( sDictionary.ContainsKey( filename ) ) {
				int index = sDictionary[ filename ];
				Entry entity = sTextureList[ index ];
				// For a queued name, the result is taken out of imageCache under the lock, its Tex
				// moves into the slot, and the name is marked done.
				if ( loadingImageFilename.ContainsKey(filename) ) { // ここに来るのは非同期読み込みのものだけ
                    ImageInfo info = null;

                    lock (lockObj)
                    {
                        if (imageCache.ContainsKey(filename))
                        {
                            info = imageCache[filename];
                            imageCache.Remove(filename);
                        }
                    }
                    
                    if (info != null)
                    {
                        entity.mTexture = info.Tex;
                        // Clearing Tex leaves the slot as the texture's only holder.
                        info.Tex = null;
                        loadingImageFilename.Remove(filename);
                        sTextureList[index] = entity;
                    }
                    else
                    {
                        // Still loading: null for now, and a later call tries again.
                        return null;
                    }
				}
				return entity.mTexture;
			}
			return null;
		}
		
		/// <summary>
		/// Determines whether this instance is loaded all.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is loaded all; otherwise, <c>false</c>.
		/// </returns>
		public static bool
		IsLoadedAll()
		{
			// Counters reset only in Clear. For example, two async Creates with one finished load
			// give 2 against 1, so false; with nothing queued, 0 equals 0 gives true.
			return ( loadingCount == loadedCount );
		}

        /// <summary>
        /// イメージキャッシュを削除する
        /// </summary>
        /// <param name="filename"></param>
        public static void RemoveImageCache(string filename)
        {
            // Removing a queued name's result makes GetTexture return null for it until the name
            // is loaded again.
            if (imageCache.ContainsKey(filename))
            {
                ImageInfo info = imageCache[filename];
                info.Buffer = null;
                imageCache.Remove(filename);
            }
        }
	}
}
