/*
 * Draws single glyphs from a font texture laid out as a 16 by 4 grid, taking each glyph's texture
 * rectangle from the ImageFont's FontDic. Callers set position and size with SetDrawInfo, then
 * call Draw(char), which fills TextureUV and passes through Draw and DrawInternal to either the
 * base sprite draw or RegistVertex, depending on IsBulkDraw. RegistVertex builds one quad as six
 * vertices and inserts it, ordered by depth, into the vertex list that FontSpriteManager keeps
 * under FontName.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using static Mellavia.Display;

namespace Mellavia
{
	/// <summary>
	/// フォントスプライトクラスです
	/// </summary>
	public class FontSprite : Sprite2D
	{
		private const int FONT_WIDTH_COUNT	= 16;		// フォント画像の分割X数
		private const int FONT_HEIGHT_COUNT	= 4;		// フォント画像の分割Y数
		
		/// <summary>
		/// 一括描画時の頂点バッファ数です
		/// </summary>
		private static int vertexListSize = 2048;
		
		/// <summary>
		/// ImageFont のプロパティです
		/// </summary>
		public ImageFont ImageFont { get; set; }
		
		/// <summary>
		/// 一括描画フラグです
		/// </summary>
		private bool IsBulkDraw;
		
		/// <summary>
		/// フォント名のプロパティです
		/// </summary>
		public string FontName
		{
		    // Keyed by the ImageFont's runtime type name, so fonts of the same subclass share one
		    // manager entry; reading this with a null ImageFont throws.
		    get { return this.ImageFont.GetType().Name;}
		}
		
		/// <summary>
		/// フォントのサイズのプロパティです
		/// </summary>
		public int FontSize
		{
		    get {return this.ImageFont.FontSize;}
		}
		
		/// <summary>
		/// フォントスプライトクラスのインスタンスを生成します
		/// </summary>
		/// <param name="font">ImageFont</param>
		/// <param name="inFontMaterial">フォント画像</param>
		/// <param name="inZ">奥行</param>
		/// <param name="inBulkDraw">一括描画フラグ</param>
		/// <param name="inBLEND_MODE">ブレンドモード</param>
		public FontSprite(ImageFont font, Material inFontMaterial, float inZ = 0.0f, bool inBulkDraw = true, BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL) : base(inFontMaterial, inZ, inBLEND_MODE)
		{
            this.ImageFont			= font;
			// Each grid cell becomes the starting UV size and sprite size: a 512 by 256 texture
			// gives 32 by 64 cells, and the centre set next is then 16, 32.
			this.TextureUV.Width	= Width  = inFontMaterial.GetTextureWidth()  / FONT_WIDTH_COUNT;
			this.TextureUV.Height	= Height = inFontMaterial.GetTextureHeight() / FONT_HEIGHT_COUNT;
			CenterX = Width  / 2.0f;
			CenterY = Height / 2.0f;
			
			inBulkDraw = false;
			if(inBulkDraw == true)
			{
				FontSpriteManager.AddVertexListSize(FontName, vertexListSize);
				FontSpriteManager.SetTargetMaterial(FontName, inFontMaterial);
			}
			this.IsBulkDraw = inBulkDraw;
		}
		
		/// <summary>
		/// Draw するときの大きさと場所をセットします
		/// </summary>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		public void SetDrawInfo(float x, float y)
		{
			this.X		= x;
			this.Y		= y;
			this.Width	= FontSize;
			this.Height	= FontSize;
		}
		
		/// <summary>
		/// Draw するときの大きさと場所をセットします
		/// </summary>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="w">幅</param>
		/// <param name="h">高さ</param>
		public void SetDrawInfo(float x, float y, float w, float h)
		{
			this.X		= x;
			this.Y		= y;
			this.Width	= w;
			this.Height	= h;
		}
		
		/// <summary>
		/// 描画処理のメソッドです
		/// </summary>
		private void DrawInternal()
		{
			// Bulk mode only queues vertices for the manager's end-of-frame batch; otherwise the
			// base sprite draws at once.
			if(IsBulkDraw == true)
			{
			    RegistVertex();
			}
			else
			{
		        base.Draw();
			}
		}
		
		/// <summary>
		/// 頂点の挿入先のノードを取得します
		/// </summary>
		/// <param name="z">Z座標</param>
		/// <returns>LinkedListNode</returns>
		private LinkedListNode<VertexXYZUVC> getInsertNode(float z)
		{
			// Walks the list from the tail and tests only every sixth node (index 0, 6, 12 …),
			// which is the last vertex of each quad, returning the first whose depth is below z.
			// With quads at depths 1 and 2 and a new depth of 2, the depth-2 quad fails and the
			// depth-1 quad passes, so the new quad lands between them; if none passes, null sends
			// it to the head of the list.
			int index = -1;
			for(LinkedListNode<VertexXYZUVC> node = FontSpriteManager.GetVertexList(FontName).Last; node != null; node = node.Previous)
			{
				index++;
				if(index % 6 != 0) continue;
				if(node.Value.z < z)
				{
					return node;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// 指定した文字を描画するメソッドです
		/// </summary>
		/// <param name="c">文字</param>
		public void Draw(char c)
		{
            //ルビ用：他のフォントを表示しない
            if (ImageFont == null) return;

			// Both branches copy the glyph's top-left texel from FontDic, which throws for a
			// character with no entry, and trim the rectangle. In the first branch, Width 32 and
			// FontSize 16 give a ratio of 2, so V moves down 1 and the height becomes 16 − 2 = 14.
			if(!IntlPath.IsJapanese()){
				//1文字だけ描画する
				this.TextureUV.X		= this.ImageFont.FontDic[c].X;
				this.TextureUV.Y		= this.ImageFont.FontDic[c].Y + (Width / FontSize > 1.0f ? 1.0f : 0);
				this.TextureUV.Width	= (int)this.ImageFont.FontSize - ScaleX;
				this.TextureUV.Height	= (int)this.ImageFont.FontSize - (Width / FontSize > 1.0f ? Width / FontSize : 0.5f);
			
			} else {
				//1文字だけ描画する
				this.TextureUV.X		= this.ImageFont.FontDic[c].X;
				this.TextureUV.Y		= this.ImageFont.FontDic[c].Y + ScaleY;
				this.TextureUV.Width	= (int)this.ImageFont.FontSize - ScaleX;
				this.TextureUV.Height	= (int)this.ImageFont.FontSize - (ScaleY + 0.5f);
			}
			
			Draw();
		}
		
		/// <summary>
		/// 描画処理のメソッドです
		/// </summary>
		public override void Draw()
		{
			DrawInternal();
		}
		
		/// <summary>
		/// 頂点挿入を行うメソッドです
		/// </summary>
		private void RegistVertex()
		{
			SetMaterialPriority();
			CalcMatrix();
			CalcPoint();
			float u1, u2, v1, v2;
			GetUV(out u1, out u2, out v1, out v2);
			
			// Depth is negated, and getInsertNode keeps the list ascending in this value, so
			// sprites with a larger Z are placed earlier in the list.
			float z = -this.Z;
			// Pixel UVs become 0..1 coordinates: a u1 of 64 on a 512-wide texture gives 0.125.
			u1 /= this.Material.Texture.Width;
			u2 /= this.Material.Texture.Width;
			v1 /= this.Material.Texture.Height;
			v2 /= this.Material.Texture.Height;
			float leftUpX		= LeftUpPoint.X;
			float leftDownX		= LeftDownPoint.X;
			float rightUpX		= RightUpPoint.X;
			float rightDownX	= RightDownPoint.X;
			float leftUpY		= LeftUpPoint.Y;
			float leftDownY		= LeftDownPoint.Y;
			float rightUpY		= RightUpPoint.Y;
			float rightDownY	= RightDownPoint.Y;
			VertexXYZUVC vertex1 = new VertexXYZUVC {x=leftUpX,    y=leftUpY,    z=z, u=u1, v=v1, c=Color};
			VertexXYZUVC vertex2 = new VertexXYZUVC {x=leftDownX,  y=leftDownY,  z=z, u=u2, v=v1, c=Color};
			VertexXYZUVC vertex3 = new VertexXYZUVC {x=rightUpX,   y=rightUpY,   z=z, u=u1, v=v2, c=Color};
			VertexXYZUVC vertex4 = new VertexXYZUVC {x=rightDownX, y=rightDownY, z=z, u=u2, v=v2, c=Color};
			
			// Inserting after insertNode six times in reverse, or pushing to the head six times,
			// leaves the order 1, 2, 3, 4, 3, 2: two triangles, (1,2,3) and (4,3,2), sharing the
			// 2–3 edge, with the group's last node carrying the depth that getInsertNode tests.
			LinkedListNode<VertexXYZUVC> insertNode = getInsertNode(z);
			if(insertNode != null)
			{
				FontSpriteManager.GetVertexList(FontName).AddAfter(insertNode, vertex2);
				FontSpriteManager.GetVertexList(FontName).AddAfter(insertNode, vertex3);
				FontSpriteManager.GetVertexList(FontName).AddAfter(insertNode, vertex4);
				FontSpriteManager.GetVertexList(FontName).AddAfter(insertNode, vertex3);
				FontSpriteManager.GetVertexList(FontName).AddAfter(insertNode, vertex2);
				FontSpriteManager.GetVertexList(FontName).AddAfter(insertNode, vertex1);
			}
			else
			{
				FontSpriteManager.GetVertexList(FontName).AddFirst(vertex2);
				FontSpriteManager.GetVertexList(FontName).AddFirst(vertex3);
				FontSpriteManager.GetVertexList(FontName).AddFirst(vertex4);
				FontSpriteManager.GetVertexList(FontName).AddFirst(vertex3);
				FontSpriteManager.GetVertexList(FontName).AddFirst(vertex2);
				FontSpriteManager.GetVertexList(FontName).AddFirst(vertex1);
			}
		}
	}
}
