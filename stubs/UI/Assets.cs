// Stand-in for the look-holders of Sce.PlayStation.HighLevel.UI (ImageAsset, UIColor, UIFont,
// NinePatchMargin, UIElement, UISprite, UISpriteUnit) and its enums: the values the game names.
// An ImageAsset is the Core texture's size (its PNG header, or a blank 128x128 when the file is missing).
using System;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.HighLevel.UI
{
	public enum LayoutOrientation { Horizontal, Vertical, Landscape, Portrait }
	public enum ImageScaleType { AspectInside, AspectOutside, NinePatch }
	[Flags]
	public enum Anchors { None = 0, Top = 1, Bottom = 2, Height = 4, Left = 8, Right = 16, Width = 32 }
	public enum LineBreak { Character }
	public enum HorizontalAlignment { Center }
	public enum ShaderType { TextureRgba }

	public class ImageAsset : IDisposable
	{
		Texture2D texture;

		public ImageAsset(string filename) { texture = new Texture2D(filename, false); }
		/// <summary>
		/// Always ready, because the constructor loads the texture at once, whereas the SDK's
		/// ImageAsset can load in the background and report false until it is done.
		/// </summary>
		public bool Ready { get { return true; } }
		public void UnloadFromCache() { }
		public void Dispose() { texture.Dispose(); }
	}

	public struct UIColor
	{
		public float R, G, B, A;
		public UIColor(float r, float g, float b, float a) { R = r; G = g; B = b; A = a; }
	}

	public struct NinePatchMargin
	{
		public int Left, Top, Right, Bottom;
		public NinePatchMargin(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
	}

	public class UIFont
	{
		public FontAlias Alias;
		public int Size;
		public FontStyle Style;
		public UIFont(FontAlias alias, int size, FontStyle style) { Alias = alias; Size = size; Style = style; }
		public Font GetFont() { return new Font(Alias, Size, Style); }
	}

	public class UIElement
	{
		public bool Visible { get; set; } = true;
		/// <summary>
		/// The child is dropped here, so a UIElement tree holds nothing, while the SDK keeps it as
		/// a child to draw.
		/// </summary>
		public void AddChildLast(UIElement child) { }
	}

	public class UISprite : UIElement
	{
		UISpriteUnit[] units;
		public UISprite(int unitCount)
		{
			units = new UISpriteUnit[unitCount];
			for (int i = 0; i < unitCount; i++)
				units[i] = new UISpriteUnit();
		}
		public ShaderType ShaderType { get; set; }
		public ImageAsset Image { get; set; }
		public UISpriteUnit GetUnit(int index) { return units[index]; }
	}

	public class UISpriteUnit
	{
		public float X, Y, Width, Height, U1, U2, V1, V2;
	}
}
