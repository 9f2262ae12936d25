// Stand-in for Sce.PlayStation.Core.Graphics: the context, shaders, buffers and textures accept
// their arguments and draw nothing. Texture2D(path) takes its size from the PNG header (see Image.PngSize).
using System;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.Core.Graphics
{
	public enum PixelFormat { None, Rgba, Rgba5551 }
	public enum VertexFormat { Float2, Float3, UByte4N }
	public enum DrawMode { Lines, Triangles, TriangleStrip }
	public enum EnableMode { CullFace, DepthTest, Blend }
	public enum CullFaceMode { Back }
	public enum CullFaceDirection { Cw, Ccw }
	public enum DepthFuncMode { GEqual }
	public enum BlendFuncMode { Add, ReverseSubtract }
	public enum BlendFuncFactor { One, SrcAlpha, OneMinusSrcAlpha }
	public enum TextureWrapMode { ClampToEdge, Repeat }
	public enum TextureFilterMode { Linear, Disabled }

	public struct BlendFunc
	{
		public BlendFuncMode Mode;
		public BlendFuncFactor SrcFactor, DstFactor;
		public BlendFunc(BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst) { Mode = mode; SrcFactor = src; DstFactor = dst; }
	}

	public struct Primitive
	{
		public DrawMode Mode;
		public ushort First, Count;
	}

	public class FrameBuffer
	{
		public int Width = 960, Height = 544;
	}

	public class GraphicsContext : IDisposable
	{
		public static ImageSize[] ScreenSizes = { new ImageSize(960, 544) };
		public FrameBuffer Screen = new FrameBuffer();
		public void SetViewport(int x, int y, int w, int h) { }
		public void SetClearColor(float r, float g, float b, float a) { }
		public void Clear() { }
		public void SwapBuffers() { }
		public void Enable(EnableMode mode, bool on = true) { }
		public void Disable(EnableMode mode) { }
		public void SetCullFace(CullFaceMode mode, CullFaceDirection dir) { }
		public void SetDepthFunc(DepthFuncMode mode, bool write) { }
		public void SetDepthRange(float near, float far) { }
		public void SetBlendFunc(BlendFunc f) { }
		public void SetShaderProgram(ShaderProgram p) { }
		public void SetVertexBuffer(int index, VertexBuffer vb) { }
		public void SetTexture(int index, Texture t) { }
		public void DrawArrays(Primitive[] list, int first, int count) { }
		public void Dispose() { }
	}

	public class ShaderProgram : IDisposable
	{
		public ShaderProgram(string path) { }
		public void SetAttributeBinding(int index, string name) { }
		public void SetUniformBinding(int index, string name) { }
		public void SetUniformValue(int index, ref Matrix4 m) { }
		public void Dispose() { }
	}

	public class VertexBuffer : IDisposable
	{
		public VertexBuffer(int vertexCount, params VertexFormat[] formats) { }
		public VertexBuffer(int vertexCount, int indexCount, params VertexFormat[] formats) { }
		public void SetVertices(Array vertices, int to, int from, int count) { }
		public void Dispose() { }
	}

	public class PixelBuffer : IDisposable
	{
		public int Width, Height;
		public void Dispose() { }
	}

	public class Texture : PixelBuffer
	{
		public void SetWrap(TextureWrapMode s, TextureWrapMode t) { }
		public void SetFilter(TextureFilterMode mag, TextureFilterMode min, TextureFilterMode mip) { }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, bool mipmap, PixelFormat format) { Width = width; Height = height; }
		/// <summary>
		/// In this stub SetPixels keeps nothing, while the real Texture2D copies the pixels into
		/// the texture.
		/// </summary>
		public void SetPixels(int level, Array pixels) { }

		// Width and height from the PNG's IHDR chunk (bytes 16-23, big-endian); a missing file is a blank 128x128.
		public Texture2D(string path, bool mipmap, PixelFormat format = PixelFormat.Rgba)
		{
			ImageSize size = Image.PngSize(path);
			Width = size.Width;
			Height = size.Height;
		}
	}
}
