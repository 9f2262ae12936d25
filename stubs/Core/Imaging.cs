// Stand-in for Sce.PlayStation.Core.Imaging: sizes, images and fonts, plainly. Nothing is decoded or drawn;
// an image's size comes from its PNG header, a missing file is a blank 128x128.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Imaging
{
	public enum FontAlias { System }
	public enum FontStyle { Regular }

	public struct ImageSize
	{
		public int Width, Height;
		public ImageSize(int width, int height) { Width = width; Height = height; }
	}

	public class Image : IDisposable
	{
		public ImageSize Size;
		public Image(string path) { Size = PngSize(path); }
		public void Decode() { }
		public byte[] ToBuffer() { return new byte[Size.Width * Size.Height * 4]; }
		public void Dispose() { }

		// Width and height from the PNG's IHDR chunk (bytes 16-23, big-endian); 128x128 when there is no such file.
		public static ImageSize PngSize(string path)
		{
			byte[] h = new byte[24];
			if (!File.Exists(path)) return new ImageSize(128, 128);
			using (var f = File.OpenRead(path)) if (f.Read(h, 0, 24) < 24) return new ImageSize(128, 128);
			return new ImageSize(h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23]);
		}
	}

	public class Font : IDisposable
	{
		public int Size;
		public Font(FontAlias alias, int size, FontStyle style) { Size = size; }
		// No glyphs here: a narrow character is half the size wide, any other one the full size.
		public int GetTextWidth(string text)
		{
			int w = 0;
			foreach (char c in text) w += c < 0x100 ? Size / 2 : Size;
			return w;
		}
		public void Dispose() { }
	}
}
