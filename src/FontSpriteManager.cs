/*
 * Keeps per-font-name state for batched glyph drawing: a vertex list that FontSprite fills during
 * a frame, a fixed vertex array, the material and the array size, plus the sprites made by
 * CreateFont. SetTargetMaterial wires each new name into GameMain's BeginDraw, which empties the
 * list, and EndDraw, which copies the list into the array and draws it as triangles with the
 * stored material. AddVertexListSize must be called before SetTargetMaterial for a name, as
 * FontSprite does, because the array is sized from it. Terminate clears every dictionary and
 * disposes the stored sprites.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using static Mellavia.Display;

namespace Mellavia
{
	/// <summary>
	/// フォントスプライトマネージャクラスです
	/// </summary>
	public static class FontSpriteManager
	{
		//描画処理用
		/// <summary>
		/// 頂点格納用の Dictionary です
		/// </summary>
		private static Dictionary<string, LinkedList<VertexXYZUVC>> sVertexListDic = new Dictionary<string, LinkedList<VertexXYZUVC>>();
		
		/// <summary>
		/// 頂点格納用の Dictionary です
		/// </summary>
		private static Dictionary<string, VertexXYZUVC[]> sVertexArrayDic = new Dictionary<string, VertexXYZUVC[]>();
		
		/// <summary>
		/// フォント描画に使用するマテリアル用の Dictionary です
		/// </summary>
		private static Dictionary<string, Material> sTargetFontMaterialDic = new Dictionary<string, Material>();
		
		/// <summary>
		/// テキストタイプに合わせた、描画数用の Dictionary です
		/// </summary>
		private static Dictionary<string, int> sVertexListSizeDic = new Dictionary<string, int>();
		
		/// <summary>
		/// 作成したフォントスプライト格納用の Dictionary です
		/// </summary>
		private static Dictionary<string, FontSprite> sFontSprite = new Dictionary<string, FontSprite>();
	    
		/// <summary>
		/// フォントスプライトを作成する
		/// </summary>
		/// <param name="imageFont">Imagefont</param>
		public static FontSprite CreateFont(ImageFont imageFont)
		{
			// Sprites are keyed by the ImageFont's runtime type name, so creating a second font of
			// the same subclass replaces the earlier entry.
			Material fontMaterial = new Material(IntlPath.GetFilePath(imageFont.FontPath, false),false);
		    FontSprite tempSprite = new FontSprite(imageFont, fontMaterial, 1);
			
            if (sFontSprite.ContainsKey(imageFont.GetType().Name)){
            	sFontSprite.Remove(imageFont.GetType().Name);
            }
			sFontSprite.Add(imageFont.GetType().Name, tempSprite);
			
			return tempSprite;
		}
		
		/// <summary>
		/// フォントスプライトを破棄する
		/// </summary>
		public static void DisposeFont()
		{
			// Disposes each stored sprite but leaves it in the dictionary; Terminate both disposes
			// and clears.
			foreach (var item in sFontSprite) {
		           item.Value.Dispose();
		    }
		}
		
		/// <summary>
		/// フォントスプライトマネージャクラスの終了処理を行います
		/// </summary>
		public static void Terminate()
		{
			foreach(var pair in sVertexListDic)
			{
				pair.Value.Clear();
			}
			
			sVertexListDic.Clear();
			sVertexArrayDic.Clear();
			sTargetFontMaterialDic.Clear();
			sVertexListSizeDic.Clear();
			
			foreach (var item in sFontSprite) {
		        item.Value.Dispose();
		    }
			sFontSprite.Clear();
		}
		
		//描画前の処理
		#region "Method"
		/// <summary>
		/// 描画するマテリアルをセットするメソッドです
		/// </summary>
		/// <param name="fontName">フォント名</param>
		/// <param name="fontMaterial">マテリアル</param>
		public static void SetTargetMaterial(string fontName,Material fontMaterial)
		{
		    // Runs only when the material changes. The first time for a name, it creates the list
		    // and array and subscribes the frame handlers; later calls find the list present and
		    // subscribe nothing more.
		    if(GetFontMaterial(fontName) != fontMaterial){
				if(GetVertexList(fontName) == null)
				{
					AddVertexList(fontName);
					AddVertexArray(fontName);
				    GameMain.BeginDraw += delegate{ GetVertexList(fontName).Clear();};
				    GameMain.EndDraw   += delegate{ 
					// Skips drawing on an empty frame. CopyTo needs the array to hold the whole
					// list: with the 2048 size FontSprite registers, that is 341 glyphs of six
					// vertices, and a longer list makes CopyTo throw ArgumentException.
					if(GetVertexList(fontName).Count>0){
						Display.OpenMaterial(GetFontMaterial(fontName));
						GetVertexList(fontName).CopyTo(GetVertexArray(fontName), 0);
						Display.DrawPrimitive2D(DrawMode.Triangles, (ushort)GetVertexList(fontName).Count, GetVertexArray(fontName));
						Display.CloseMaterial();
					}
				    };
				}
				
				// Empties the list so vertices queued under the old material are not drawn with
				// the new one.
				GetVertexList(fontName).Clear();
				AddFontMaterial(fontName, fontMaterial);
			}
		}
		
		/// <summary>
		/// 描画設定情報を保存する Dictionary に使用するリストを追加します
		/// </summary>
		/// <param name="name">名前</param>
		public static void AddVertexList(string name)
		{
			LinkedList<VertexXYZUVC> tempVertexList = new LinkedList<VertexXYZUVC>();
			
			// Always leaves a fresh empty list under the name, replacing any earlier list and the
			// vertices in it.
			if(!sVertexListDic.ContainsKey(name)){
			    sVertexListDic.Add(name, tempVertexList);
			}
			else{
			    sVertexListDic.Remove(name);
			    sVertexListDic.Add(name, tempVertexList);
			}
		}
		
		/// <summary>
		/// 描画設定情報を保存する Dictionary に使用するリストを取得します
		/// </summary>
		/// <param name="name">名前</param>
		/// <return>LinkedList<VertexXYZUVC></return>
		public static LinkedList<VertexXYZUVC> GetVertexList(string name)
		{
			LinkedList<VertexXYZUVC> tempVertexList = null;
			if(sVertexListDic.ContainsKey(name)){
			    tempVertexList = sVertexListDic[name];
			}
			return tempVertexList;
		}
		
		/// <summary>
		/// テキストタイプに合わせた、描画数用の Dictionary を追加します
		/// </summary>
		/// <param name="name">名前</param>
		public static void AddVertexArray(string name)
		{
			int reserveSize = GetVertexListSize(name);
			// With no size registered for the name, no array is created, and GetVertexArray
			// returns null for it.
			if(reserveSize == -1) return;
			VertexXYZUVC[] tempVertexArray = new VertexXYZUVC[reserveSize];
			
			if(!sVertexArrayDic.ContainsKey(name)){
			    sVertexArrayDic.Add(name, tempVertexArray);
			}
			else{
			    sVertexArrayDic.Remove(name);
			    sVertexArrayDic.Add(name, tempVertexArray);
			}
		}
		
		/// <summary>
		/// テキストタイプに合わせた、描画数用の Dictionary を取得します
		/// </summary>
		/// <param name="name">名前</param>
		/// <return>VertexXYZUVC[]</return>
		public static VertexXYZUVC[] GetVertexArray(string name)
		{
			VertexXYZUVC[] tempVertexArray = null;
			if(sVertexArrayDic.ContainsKey(name)){
			    tempVertexArray = sVertexArrayDic[name];
			}
			return tempVertexArray;
		}
		
		/// <summary>
		/// テキストタイプのバッファ数を Dictionary に追加するメソッドです
		/// </summary>
		/// <param name="name">名前</param>
		/// <param name="size">バッファのサイズ</param>
		public static void AddVertexListSize(string name, int size)
		{
			// The first size registered for a name is kept; later calls with another size are
			// ignored.
			if(!sVertexListSizeDic.ContainsKey(name)){
			    sVertexListSizeDic.Add(name, size);
			}
		}
		
		/// <summary>
		/// テキストタイプのバッファ数を Dictionary から取得するメソッドです
		/// </summary>
		/// <param name="name">名前</param>
		/// <return>int</return>
		public static int GetVertexListSize(string name)
		{
			// -1 marks a name with no registered size, which AddVertexArray checks for.
			int size = -1;
			if(sVertexListSizeDic.ContainsKey(name)){
			    size = sVertexListSizeDic[name];
			}
			return size;
		}
		
		/// <summary>
		/// 描画に使用するマテリアルを Dictionary に追加するメソッドです
		/// </summary>
		/// <param name="name">名前</param>
		/// <param name="material">マテリアル</param>
		public static void AddFontMaterial(string name, Material material)
		{
			if(!sTargetFontMaterialDic.ContainsKey(name)){
			    sTargetFontMaterialDic.Add(name, material);
			}
			else
			{
				sTargetFontMaterialDic.Remove(name);
			    sTargetFontMaterialDic.Add(name, material);
			}
		}
		
		/// <summary>
		/// 描画に使用するマテリアルを Dictionary から取得するメソッドです
		/// </summary>
		/// <param name="name">名前</param>
		/// <return>Material</return>
		public static Material GetFontMaterial(string name)
		{
			// Returns null for an unknown name, so SetTargetMaterial treats any non-null material
			// as a change on first use.
			Material material = null;
			if(sTargetFontMaterialDic.ContainsKey(name)){
			    material = sTargetFontMaterialDic[name];
			}
			return material;
		}
		#endregion
	}
}
