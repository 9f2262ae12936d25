using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
	/// <summary>
	/// A link-counted list of vertex buffers. Unlike TextureManager there is no name key, so every
	/// Create makes a new entry.
	/// </summary>
	public static class VertexBufferManager
	{
		/// <summary>
		/// A struct, so changes must be written back into the list.
		/// </summary>
		private struct Entry {
			public int mLinkCount;
			public VertexBuffer mVertexBuffer;
		}
		
		private static List< Entry >	sVertexBufferList	= new List< Entry >();
		
		/// <summary>
		/// リソースを消去
		/// </summary>
		public static void
		Clear()
		{
			foreach ( Entry entity in sVertexBufferList ) {
				// Every buffer is disposed regardless of its link count.
				entity.mVertexBuffer.Dispose();
			}
			sVertexBufferList.Clear();
		}
		
		/// <summary>
		/// Create the specified vertexCount, formats.
		/// </summary>
		/// <param name='vertexCount'>
		/// Vertex count.
		/// </param>
		/// <param name='formats'>
		/// Formats.
		/// </param>
		public static VertexBuffer 
		Create(
			int vertexCount,
			params VertexFormat[] formats
		)
		{
			Entry entity;
			entity.mLinkCount = 1;
			entity.mVertexBuffer = new VertexBuffer( vertexCount, formats );
			sVertexBufferList.Add( entity );
			return( entity.mVertexBuffer );
		}
		
		/// <summary>
		/// Create the specified vertexCount, indexCount and formats.
		/// </summary>
		/// <param name='vertexCount'>
		/// Vertex count.
		/// </param>
		/// <param name='indexCount'>
		/// Index count.
		/// </param>
		/// <param name='formats'>
		/// Formats.
		/// </param>
		public static VertexBuffer 
		Create(
			int vertexCount,
			int indexCount,
			params VertexFormat[] formats
		)
		{
			Entry entity;
			entity.mLinkCount = 1;
			entity.mVertexBuffer = new VertexBuffer( vertexCount, indexCount, formats );
			sVertexBufferList.Add( entity );
			return( entity.mVertexBuffer );
		}
		
		/// <summary>
		/// Finds the index of the vertex buffer.
		/// </summary>
		/// <returns>
		/// The vertex buffer.
		/// </returns>
		/// <param name='vb'>
		/// Vb.
		/// </param>
		private static int
		FindVertexBuffer(
			VertexBuffer vb
		)
		{
			int count = sVertexBufferList.Count;
			for ( int index = 0; index < count; index++ ) {
				// Buffers are matched by reference.
				if ( sVertexBufferList[ index ].mVertexBuffer == vb ) {
					return index;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Clone the specified vb.
		/// </summary>
		/// <param name='vb'>
		/// Vb.
		/// </param>
		public static VertexBuffer 
		Clone(
			VertexBuffer vb
		)
		{
			int index = FindVertexBuffer( vb );
			if ( index < 0 ) {
				return null;
			}
			Entry entity = sVertexBufferList[ index ];
			// Returns the same buffer with one more link, so each Clone needs a matching Release.
			entity.mLinkCount++;
			sVertexBufferList[ index ] = entity;
			return( vb );
		}
		
		/// <summary>
		/// Release the specified vb.
		/// </summary>
		/// <param name='vb'>
		/// Vb.
		/// </param>
		public static bool
		Release(
			VertexBuffer vb
		)
		{
			int index = FindVertexBuffer( vb );
			if ( index >= 0 ) {
				Entry entity = sVertexBufferList[ index ];
				entity.mLinkCount--;
				if ( entity.mLinkCount <= 0 ) {
					entity.mVertexBuffer.Dispose();
					// The entry is removed at zero links, which shifts later indexes. That is
					// harmless because lookups always search by reference.
					sVertexBufferList.RemoveAt( index );
				} else {
					sVertexBufferList[ index ] = entity;
				}
				return( true );
			}
			return( false );
		}
	}
}
