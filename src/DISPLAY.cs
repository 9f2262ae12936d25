/*
 * Batches a frame's 2D sprites, triangles, raw primitives, models and custom drawables into pooled
 * draw commands, then replays them on one GraphicsContext. A frame runs BeginDraw to reset
 * counters, then OpenMaterial, draw calls and CloseMaterial for each material batch, along with
 * DrawModel and DrawDrawable calls, then EndDraw to upload the two shared vertex arrays, then
 * DoDraw. Vertices land in two CPU arrays at running offsets and are described by entries in one
 * shared Primitive list, and each command keeps a start and count into that list. Commands with
 * depth key 0 are drawn in submission order, and the rest follow, sorted by DrawSortComparer. GPU
 * state changes go through cached setters that skip redundant calls.
 */
using System;
using System.Diagnostics;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.Model;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	/// <summary>
	/// All state is static, so Init must run once before any other member, and Term releases what
	/// Init created.
	/// </summary>
	public static class Display
	{
		/// <summary>
		/// Capacities of the fixed pools: each vertex array holds 8000 vertices, the primitive list
		/// 2000 entries and each command pool 1000 commands. A draw call that would pass them
		/// returns false, and nothing grows.
		/// </summary>
		public const int VERTSCNT_XYZC = 8000;
		public const int VERTSCNT_XYZUVC = 8000;
		public const int PRIMITIVECNT = 2000;
		public const int DRAWCMDCNT = 1000;
		/// <summary>
		/// Tick totals per command kind, summed by the Draw overrides and reset at the start of
		/// each DoDraw. Models and drawables both add to cost_model.
		/// </summary>
		private static long cost_2d;
		private static long cost_3d;
		private static long cost_model;
		/// <summary>
		/// Material of the batch opened by OpenMaterial. Its texture, priority and blend settings
		/// are read when the batch's first primitive creates the command, and CloseMaterial sets it
		/// back to null.
		/// </summary>
		private static Material mCurrentMaterial = null;
		// Cache status
		private static ShaderProgram	sShaderProgram	= null;
		private static VertexBuffer		sVertexBuffer	= null;
		private static Texture			sTexture		= null;

		/// <summary>
		/// Mirror of the last state sent to s_Graphics. The Set methods compare against it and call
		/// the context only on a change, so it stays accurate only while every change goes through
		/// them or the cache is cleared.
		/// </summary>
		private static bool					sCullFaceEnable		= false;
		private static CullFaceDirection	sCullFaceDirection;
		private static bool					sDepthTestEnable	= false;
		private static bool					sBlendEnable		= false;
		private static BlendFunc			sBlendFunc;

		// for Graphics
		private static	GraphicsContext		s_Graphics;
		public static	Scene				g_Scene;
		/// <summary>
		/// Orthographic projection for 2D commands, rebuilt by Set2DResolution.
		/// </summary>
		public static	Matrix4				s_Mtx2D;
		private static	int					s_Width2D;
		private static	int					s_Height2D;
	
		/// <summary>
		/// True from OpenMaterial until the batch's first accepted primitive, which creates the
		/// draw command. A batch with no primitives therefore adds no command.
		/// </summary>
		private static bool s_FirstPrimitive = false;
		/// <summary>
		/// Scissor rectangle recorded by OpenMaterial and read when the batch's command is created.
		/// </summary>
		private static bool s_CmdScissor;
		private static int s_CmdScissorX;
		private static int s_CmdScissorY;
		private static int s_CmdScissorW;
		private static int s_CmdScissorH;
	    /// <summary>
	    /// Shared by all 2D and 3D commands. Each command draws entries [mPrimitiveStart,
	    /// mPrimitiveStart + mPrimitiveCount) of this list, which BeginDraw empties each frame.
	    /// </summary>
	    private static Primitive[] s_PrimitiveList;
		private static int s_PrimitiveCount = 0;
		private static DrawCommand[] s_DrawCommandOpqList;
		private static DrawCommand[] s_DrawCommandTransList;
		private static int s_DrawCommandOpqCount = 0;
		private static int s_DrawCommandTransCount = 0;
		/// <summary>
		/// Total commands this frame across all kinds. Every typed pool is indexed by this one
		/// counter, so a slot is not handed out twice in a frame even across pools; after a 2D
		/// command in slot 0 and a model in slot 1, the next 2D command takes
		/// s_DrawCommand2DList[2].
		/// </summary>
		private static int s_DrawCommandCount = 0;
		private static DrawCommand2D[] s_DrawCommand2DList;
		private static DrawCommandModel[] s_DrawCommandModelList;
		private static DrawCommand3D[] s_DrawCommand3DList;
		private static DrawCommandDrawable[] s_DrawCommandDrawableList;
		/// <summary>
		/// Command built by the open batch, or null until its first primitive. CloseMaterial files
		/// it into the opaque or transparent list.
		/// </summary>
		private static DrawCommand s_CurrentDrawCommand = null;
		private static VertexBuffer s_VertsXYZUVC;
		private static VertexXYZUVC[] s_ArrayXYZUVC;
		private static VertexBuffer s_VertsXYZC;
		private static VertexXYZC[] s_ArrayXYZC;
		/// <summary>
		/// Next free vertex in each CPU array. EndDraw uploads vertices [0, offset), and BeginDraw
		/// rewinds both to 0.
		/// </summary>
		private static ushort s_VertsOfsXYZUVC = 0;
		private static ushort s_VertsOfsXYZC = 0;
		private static ShaderProgram s_ShaderXYZUVC2D;
		private static ShaderProgram s_ShaderXYZC2D;

		/// <summary>
		/// Largest width and largest height over GraphicsContext.ScreenSizes, filled by Init. Each
		/// is maximised on its own, so the two may come from different entries.
		/// </summary>
		public static int		PhysicalScreenWidth		= 0;
		public static int		PhysicalScreenHeight	= 0;

		/// <summary>
		/// Forces the GPU to a known state and sets the cache to match, so later Set calls compare
		/// against the real state. Culling is off with clockwise back faces, the depth test is on
		/// with GEqual, and blending is off with a source-alpha function. Clearing shader, buffer
		/// and texture makes the next Set of each always bind. DoDraw calls this before replaying
		/// commands.
		/// </summary>
		public static void ResetCachedStatus()
		{
			sCullFaceEnable		= false;
			sCullFaceDirection	= CullFaceDirection.Cw;
			s_Graphics.SetCullFace( CullFaceMode.Back, CullFaceDirection.Cw );
			s_Graphics.Disable(EnableMode.CullFace);

			sDepthTestEnable	= true;
			s_Graphics.Enable(EnableMode.DepthTest);
			s_Graphics.SetDepthFunc(DepthFuncMode.GEqual, true);
			
			sBlendEnable	= false;
			sBlendFunc		= new BlendFunc( BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha );
			s_Graphics.Disable(EnableMode.Blend);
			s_Graphics.SetBlendFunc( sBlendFunc );
			
			sShaderProgram	= null;
			sVertexBuffer	= null;
			sTexture		= null;
		}

		/// <summary>
		/// Each Set method follows this pattern: compare with the cached value, and only on a
		/// difference update the cache and call the context, so repeated identical calls cost no
		/// GPU work.
		/// </summary>
		public static void SetShaderProgram(ShaderProgram program)
		{
			if (sShaderProgram != program)
			{
				sShaderProgram = program;
				s_Graphics.SetShaderProgram(program);
			}
		}

		public static void SetVertexBuffer(VertexBuffer vb)
		{
			if (sVertexBuffer != vb)
			{
				sVertexBuffer = vb;
				s_Graphics.SetVertexBuffer(0, vb);
			}
		}

		public static void SetTexture(Texture tex)
		{
			if (sTexture != tex)
			{
				sTexture = tex;
				s_Graphics.SetTexture(0, tex);
			}
		}

		public static void SetCullFaceEnable(bool face)
		{
			if(sCullFaceEnable != face)
			{
				sCullFaceEnable = face;
				s_Graphics.Enable(EnableMode.CullFace, face);
			}
		}

		public static void SetCullFaceDirection(CullFaceDirection dir)
		{
			if (sCullFaceDirection != dir)
			{
				sCullFaceDirection = dir;
				s_Graphics.SetCullFace(CullFaceMode.Back, dir);
			}
		}

		public static void SetDepthEnable(bool depth)
		{
			if(sDepthTestEnable != depth)
			{
				sDepthTestEnable = depth;
				s_Graphics.Enable(EnableMode.DepthTest, depth);
			}
		}

		public static void SetBlendEnable(bool blend)
		{
			if(sBlendEnable != blend)
			{
				sBlendEnable = blend;
				s_Graphics.Enable(EnableMode.Blend, blend);
			}
		}

		/// <summary>
		/// Compares the three fields one by one, so an equal function held in a different struct
		/// value still skips the call. The argument is taken by ref but not modified.
		/// </summary>
		public static void SetBlendFunc(ref BlendFunc blend)
		{
			if (sBlendFunc.Mode != blend.Mode
			 || sBlendFunc.SrcFactor != blend.SrcFactor
			 || sBlendFunc.DstFactor != blend.DstFactor)
			{
				sBlendFunc = blend;
				s_Graphics.SetBlendFunc(blend);
			}
		}

		public enum OpenType : int {
			TYPE_2D,
			TYPE_3D,
		}
	    /// <summary>
	    /// Logical 2D sizes for Set2DResolution. DotByDot has no case of its own and falls to the
	    /// default, which uses the context's screen size.
	    /// </summary>
	    public enum Resolution : int {
	        PSP,
	        Standard,
	        HD,
	        DotByDot,
	    }
		/// <summary>
		/// Creates the context and loads both 2D shaders, binding attribute slots that match the
		/// vertex formats created below (position, optional UV, colour). Set2DResolution(PSP) reads
		/// s_Graphics only in its default case, but it still comes after the context exists. Every
		/// command pool slot is filled up front, so draw calls take pooled objects instead of
		/// creating them.
		/// </summary>
		public static void Init()
		{
			s_Graphics = new GraphicsContext();
			s_ShaderXYZC2D = new ShaderProgram("/Application/shaders/XYZC2D.cgx");
			s_ShaderXYZC2D.SetAttributeBinding(0, "aPosition");
			s_ShaderXYZC2D.SetAttributeBinding(1, "aColor");
			s_ShaderXYZC2D.SetUniformBinding(0, "wvp");
			
			s_ShaderXYZUVC2D = new ShaderProgram("/Application/shaders/XYZUVC2D.cgx");
			s_ShaderXYZUVC2D.SetAttributeBinding(0, "aPosition");
			s_ShaderXYZUVC2D.SetAttributeBinding(1, "aTexCoord");
			s_ShaderXYZUVC2D.SetAttributeBinding(2, "aColor");
			s_ShaderXYZUVC2D.SetUniformBinding(0, "wvp");
			
			Set2DResolution(Resolution.PSP);
			
			// Float3 position plus UByte4N colour, in the field order of VertexXYZC and matching
			// bindings 0 and 1 of the colour-only shader.
			VertexFormat[] fmt1=
			{
				VertexFormat.Float3,
				VertexFormat.UByte4N,
			};
			s_VertsXYZC = VertexBufferManager.Create(VERTSCNT_XYZC, fmt1);
			// Float3 position, Float2 UV and UByte4N colour, in the field order of VertexXYZUVC
			// and matching bindings 0 to 2 of the textured shader.
			VertexFormat[] fmt2=
			{
				VertexFormat.Float3,
				VertexFormat.Float2,
				VertexFormat.UByte4N,
			};
			s_VertsXYZUVC = VertexBufferManager.Create(VERTSCNT_XYZUVC, fmt2);
			
			s_ArrayXYZC = new VertexXYZC[VERTSCNT_XYZC];
		    s_ArrayXYZUVC = new VertexXYZUVC[VERTSCNT_XYZUVC];
		    s_PrimitiveList = new Primitive[PRIMITIVECNT];
			s_PrimitiveCount = 0;
		    s_DrawCommandOpqList = new DrawCommand[DRAWCMDCNT];
		    s_DrawCommandTransList = new DrawCommand[DRAWCMDCNT];
			s_DrawCommandTransCount = s_DrawCommandOpqCount = s_DrawCommandCount = 0;
			s_DrawCommand2DList = new DrawCommand2D[DRAWCMDCNT];
			s_DrawCommandDrawableList = new DrawCommandDrawable[DRAWCMDCNT];
            for (int i = 0; i < DRAWCMDCNT; i++) s_DrawCommand2DList[i] = new DrawCommand2D();
			s_DrawCommandModelList = new DrawCommandModel[DRAWCMDCNT];
            for (int i = 0; i < DRAWCMDCNT; i++) s_DrawCommandModelList[i] = new DrawCommandModel();
			s_DrawCommand3DList = new DrawCommand3D[DRAWCMDCNT];
            for (int i = 0; i < DRAWCMDCNT; i++) s_DrawCommand3DList[i] = new DrawCommand3D();
            for (int i = 0; i < DRAWCMDCNT; i++) s_DrawCommandDrawableList[i] = new DrawCommandDrawable();
			
			PhysicalScreenWidth = PhysicalScreenHeight = 0;
			foreach (ImageSize size in GraphicsContext.ScreenSizes)
			{
				PhysicalScreenWidth = libdef.MAX(PhysicalScreenWidth, size.Width);
		        PhysicalScreenHeight = libdef.MAX(PhysicalScreenHeight, size.Height);
			}
			g_Scene = new Scene(null);
		}

		/// <summary>
		/// Drops the pools and arrays and releases the GPU objects. The context is disposed last,
		/// after the shaders and buffers made with it. Any further use needs another Init.
		/// </summary>
		public static void Term()
		{
			s_DrawCommandDrawableList = null;
			s_DrawCommand2DList = null;
			s_DrawCommand3DList = null;
			s_DrawCommandModelList = null;
			s_DrawCommandOpqList = null;
			s_DrawCommandTransList = null;
			s_PrimitiveList = null;

			s_ArrayXYZUVC = null;
			VertexBufferManager.Release(s_VertsXYZUVC);
			s_VertsXYZUVC = null;
			s_ArrayXYZC = null;
			VertexBufferManager.Release(s_VertsXYZC);
			s_VertsXYZC = null;
			s_ShaderXYZUVC2D.Dispose();
			s_ShaderXYZUVC2D = null;
			s_ShaderXYZC2D.Dispose();
			s_ShaderXYZC2D = null;
			s_Graphics.Dispose();
			s_Graphics = null;
		}

		/// <summary>
		/// Sets the logical 2D size and rebuilds s_Mtx2D. Passing the height as bottom and 0 as top
		/// puts y = 0 at the top edge, so with PSP (0,0) maps to the top-left and (480,272) to the
		/// bottom-right whatever the real screen size.
		/// </summary>
		public static void Set2DResolution(Resolution reso)
		{
			switch (reso)
			{
			case Resolution.PSP:
				s_Width2D = 480;
				s_Height2D = 272;
				break;

			case Resolution.Standard:
				s_Width2D = 854;
				s_Height2D = 480;
				break;

			case Resolution.HD:
				s_Width2D = 1280;
				s_Height2D = 720;
				break;

			default:
				s_Width2D = s_Graphics.Screen.Width;
				s_Height2D = s_Graphics.Screen.Height;
				break;
			}

			s_Mtx2D = Matrix4.Ortho(0.0f, s_Width2D, s_Height2D, 0.0f, 0.0f, 65536.0f);
		}

		public static int Width2D {
			get { return s_Width2D; }
		}
		public static int Height2D {
			get { return s_Height2D; }
		}

		/// <summary>
		/// Calls Setup(true) on the scene and stores nothing.
		/// </summary>
		public static void SetScene(Scene scene) {
			scene.Setup(true);
		}

		/// <summary>
		/// Starts a frame by rewinding both vertex offsets and all counts. The pooled objects are
		/// kept and overwritten when reused.
		/// </summary>
		public static void BeginDraw()
		{
			s_VertsOfsXYZUVC = s_VertsOfsXYZC = 0;
			s_PrimitiveCount = 0;
			s_DrawCommandCount = s_DrawCommandOpqCount = s_DrawCommandTransCount = 0;
		}

		/// <summary>
		/// Uploads only the filled prefix of each CPU array into its GPU buffer, and skips an array
		/// that is empty. It must run after the last draw call and before DoDraw, since the
		/// commands draw from these buffers.
		/// </summary>
		public static void EndDraw()
		{
			if (s_VertsOfsXYZC > 0)
				s_VertsXYZC.SetVertices(s_ArrayXYZC, 0, 0, s_VertsOfsXYZC);
			if (s_VertsOfsXYZUVC > 0)
				s_VertsXYZUVC.SetVertices(s_ArrayXYZUVC, 0, 0, s_VertsOfsXYZUVC);
		}

		/// <summary>
		/// Sorts only the transparent list, then draws every opaque command in submission order,
		/// followed by the sorted transparent ones. ResetCachedStatus runs first so the cached
		/// setters start from a known state.
		/// </summary>
		public static void DoDraw()
		{
			long ticks1 = AppMain.ElapsedTicks;
			Array.Sort(s_DrawCommandTransList, 0, s_DrawCommandTransCount, DrawSortComparer.Instance);
			// Ticks to milliseconds: at a frequency of 10,000,000 ticks per second, 50,000 ticks
			// gives 5 ms.
			float msec = (float)(AppMain.ElapsedTicks - ticks1) / (float)Stopwatch.Frequency * 1000.0f;
			AppMain.Console.DrawText(0, 210, new Rgba(255, 255, 255, 255), "Sort : " + msec.ToString());

			cost_2d = cost_3d = cost_model = 0;
			ResetCachedStatus();
			for (int i = 0; i < s_DrawCommandOpqCount; i++)
			{
				DrawCommand com = s_DrawCommandOpqList[i];
				com.Draw();
			}
			for (int i = 0; i < s_DrawCommandTransCount; i++)
			{
				DrawCommand com = s_DrawCommandTransList[i];
				com.Draw();
			}
			float msec2 = (float)cost_2d / (float)Stopwatch.Frequency * 1000.0f;
			float msec3 = (float)cost_3d / (float)Stopwatch.Frequency * 1000.0f;
			float msec4 = (float)cost_model / (float)Stopwatch.Frequency * 1000.0f;
			AppMain.Console.DrawText(0, 230, new Rgba(255, 255, 255, 255), "Draw2 : " + msec2.ToString() + " " + msec3.ToString() + " " + msec4.ToString());
		}

		/// <summary>
		/// Fills the pooled 2D command at slot s_DrawCommandCount from the current material without
		/// counting it; CloseMaterial does the counting. With a texture the command takes the
		/// textured shader and the XYZUVC buffer, and without one the colour-only pair. mZ stores
		/// -z as the tie-break sort key. The primitive range starts at the current end of the list
		/// with count 0, and CloseMaterial closes it.
		/// </summary>
		public static void CreateCmd2D(float z)
		{
			DrawCommand2D com = s_DrawCommand2DList[s_DrawCommandCount];
			com.mDepthKey = mCurrentMaterial.Priority;
			com.mZ = -z;
			com.mTexture = mCurrentMaterial.Texture;
			if (com.mTexture != null) {
				com.mShader = s_ShaderXYZUVC2D;
				com.mBuffer = s_VertsXYZUVC;
			}
			else {
				com.mShader = s_ShaderXYZC2D;
				com.mBuffer = s_VertsXYZC;
			}
			com.mScissor = s_CmdScissor;
			if (com.mScissor) {
				com.mScissorX = s_CmdScissorX;
				com.mScissorY = s_CmdScissorY;
				com.mScissorW = s_CmdScissorW;
				com.mScissorH = s_CmdScissorH;
			}
			com.mScissorX = com.mScissorY = com.mScissorW = com.mScissorH = 0;
			com.mAlphaBlend = mCurrentMaterial.AlphaBlendEnable;
			com.mBlendFunc = mCurrentMaterial.BlendFunc;
			com.mPrimitiveStart = Display.s_PrimitiveCount;
			com.mPrimitiveCount = 0;
			s_CurrentDrawCommand = com;
		}
		/// <summary>
		/// Like CreateCmd2D, but the caller's matrix is copied into the command and later loaded as
		/// the shader's projection in place of s_Mtx2D. mZ is never set for this pool, so these
		/// commands sort with mZ 0.
		/// </summary>
		public static void CreateCmd3D(ref Matrix4 matrix)
		{
			DrawCommand3D com = s_DrawCommand3DList[s_DrawCommandCount];
			com.mDepthKey = mCurrentMaterial.Priority;
			com.mTexture = mCurrentMaterial.Texture;
			if (com.mTexture != null) {
				com.mShader = s_ShaderXYZUVC2D;
				com.mBuffer = s_VertsXYZUVC;
			}
			else {
				com.mShader = s_ShaderXYZC2D;
				com.mBuffer = s_VertsXYZC;
			}
			com.mScissor = s_CmdScissor;
			if (com.mScissor) {
				com.mScissorX = s_CmdScissorX;
				com.mScissorY = s_CmdScissorY;
				com.mScissorW = s_CmdScissorW;
				com.mScissorH = s_CmdScissorH;
			}
			com.mAlphaBlend = mCurrentMaterial.AlphaBlendEnable;
			com.mBlendFunc = mCurrentMaterial.BlendFunc;
			com.mPrimitiveStart = Display.s_PrimitiveCount;
			com.mPrimitiveCount = 0;
			com.mMatrix = matrix;
			s_CurrentDrawCommand = com;
		}

		/// <summary>
		/// Opens a batch without scissor. When the command pool or the primitive list is full it
		/// returns false and changes nothing, and the asserts flag the same condition. Every
		/// primitive drawn before CloseMaterial joins the one command this batch creates.
		/// </summary>
		public static bool OpenMaterial(Material inMaterial)
		{
			libdef.assert(Display.s_DrawCommandCount < Display.DRAWCMDCNT);
			libdef.assert(Display.s_PrimitiveCount < Display.PRIMITIVECNT);
		    if (s_DrawCommandCount >= DRAWCMDCNT || s_PrimitiveCount >= PRIMITIVECNT)
		        return false;
			Display.s_CmdScissor = false;
			mCurrentMaterial = inMaterial;
			s_FirstPrimitive = true;
			s_CurrentDrawCommand = null;
		    return true;
		}

		/// <summary>
		/// Same as the plain overload, but records a scissor rectangle for the command that the
		/// batch's first primitive creates.
		/// </summary>
		public static bool OpenMaterial(Material inMaterial, int ScissorX, int ScissorY, int ScissorW, int ScissorH)
		{
			libdef.assert(Display.s_DrawCommandCount < Display.DRAWCMDCNT);
			libdef.assert(Display.s_PrimitiveCount < Display.PRIMITIVECNT);
		    if (s_DrawCommandCount >= DRAWCMDCNT || s_PrimitiveCount >= PRIMITIVECNT)
		        return false;
			Display.s_CmdScissor = true;
			Display.s_CmdScissorX = ScissorX;
			Display.s_CmdScissorY = ScissorY;
			Display.s_CmdScissorW = ScissorW;
			Display.s_CmdScissorH = ScissorH;
			mCurrentMaterial = inMaterial;
			s_FirstPrimitive = true;
			s_CurrentDrawCommand = null;
		    return true;
		}

		/// <summary>
		/// Ends the batch. The command's primitive count is how far the list grew since the command
		/// was created: start 10 with the list now at 14 gives 4. A material priority of 0 files it
		/// as opaque, and any other value as transparent. The cast also covers DrawCommand3D, which
		/// derives from DrawCommand2D.
		/// </summary>
		public static void CloseMaterial()
		{
			if (s_CurrentDrawCommand != null)
			{
				DrawCommand2D com = s_CurrentDrawCommand as DrawCommand2D;
				com.mPrimitiveCount = Display.s_PrimitiveCount - com.mPrimitiveStart;
				s_DrawCommandCount++;
				if (com.mDepthKey == 0) {
					s_DrawCommandOpqList[s_DrawCommandOpqCount++] = com;
				} else {
					s_DrawCommandTransList[s_DrawCommandTransCount++] = com;
				}
			}
			mCurrentMaterial = null;
		}

		/// <summary>
		/// Adds an axis-aligned textured quad as one 4-vertex triangle strip. It rejects the call
		/// when fewer than five vertex slots remain, when the primitive list is full, or when the
		/// material has no texture. UVs come in texels and are divided by the texture size, so u0 =
		/// 64 on a 256-wide texture becomes 0.25.
		/// </summary>
		public static bool DrawSpriteUV(float u0, float v0, float x0, float y0, float u1, float v1, float x1, float y1, float z, Rgba color)
		{
			libdef.assert(mCurrentMaterial != null);
		    libdef.assert(s_VertsOfsXYZUVC < VERTSCNT_XYZUVC - 4);
			libdef.assert(s_PrimitiveCount < PRIMITIVECNT);
		    if (s_VertsOfsXYZUVC >= VERTSCNT_XYZUVC - 4 || s_PrimitiveCount >= PRIMITIVECNT)
		        return false;
			if (mCurrentMaterial.Texture == null)
		        return false;
		    
			if (s_FirstPrimitive) {
				Display.CreateCmd2D(z);
				s_FirstPrimitive = false;
			}
		    s_PrimitiveList[s_PrimitiveCount].Mode = DrawMode.TriangleStrip;
		    s_PrimitiveList[s_PrimitiveCount].First = s_VertsOfsXYZUVC;
		    s_PrimitiveList[s_PrimitiveCount].Count = 4;
			// Depth is stored negated in each vertex, the same sign as the -z sort key that
			// CreateCmd2D keeps.
			z = -z;
			float tw = (float)mCurrentMaterial.Texture.Width;
			float th = (float)mCurrentMaterial.Texture.Height;
			u0 = u0 / tw;
			u1 = u1 / tw;
			v0 = v0 / th;
			v1 = v1 / th;
		    // Strip order top-left, top-right, bottom-left, bottom-right gives two triangles
		    // sharing the diagonal from (x1,y0) to (x0,y1).
		    int i = s_VertsOfsXYZUVC;
		    s_ArrayXYZUVC[i].x = x0; s_ArrayXYZUVC[i].y = y0; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = u0; s_ArrayXYZUVC[i].v = v0; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = x1; s_ArrayXYZUVC[i].y = y0; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = u1; s_ArrayXYZUVC[i].v = v0; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = x0; s_ArrayXYZUVC[i].y = y1; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = u0; s_ArrayXYZUVC[i].v = v1; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = x1; s_ArrayXYZUVC[i].y = y1; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = u1; s_ArrayXYZUVC[i].v = v1; s_ArrayXYZUVC[i].c = color;
		    s_VertsOfsXYZUVC += 4;
		    s_PrimitiveCount++;
		    return true;
		}

		/// <summary>
		/// Vector overload of DrawSpriteUV. X and Y of uv0 and uv1 are texel UVs, X and Y of xyz0
		/// and xyz1 are corners, and only xyz0.Z sets the depth of all four vertices. Vector4 is a
		/// struct passed by value, so the in-place UV division does not reach the caller.
		/// </summary>
		public static bool DrawSpriteUV(Vector4 uv0, Vector4 xyz0, Vector4 uv1, Vector4 xyz1, Rgba color)
		{
		    libdef.assert(s_VertsOfsXYZUVC < VERTSCNT_XYZUVC - 4);
			libdef.assert(s_PrimitiveCount < PRIMITIVECNT);
		    if (s_VertsOfsXYZUVC >= VERTSCNT_XYZUVC - 4 || s_PrimitiveCount >= PRIMITIVECNT)
		        return false;
			if (mCurrentMaterial.Texture == null)
		        return false;
		    
			if (s_FirstPrimitive) {
				Display.CreateCmd2D(xyz0.Z);
				s_FirstPrimitive = false;
			}
		    s_PrimitiveList[s_PrimitiveCount].Mode = DrawMode.TriangleStrip;
		    s_PrimitiveList[s_PrimitiveCount].First = s_VertsOfsXYZUVC;
		    s_PrimitiveList[s_PrimitiveCount].Count = 4;
			var z = -xyz0.Z;
			float tw = (float)mCurrentMaterial.Texture.Width;
			float th = (float)mCurrentMaterial.Texture.Height;
			uv0.X = uv0.X / tw;
			uv1.X = uv1.X / tw;
			uv0.Y = uv0.Y / th;
			uv1.Y = uv1.Y / th;
		    int i = s_VertsOfsXYZUVC;
		    s_ArrayXYZUVC[i].x = xyz0.X; s_ArrayXYZUVC[i].y = xyz0.Y; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = uv0.X; s_ArrayXYZUVC[i].v = uv0.Y; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = xyz1.X; s_ArrayXYZUVC[i].y = xyz0.Y; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = uv1.X; s_ArrayXYZUVC[i].v = uv0.Y; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = xyz0.X; s_ArrayXYZUVC[i].y = xyz1.Y; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = uv0.X; s_ArrayXYZUVC[i].v = uv1.Y; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = xyz1.X; s_ArrayXYZUVC[i].y = xyz1.Y; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = uv1.X; s_ArrayXYZUVC[i].v = uv1.Y; s_ArrayXYZUVC[i].c = color;
		    s_VertsOfsXYZUVC += 4;
		    s_PrimitiveCount++;
		    return true;
		}

		/// <summary>
		/// Like DrawSpriteUV, but all four corners are given in strip order, so the quad may be
		/// rotated or skewed. The UV rectangle stays axis-aligned: u0/v0 go to the first corner and
		/// u1/v1 to the last.
		/// </summary>
		public static bool DrawSpriteUVRotation(float u0, float v0, float x0, float y0, float u1, float v1, float x1, float y1, float x2, float y2, float x3, float y3, float z, Rgba color)
		{
			libdef.assert(mCurrentMaterial != null);
		    libdef.assert(s_VertsOfsXYZUVC < VERTSCNT_XYZUVC - 4);
			libdef.assert(s_PrimitiveCount < PRIMITIVECNT);
		    if (s_VertsOfsXYZUVC >= VERTSCNT_XYZUVC - 4 || s_PrimitiveCount >= PRIMITIVECNT)
		        return false;
			if (mCurrentMaterial.Texture == null)
		        return false;
		    
			if (s_FirstPrimitive) {
				Display.CreateCmd2D(z);
				s_FirstPrimitive = false;
			}
		    s_PrimitiveList[s_PrimitiveCount].Mode = DrawMode.TriangleStrip;
		    s_PrimitiveList[s_PrimitiveCount].First = s_VertsOfsXYZUVC;
		    s_PrimitiveList[s_PrimitiveCount].Count = 4;
			z = -z;
			float tw = (float)mCurrentMaterial.Texture.Width;
			float th = (float)mCurrentMaterial.Texture.Height;
			u0 = u0 / tw;
			u1 = u1 / tw;
			v0 = v0 / th;
			v1 = v1 / th;
		    int i = s_VertsOfsXYZUVC;
		    s_ArrayXYZUVC[i].x = x0; s_ArrayXYZUVC[i].y = y0; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = u0; s_ArrayXYZUVC[i].v = v0; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = x1; s_ArrayXYZUVC[i].y = y1; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = u1; s_ArrayXYZUVC[i].v = v0; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = x2; s_ArrayXYZUVC[i].y = y2; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = u0; s_ArrayXYZUVC[i].v = v1; s_ArrayXYZUVC[i].c = color; ++i;
		    s_ArrayXYZUVC[i].x = x3; s_ArrayXYZUVC[i].y = y3; s_ArrayXYZUVC[i].z = z; s_ArrayXYZUVC[i].u = u1; s_ArrayXYZUVC[i].v = v1; s_ArrayXYZUVC[i].c = color;
		    s_VertsOfsXYZUVC += 4;
		    s_PrimitiveCount++;
		    return true;
		}

		/// <summary>
		/// Negates z as the UV paths do, so the depth written matches the -z sort key stored by
		/// CreateCmd2D.
		/// </summary>
		public static bool DrawSprite(float x0, float y0, float x1, float y1, float z, Rgba color)
		{
		    // Same capacity rule as the UV quads, applied to the XYZC array, and no texture is
		    // needed.
		    libdef.assert(s_VertsOfsXYZC < VERTSCNT_XYZC - 4);
			libdef.assert(s_PrimitiveCount < PRIMITIVECNT);
		    if (s_VertsOfsXYZC >= VERTSCNT_XYZC - 4 || s_PrimitiveCount >= PRIMITIVECNT)
		        return false;
		    
			if (s_FirstPrimitive) {
				Display.CreateCmd2D(z);
				s_FirstPrimitive = false;
			}
		    
		    s_PrimitiveList[s_PrimitiveCount].Mode = DrawMode.TriangleStrip;
		    s_PrimitiveList[s_PrimitiveCount].First = s_VertsOfsXYZC;
		    s_PrimitiveList[s_PrimitiveCount].Count = 4;
			z = -z;
		    int i = s_VertsOfsXYZC;
		    s_ArrayXYZC[i].x = x0; s_ArrayXYZC[i].y = y0; s_ArrayXYZC[i].z = z; s_ArrayXYZC[i++].c = color;
		    s_ArrayXYZC[i].x = x1; s_ArrayXYZC[i].y = y0; s_ArrayXYZC[i].z = z; s_ArrayXYZC[i++].c = color;
		    s_ArrayXYZC[i].x = x0; s_ArrayXYZC[i].y = y1; s_ArrayXYZC[i].z = z; s_ArrayXYZC[i++].c = color;
		    s_ArrayXYZC[i].x = x1; s_ArrayXYZC[i].y = y1; s_ArrayXYZC[i].z = z; s_ArrayXYZC[i].c = color;
		    s_VertsOfsXYZC += 4;
		    s_PrimitiveCount++;
		    return true;
		}

		public static void DrawLine(
			float	x0, float y0, float z0, Rgba color0,
			float	x1, float y1, float z1, Rgba color1)
		{
			libdef.Log(5,"Display.DrawLine",x0,y0,z0,color0,x1,y1,z1,color1);
			var xyz0 = new Vector4( x0, y0, z0, 0.0f );
			var xyz1 = new Vector4( x1, y1, z1, 0.0f );
			var c0 = new Vector4( color0.R / 255.0f, color0.G/255.0f, color0.B/255.0f, color0.A/128.0f );
			var c1 = new Vector4( color1.R / 255.0f, color1.G/255.0f, color1.B/255.0f, color1.A/128.0f );
		}

		/// <summary>
		/// Adds one textured triangle as a 3-vertex Triangles primitive. Each corner keeps its own
		/// negated depth and colour, and the batch's sort key comes from z0 alone. It rejects the
		/// call when fewer than four vertex slots remain.
		/// </summary>
		public static bool DrawTriangleUV(
			float		u0, float v0, float x0, float y0, float z0, Rgba _c0,
			float		u1, float v1, float x1, float y1, float z1, Rgba _c1,
			float		u2, float v2, float x2, float y2, float z2, Rgba _c2)
		{
		    libdef.assert(s_VertsOfsXYZUVC < VERTSCNT_XYZUVC - 3);
			libdef.assert(s_PrimitiveCount < PRIMITIVECNT);
		    if (s_VertsOfsXYZUVC >= VERTSCNT_XYZUVC - 3 || s_PrimitiveCount >= Display.PRIMITIVECNT)
		        return false;
			if (mCurrentMaterial.Texture == null)
		        return false;
		    
			if (s_FirstPrimitive) {
				Display.CreateCmd2D(z0);
				s_FirstPrimitive = false;
			}
		    
		    s_PrimitiveList[s_PrimitiveCount].Mode = DrawMode.Triangles;
		    s_PrimitiveList[s_PrimitiveCount].First = s_VertsOfsXYZUVC;
		    s_PrimitiveList[s_PrimitiveCount].Count = 3;
			float tw = (float)mCurrentMaterial.Texture.Width;
			float th = (float)mCurrentMaterial.Texture.Height;
		    int i = s_VertsOfsXYZUVC;
		    s_ArrayXYZUVC[i].x = x0; s_ArrayXYZUVC[i].y = y0; s_ArrayXYZUVC[i].z = -z0; s_ArrayXYZUVC[i].u = u0 / tw; s_ArrayXYZUVC[i].v = v0 / th; s_ArrayXYZUVC[i++].c = _c0;
		    s_ArrayXYZUVC[i].x = x1; s_ArrayXYZUVC[i].y = y1; s_ArrayXYZUVC[i].z = -z1; s_ArrayXYZUVC[i].u = u1 / tw; s_ArrayXYZUVC[i].v = v1 / th; s_ArrayXYZUVC[i++].c = _c1;
		    s_ArrayXYZUVC[i].x = x2; s_ArrayXYZUVC[i].y = y2; s_ArrayXYZUVC[i].z = -z2; s_ArrayXYZUVC[i].u = u2 / tw; s_ArrayXYZUVC[i].v = v2 / th; s_ArrayXYZUVC[i].c = _c2;
		    s_VertsOfsXYZUVC += 3;
		    s_PrimitiveCount++;
		    return true;
		}

		public static void DrawTriangle(
			float	x0, float y0, float z0, uint _c0,
			float	x1, float y1, float z1, uint _c1,
			float	x2, float y2, float z2, uint _c2)
		{
			libdef.Log(5, "Display.DrawTriangle",x0,y0,z0,_c0,x1,y1,z1,_c1,x2,y2,z2,_c2);
		}

		public static void DrawPoint(float x, float y, float z, uint color)
		{
			libdef.Log(5, "Display.DrawPoint",x,y,z,color);
		}

		public static void DrawPoint2(Vector4 position, Vector4 color)
		{
			libdef.Log(5, "Material.DrawPoint2",position,color);
		}

		public static void DrawTriangleStrip(Matrix4 matrix, int numVertex, Vector4 pTexture, Vector4 pColor, Vector4 pNormal, Vector4 pVertex, byte pSkip)
		{
			libdef.Log(5, "Display.DrawTriangleStrip",matrix,numVertex,pTexture,pColor,pNormal,pVertex,pSkip);
		}
		public static void DrawTriangles(Matrix4 matrix, int numVertex, Vector4 pTexture, Vector4 pColor, Vector4 pNormal, Vector4 pVertex, byte pSkip)
		{
			libdef.Log(5, "Display.DrawTriangles",matrix,numVertex,pTexture,pColor,pNormal,pVertex,pSkip);
		}
		public static void DrawLineStrip(Matrix4 matrix, int numVertex, Vector4 pTexture, Vector4 pColor, Vector4 pNormal, Vector4 pVertex, byte pSkip)
		{
			libdef.Log(5, "Display.DrawLineStrip",matrix,numVertex,pTexture,pColor,pNormal,pVertex,pSkip);
		}
		
		/// <summary>
		/// Copies count caller-built vertices into the XYZUVC array as one primitive of primType,
		/// with z left as given. The first call of a batch creates a 3D command with this matrix,
		/// and later calls in the same batch join that command, so their matrix is not used. Room
		/// must exceed count: with count 6 the offset must be 7993 or less.
		/// </summary>
		public static bool DrawPrimitive(ref Matrix4 matrix, DrawMode primType, ushort count, Array vertex)
		{
			libdef.assert(Display.s_VertsOfsXYZUVC < Display.VERTSCNT_XYZUVC - count);
			libdef.assert(Display.s_PrimitiveCount < PRIMITIVECNT);
		    if (s_VertsOfsXYZUVC >= VERTSCNT_XYZUVC - count || s_PrimitiveCount >= Display.PRIMITIVECNT)
		        return false;
			if (mCurrentMaterial.Texture == null)
		        return false;
		    
			if (s_FirstPrimitive) {
				Display.CreateCmd3D(ref matrix);
				s_FirstPrimitive = false;
			}
		    
		    s_PrimitiveList[s_PrimitiveCount].Mode = primType;
		    s_PrimitiveList[s_PrimitiveCount].First = s_VertsOfsXYZUVC;
		    s_PrimitiveList[s_PrimitiveCount].Count = count;
			// Array.Copy needs VertexXYZUVC elements and at least count of them in vertex.
			Array.Copy(vertex, 0, s_ArrayXYZUVC, s_VertsOfsXYZUVC, count);
		    s_VertsOfsXYZUVC += count;
		    s_PrimitiveCount++;
		    return true;
		}
		/// <summary>
		/// 2D counterpart of DrawPrimitive using s_Mtx2D. CreateCmd2D negates its argument, so
		/// passing -vertex[0].z makes mZ equal the first vertex's z as stored.
		/// </summary>
		public static bool DrawPrimitive2D(DrawMode primType, ushort count, VertexXYZUVC[] vertex)
		{
			libdef.assert(mCurrentMaterial != null);
			libdef.assert(Display.s_VertsOfsXYZUVC < Display.VERTSCNT_XYZUVC - count);
			libdef.assert(Display.s_PrimitiveCount < Display.PRIMITIVECNT);
		    if (s_VertsOfsXYZUVC >= VERTSCNT_XYZUVC - count || s_PrimitiveCount >= Display.PRIMITIVECNT)
		        return false;
			if (mCurrentMaterial.Texture == null)
		        return false;
		    
			if (s_FirstPrimitive) {
				Display.CreateCmd2D(-vertex[0].z);
				s_FirstPrimitive = false;
			}
		    
		    s_PrimitiveList[s_PrimitiveCount].Mode = primType;
		    s_PrimitiveList[s_PrimitiveCount].First = s_VertsOfsXYZUVC;
		    s_PrimitiveList[s_PrimitiveCount].Count = count;
			Array.Copy(vertex, 0, s_ArrayXYZUVC, s_VertsOfsXYZUVC, count);
		    s_VertsOfsXYZUVC += count;
		    s_PrimitiveCount++;
		    return true;
		}

		/// <summary>
		/// Replays one 2D batch. It loads s_Mtx2D into its shader, uses the full depth range, turns
		/// culling off and the depth test on, and sets blending from the material. It then binds
		/// texture, shader and buffer through the cache, draws its slice of s_PrimitiveList and
		/// adds the elapsed ticks to cost_2d.
		/// </summary>
		public class DrawCommand2D : DrawCommand
		{
			public Texture2D		mTexture;
			public ShaderProgram	mShader;
			public VertexBuffer		mBuffer;
			public int				mPrimitiveStart;
			public int				mPrimitiveCount;
			public bool				mAlphaBlend;
			public BlendFunc		mBlendFunc;
			public override void Draw()
			{
				var ticks1 = AppMain.ElapsedTicks;

				mShader.SetUniformValue(0, ref s_Mtx2D);
				s_Graphics.SetDepthRange(0.0f, 1.0f);
				Display.SetCullFaceEnable(false);
				Display.SetDepthEnable(true);
				Display.SetBlendEnable(mAlphaBlend);
				if (mAlphaBlend)
					Display.SetBlendFunc(ref mBlendFunc);
				Display.SetTexture(mTexture);
				Display.SetShaderProgram(mShader);
				Display.SetVertexBuffer(mBuffer);
				s_Graphics.DrawArrays(Display.s_PrimitiveList, mPrimitiveStart, mPrimitiveCount);
				
				cost_2d += AppMain.ElapsedTicks - ticks1;
			}
		}
		public static GraphicsContext Graphics {
			get { return s_Graphics; }
		}
		/// <summary>
		/// Draws like DrawCommand2D, but uses its own matrix as the projection and a 0.1 to 0.9
		/// depth range, and turns on depth testing only for depth keys below 3000. Its time goes to
		/// cost_3d.
		/// </summary>
		public class DrawCommand3D : DrawCommand2D
		{
			public Matrix4			mMatrix;
			public override void Draw()
			{
				var ticks1 = AppMain.ElapsedTicks;

				mShader.SetUniformValue(0, ref mMatrix);
				s_Graphics.SetDepthRange(0.1f, 0.9f);
				Display.SetCullFaceEnable(false);
				Display.SetBlendEnable(mAlphaBlend);
				if (mAlphaBlend)
					Display.SetBlendFunc(ref mBlendFunc);
				
				if (this.mDepthKey < 3000)
				{
					Display.SetDepthEnable(true);
				}
				else
				{
					Display.SetDepthEnable(false);
				}
				
				Display.SetTexture(mTexture);
				Display.SetShaderProgram(mShader);
				Display.SetVertexBuffer(mBuffer);
				s_Graphics.DrawArrays(Display.s_PrimitiveList, mPrimitiveStart, mPrimitiveCount);
				
				cost_3d += AppMain.ElapsedTicks - ticks1;
			}
		}

		/// <summary>
		/// Replays one pass of a model. Culling is on with the model's face direction, the depth
		/// range is 0.1 to 0.9, and depth testing runs only for keys below 3000. Lighting follows
		/// the model's flag, then BasicModel draws the stored pass.
		/// </summary>
		public class DrawCommandModel : DrawCommand
		{
			public Scene			mScene = null;
			public Model			mModel = null;
			public int				mPass = 0;
			public override void Draw()
			{
				var ticks1 = AppMain.ElapsedTicks;

				mScene.Setup(true);
				s_Graphics.SetDepthRange(0.1f, 0.9f);
				Display.SetCullFaceEnable(true);
				Display.SetCullFaceDirection(mModel.CullFace);
				if (this.mDepthKey < 3000)
				{
					Display.SetDepthEnable(true);
				}
				else
				{
					Display.SetDepthEnable(false);
				}
				mModel.Update();
				mScene.Program.Parameters.Enable(BasicEnableMode.Lighting, mModel.LightEnable);
				mModel.BasicModel.Draw(s_Graphics, mScene.Program, mPass);
				// BasicModel.Draw works on s_Graphics directly, so the cached shader, buffer and
				// texture may no longer match. Clearing them forces the next Set call to rebind.
				sShaderProgram = null;
				sVertexBuffer = null;
				sTexture = null;
				
				cost_model += AppMain.ElapsedTicks - ticks1;
			}
		}

		/// <summary>
		/// Custom object replayed by DrawCommandDrawable. Draw receives the scene, context and pass
		/// number stored in the command.
		/// </summary>
		public interface IDrawable
		{
			int Pass { get; }
			void Draw(Scene s,GraphicsContext g,int pass);
		}

		public class DrawCommandDrawable : DrawCommand
		{
			public Scene			mScene = null;
			public IDrawable		mDrawable;
			public int				mPass = 0;
			public override void Draw()
			{
				var ticks1 = AppMain.ElapsedTicks;

				// No shader, texture or buffer is set through the cache here; the cache is
				// cleared after the drawable binds its own, as after a model.
				s_Graphics.SetDepthRange(0.1f, 0.9f);
				if (this.mDepthKey < 3000)
				{
					Display.SetDepthEnable(true);
				}
				else
				{
					Display.SetDepthEnable(false);
				}
				mDrawable.Draw(mScene, s_Graphics, mPass);
				sShaderProgram = null;
				sVertexBuffer = null;
				sTexture = null;
				
				cost_model += AppMain.ElapsedTicks - ticks1;
			}
		}

		/// <summary>
		/// Queues up to two commands for a model from the bits of its Pass mask: the opaque pass
		/// with depth key 0 and the transparent pass with TransparentKey. With both bits set it
		/// takes two consecutive slots, such as 4 and 5, and appears in both lists. With neither
		/// set, nothing is queued.
		/// </summary>
		public static void DrawModel(Model model,Scene scene)
		{
			DrawCommandModel com;
			if ((model.Pass & (1u << Model.BASS_OPAQUE)) != 0)
			{
				com = s_DrawCommandModelList[s_DrawCommandCount];
				com.mScissor = false;
				com.mModel = model;
				com.mScene = scene;
				com.mDepthKey = 0;
				com.mPass = Model.BASS_OPAQUE;
				s_DrawCommandOpqList[s_DrawCommandOpqCount++] = com;
				s_DrawCommandCount++;
			}
			if ((model.Pass & (1u << Model.BASS_TRANS)) != 0)
			{
				com = s_DrawCommandModelList[s_DrawCommandCount];
				com.mScissor = false;
				com.mModel = model;
				com.mScene = scene;
				com.mDepthKey = model.TransparentKey;
				com.mPass = Model.BASS_TRANS;
				s_DrawCommandTransList[s_DrawCommandTransCount++] = com;
				s_DrawCommandCount++;
			}
		}

		/// <summary>
		/// Queues a drawable as an opaque command with depth key 0 and pass 0, so it is drawn in
		/// submission order with depth testing on.
		/// </summary>
		public static void DrawDrawable(IDrawable drawable,Scene scene)
		{
			DrawCommandDrawable com;
			{
				com = s_DrawCommandDrawableList[s_DrawCommandCount];
				com.mScissor = false;
				com.mDrawable = drawable;
				com.mScene = scene;
				com.mDepthKey = 0;
				com.mPass = 0;
				s_DrawCommandOpqList[s_DrawCommandOpqCount++] = com;
				s_DrawCommandCount++;
			}
		}

		public static ShaderProgram ShaderXYZC2D
		{
			get { return s_ShaderXYZC2D; }
		}
		public static ShaderProgram ShaderXYZUVC2D
		{
			get { return s_ShaderXYZUVC2D; }
		}
		/// <summary>
		/// Base of every queued command. mDepthKey picks the list (0 for opaque, anything else for
		/// transparent) and is the first sort key, and mZ breaks ties.
		/// </summary>
		public abstract class DrawCommand
		{
			public int					mDepthKey;
			public float				mZ;
			public bool					mScissor;
			public int					mScissorX;
			public int					mScissorY;
			public int					mScissorW;
			public int					mScissorH;
			public abstract void		Draw();
		}
		/// <summary>
		/// Orders ascending by depth key, then by the sign of the mZ difference. Since mZ is -z, a
		/// larger input z sorts first: z = 10 gives mZ -10, which comes before z = 5 with -5.
		/// Array.Sort is not stable, so commands equal on both keys may come out in any order.
		/// </summary>
		public class DrawSortComparer : System.Collections.Generic.IComparer<DrawCommand>
		{
			static public DrawSortComparer Instance = new DrawSortComparer();
			public int Compare (DrawCommand a, DrawCommand b)
			{
				int depth = a.mDepthKey - b.mDepthKey;
				return depth != 0 ? depth : (int)FMath.Sign(a.mZ - b.mZ);
			}
		}
		/// <summary>
		/// Field order must match the XYZC vertex format built in Init: three floats, then an Rgba
		/// colour.
		/// </summary>
		public struct VertexXYZC
		{
			public float x;
			public float y;
			public float z;
			public Rgba c;
		}
		/// <summary>
		/// Field order must match the XYZUVC vertex format built in Init: position, UV, then
		/// colour.
		/// </summary>
		public struct VertexXYZUVC
		{
			public float x;
			public float y;
			public float z;
			public float u;
			public float v;
			public Rgba c;
		}
	}
}
