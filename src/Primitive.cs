/*
 * Holds a fixed-capacity array of position, UV and colour vertices and draws it through the
 * scene's projection and view. A caller allocates the buffer, calls Open, fills vertices by index,
 * then calls Close with the count to draw. Draw composes projection × view × model and passes the
 * result to the subclass, whose DrawDirect picks the primitive mode for Display.DrawPrimitive.
 * Nothing is drawn while the vertex count is zero.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using System;

namespace Mellavia
{
	public abstract class Primitive3D
	{
		public	Matrix4			matrix;
		
		/// <summary>
		/// Capacity and count are stored as ushort, so sizes above 65535 wrap when stored, while
		/// the array itself is allocated with the full int size.
		/// </summary>
		protected ushort	maxVertex;
		protected ushort	numVertex;
		protected int		vertexType;
		protected Display.VertexXYZUVC[] m_pVertexArray;
		protected static Material defMaterial = null;

		protected abstract void DrawDirect(Material pMaterial ,ref Matrix4 pMatrix );

		public Primitive3D()
		{
			matrix	= Matrix4.Identity;
			maxVertex		= 0;
			numVertex		= 0;
		}

		public void Dispose()
		{
			m_pVertexArray	= null;
			maxVertex		= 0;
			numVertex		= 0;
		}
		
		/// <summary>
		/// Replaces any earlier buffer and empties the count. Without per-vertex colour, every
		/// vertex gets 128 in all channels (the same value as Material.COLOR_WHITE), so SetColor
		/// calls are not needed.
		/// </summary>
		public void AllocBuffer(int maxVertex ,bool bTexture ,bool bColor)
		{
			this.maxVertex	= (ushort)maxVertex;
			this.numVertex	= 0;

			m_pVertexArray	= new Display.VertexXYZUVC[ maxVertex ];

			if( !bColor )
			{
				Rgba color = new Rgba( 128,128,128,128 );
				for(int i=0; i < maxVertex; i++ ) m_pVertexArray[i].c = color;
			}
		}

		/// <summary>
		/// Only resets the draw count; vertex data from earlier fills stays in the array and can be
		/// reused.
		/// </summary>
		public void Open()
		{
			numVertex		= 0;
		}

		/// <summary>
		/// Sets how many leading vertices Draw uses; the count is not derived from which indices
		/// were written, so it must cover every vertex filled since Open.
		/// </summary>
		public void Close(int __numVertex )
		{ 
			libdef.assert( (ushort)__numVertex <= maxVertex );
			this.numVertex = (ushort)__numVertex;
		}
	
		/// <summary>
		/// A null matrix falls back to the overload that uses the member matrix.
		/// </summary>
		public void Draw(Material pMaterial ,Scene pScene ,PMatrix4 pMatrix )
		{
			if( pMatrix == null )
			{
				Draw( pMaterial, pScene );
				return;
			}

			if( numVertex <= 0 ) return;
			
			if( pScene == null )
				pScene = Display.g_Scene;

			pScene.Setup(false);

			// The model transform applies first, then view, then projection.
			Matrix4 matrix = pScene.MatrixProj.mMatrix * pScene.MatrixView.mMatrix * pMatrix.mMatrix;

			DrawDirect( pMaterial, ref matrix );
		}

		public void Draw(Material pMaterial ,Scene pScene ,Matrix4 mtx  )
		{
			if( numVertex <= 0 ) return;
			if( pScene == null ) pScene = Display.g_Scene;

			pScene.Setup(false);
			Matrix4 matrix = pScene.MatrixProj.mMatrix * pScene.MatrixView.mMatrix * mtx;
			DrawDirect( pMaterial, ref matrix );
		}

		public void Draw(Material pMaterial ,Scene pScene ,ref Matrix4 mtx  )
		{
			if( numVertex <= 0 ) return;
			if( pScene == null ) pScene = Display.g_Scene;

			pScene.Setup(false);
			Matrix4 matrix = pScene.MatrixProj.mMatrix * pScene.MatrixView.mMatrix * mtx;
			DrawDirect( pMaterial, ref matrix );
		}

		/// <summary>
		/// Uses the public matrix field, which is Identity until set.
		/// </summary>
		public void Draw(Material pMaterial ,Scene pScene = null )
		{
			if( numVertex <= 0 ) return;
			if( pScene == null ) pScene = Display.g_Scene;

			pScene.Setup(false);
			Matrix4 matrix = pScene.MatrixProj.mMatrix * pScene.MatrixView.mMatrix * this.matrix;

			DrawDirect( pMaterial, ref matrix );
		}

		/// <summary>
		/// Only X and Y of the vector become u and v.
		/// </summary>
		public void SetTexture(int i ,Vector4 texture )
		{
			libdef.assert( i < maxVertex );
			m_pVertexArray[i].u = texture.X;
			m_pVertexArray[i].v = texture.Y;
		}
		
		public void SetColor(int i ,Rgba  color )
		{
			libdef.assert( i < maxVertex );
			m_pVertexArray[i].c = color;
		}

		public void SetNormal(int i ,Vector4 normal )
		{
		}

		/// <summary>
		/// Writes X, Y and Z; W is dropped.
		/// </summary>
		public void SetPosition(int i ,Vector4 position )
		{
			m_pVertexArray[i].x = position.X;
			m_pVertexArray[i].y = position.Y;
			m_pVertexArray[i].z = position.Z;
		}

		public int GetNumVertex()
		{
			return numVertex;
		}
	}

	/// <summary>
	/// Draws as a triangle strip: n vertices give n-2 triangles, each sharing an edge with the
	/// previous one.
	/// </summary>
	public class PrimTriangleStrip : Primitive3D,IDisposable
	{
		public PrimTriangleStrip()
		{ }

		public PrimTriangleStrip(int maxVertex ,bool bTexture ,bool bColor)
		{ 
			AllocBuffer( maxVertex ,bTexture ,bColor ); 
		}
		
		protected override void DrawDirect(Material pMaterial ,ref Matrix4 pMatrix )
		{
			Display.DrawPrimitive( ref pMatrix ,DrawMode.TriangleStrip ,numVertex ,m_pVertexArray );
		}
	}

	/// <summary>
	/// Draws as a triangle list: every three consecutive vertices form one triangle, so the count
	/// should be a multiple of 3.
	/// </summary>
	public class PrimTriangles : Primitive3D
	{
		public PrimTriangles()
		{ }

		public PrimTriangles(int maxVertex ,bool bTexture ,bool bColor)
		{ 
			AllocBuffer( maxVertex ,bTexture ,bColor ); 
		}

		protected override void DrawDirect(Material pMaterial ,ref Matrix4 pMatrix )
		{
			Display.DrawPrimitive( ref pMatrix ,DrawMode.Triangles ,numVertex ,m_pVertexArray );
		}
	}
	
	/// <summary>
	/// Draws as a line list: each consecutive pair of vertices forms one segment.
	/// </summary>
	public class PrimLines : Primitive3D
	{
		public PrimLines()
		{ }

		public PrimLines(int maxVertex ,bool bTexture ,bool bColor)
		{ 
			AllocBuffer( maxVertex ,bTexture ,bColor ); 
		}

		protected override void DrawDirect(Material pMaterial ,ref Matrix4 pMatrix )
		{
			Display.DrawPrimitive( ref pMatrix ,DrawMode.Lines ,numVertex ,m_pVertexArray );
		}
	}
}
