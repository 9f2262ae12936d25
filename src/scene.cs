/*
 * Keeps the camera, perspective projection, viewport and lighting for one render scene, and passes
 * view and projection matrices to the scene's own BasicProgram. Setters only store values and
 * raise dirty flags. Setup rebuilds the projection and then the view matrix wherever a flag is 2,
 * lowering it to 1, and SetCurrentStatus writes each matrix whose flag is above 0 into the
 * program's parameters and clears that flag. A scene starts either from defaults or as a copy of
 * another scene's camera, projection and program parameters. CopyCameraParam later copies only the
 * camera and projection part. A static record of the last scene set up forces a full rewrite
 * whenever the active scene changes.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.Model;

namespace Mellavia
{
	using FLOAT	= System.Single;
	using INT	= System.Int32;
	using DWORD	= System.UInt32;
	using BOOL	= System.Boolean;
	using UINT	= System.UInt32;

	/// <summary>
	/// Derives from geometry, which supplies the NormalizeZY and MulMatrix calls used in
	/// GenerateCameraParam.
	/// </summary>
	public class Scene : geometry, IDisposable
	{
		/// <summary>
		/// Default horizontal field of view in degrees. SetFOVX turns it into ftan = tan(32°) ≈
		/// 0.625, the frustum's half-width per unit of near distance.
		/// </summary>
		public  const float		FOVX = 64.0f;
		public  const float		PLAY_FOVX = 52.0f;
		/// <summary>
		/// Dirty state of the view matrix: 2 means it must be rebuilt from the camera vectors, 1
		/// means it is built but not yet written to the program, and 0 means the program already
		/// holds it.
		/// </summary>
		private int 			mCameraDirty;
		/// <summary>
		/// Uses the same 2/1/0 scheme as mCameraDirty, for the projection matrix built from fovx,
		/// near, far and the viewport.
		/// </summary>
		private int 			mProjDirty;
		private PMatrix4		matProj;

		/// <summary>
		/// Shared by all scenes: the last scene passed to Setup with setupProgram true.
		/// </summary>
		private static Scene 		s_CurrentScene;
		private BasicProgram		mProgram = null;
		
		private ViewStatusParam 	viewParam;
		private PMatrix4			matWorldView;
		private PMatrix4			matViewWorld;
		private Vector4				cameraPosition;
		private Vector4				cameraZAxis;
		private Vector4				cameraYAxis;
		/// <summary>
		/// Built once in the static constructor and multiplied into the view matrix when mirror
		/// mode is on.
		/// </summary>
		private static readonly Matrix4		mirror;
		private float 				fovx;
		private float				near;
		private float				far;
		private int					zmax;
		private int					zmin;
		/// <summary>
		/// Cached tangent of half of fovx, kept in step by SetFOVX and copied along with the other
		/// fields.
		/// </summary>
		private float 				ftan;
		private float				vpx;
		private float				vpy;
		private float				vpw;
		private float				vph;
		/// <summary>
		/// Screen point the frustum's axis passes through. GenerateProjParam skews the frustum when
		/// this point is not the middle of the window.
		/// </summary>
		private float				vpcx;
		private float				vpcy;
		private bool				bMirror;

		//=========================================================================
		/// <summary>
		/// シーンコンストラクタ。
		/// </summary>
		//=========================================================================
		public Scene(Scene src = null)
		{
			// Without a source, every value goes through the setters, so each one that differs
			// from its zeroed field sets its flag to 2. The camera position, for example, goes
			// from (0,0,0,0) to (0,0,0,1).
			if (src == null) {
				//--------------------------------------------
				// コピー元がない場合
				//--------------------------------------------
				// モデルプログラムを初期化し、
				mProgram = new BasicProgram();

				// カメラを初期化し、
				SetCameraPosition(new Vector4(0, 0, 0, 1));
				// The camera looks along +Z with +Y up, which GenerateCameraParam feeds to LookAt.
				SetCameraZAxis(new Vector4(0, 0, 1, 0));
				SetCameraYAxis(new Vector4(0, 1, 0, 0));

				// パースペクティブ射影を初期化する。
				SetFOVX(FOVX);
				SetNear(libdef.Meter(0.3f)); // 30cm
				SetFar(libdef.Meter(2000.0f));
				SetZMax(0xff00);
				SetZMin(0x00ff);
			
				// ビューポートを初期化する。
				SetViewPort(0, 0, 480, 272, 240, 136);

				// ライティングパラメータの設定
				// アンビエント
				SetAmbient(0.5f, 0.5f, 0.5f);

				// ライト
				var		p = mProgram.Parameters;
				// Setting lights 0 and 1 raises the light count to 2 along the way. The
				// SetLightCount(0) below then cancels that, so no directional light is active even
				// though lighting stays enabled.
				SetDirLight(0,
					new Vector4(-1.0f,  1.0f, -1.0f, 0.0f),
					new Vector4( 0.5f,  0.5f,  0.5f, 0.0f));
				SetDirLight(1,
					new Vector4( 1.0f, -1.0f,  1.0f, 0.0f),
					new Vector4( 0.0f,  0.0f,  0.0f, 0.0f));
				// ライトをオフ
				p.SetLightCount(0);
				p.Enable(BasicEnableMode.Lighting, true);
				
				// フォグ
				// 距離フォグ
				p.Enable(BasicEnableMode.Fog, false);
				SetFogParam(0.0f, 0.0f, libdef.Meter(0.0f), libdef.Meter(1.0f));
				SetFogColor(1.0f, 1.0f, 1.0f);
				
				//--------------------------
				// ミラーの利用
				//--------------------------
				SetMirror(false);

				//----------------------------
				// 現在の行列を単位行列に設定
				//----------------------------
				matWorldView = PMatrix4.Identity;
				// These identity matrices are placeholders. The view matrices are rebuilt at the
				// end of this constructor, and the projection only at the first Setup.
				matViewWorld = PMatrix4.Identity;
				matProj = PMatrix4.Identity;
			} else {
				//--------------------------------------------
				// コピー元がある場合
				//--------------------------------------------
				// コピー元のステータスをコピーする。
				viewParam		= src.viewParam;
				// Each matrix gets its own new PMatrix4 built from the source's, instead of
				// sharing the source's object.
				matWorldView	= new PMatrix4(src.matWorldView);
				matViewWorld	= new PMatrix4(src.matViewWorld);
				cameraPosition	= src.cameraPosition;
				cameraZAxis		= src.cameraZAxis;
				cameraYAxis		= src.cameraYAxis;
				fovx			= src.fovx;
				near			= src.near;
				far				= src.far;
				zmax			= src.zmax;
				zmin			= src.zmin;
				ftan			= src.ftan;
				vpx				= src.vpx;
				vpy				= src.vpy;
				vpw				= src.vpw;
				vph				= src.vph;
				vpcx			= src.vpcx;
				vpcy			= src.vpcy;
				bMirror			= src.bMirror;
				matProj			= new PMatrix4(src.matProj);

				// モデルプログラムをコピーする。
				mProgram 					= new BasicProgram();
				// The lights and ambient settings come through a new BasicParameters built from
				// the source's, inside a program that this scene owns and disposes.
				mProgram.Parameters 		= new BasicParameters(src.mProgram.Parameters);
					
				// Both flags are set to 2 even though the copied matrices already match. The view
				// is rebuilt just below, and the projection at the next Setup.
				mCameraDirty	= 2;
				mProjDirty		= 2;
			}

			// パラメータからカメラ制御のための変数を 生成する
			GenerateCameraParam();
		}
		
		///***********************************************************
		/// <summary>
		/// シーンからステータスをコピーする。
		/// </summary>
		/// <param name="src">Source.</param>
		///***********************************************************
		public void CopyCameraParam(Scene src)
		{
			// Unlike the copy constructor, this writes into this scene's existing matrix objects
			// through mMatrix. It leaves the program's lights and ambient untouched.
			viewParam		= src.viewParam;
			matWorldView.mMatrix		= (Matrix4)src.matWorldView;
			matViewWorld.mMatrix		= (Matrix4)src.matViewWorld;
			cameraPosition	= src.cameraPosition;
			cameraZAxis		= src.cameraZAxis;
			cameraYAxis		= src.cameraYAxis;
			fovx			= src.fovx;
			near			= src.near;
			far				= src.far;
			zmax			= src.zmax;
			zmin			= src.zmin;
			ftan			= src.ftan;
			vpx				= src.vpx;
			vpy				= src.vpy;
			vpw				= src.vpw;
			vph				= src.vph;
			vpcx			= src.vpcx;
			vpcy			= src.vpcy;
			bMirror			= src.bMirror;
			matProj.mMatrix				= (Matrix4)src.matProj;

			// Marking both dirty makes the next Setup rebuild the projection and rewrite both
			// matrices to this scene's program.
			mCameraDirty	= 2;
			mProjDirty		= 2;
		
			// パラメータからカメラ制御のための変数を 生成する
			GenerateCameraParam();
		}

		public BasicProgram Program {
			get { return mProgram; }
		}
		
		//******************************************************************
		// 各パラメータのゲッタ セッタ
		//******************************************************************
		// プロパティ
		// カメラの位置、
		// ビュー軸
		// F値
		public void SetCameraPosition(Vector4 v)
		{
			// Each setter compares before storing, so setting an unchanged value keeps the flag as
			// it is and avoids a rebuild.
			if (cameraPosition != v) {
				cameraPosition = v;
				mCameraDirty = 2;
			}
		}
		public void SetCameraZAxis(Vector4 v)
		{
			if (cameraZAxis != v) {
				cameraZAxis = v;
				mCameraDirty = 2;
			}
		}
		public void SetCameraYAxis(Vector4 v)
		{
			if (cameraYAxis != v) {
				cameraYAxis = v;
				mCameraDirty = 2;
			}
		}
		public void SetFOVX(FLOAT f)
		{
			if (fovx != f) {
				fovx = f;
				// Converts degrees to radians and halves the angle: 64 gives tan(32°) ≈ 0.625.
				ftan = FMath.Tan(fovx * (FMath.PI / 180.0f / 2.0f));
				mProjDirty = 2;
			}
		}
		public void SetNear(FLOAT f)
		{
			if (near != f) {
				near = f;
				mProjDirty = 2;
			}
		}
		public void SetFar(FLOAT f)
		{
			if (far != f) {
				far = f;
				mProjDirty = 2;
			}
		}
		/// <summary>
		/// SetZMax and SetZMin only store their values and raise no dirty flag.
		/// </summary>
		public void SetZMax(INT i)
		{
			zmax = i;
		}
		public void SetZMin(INT i)
		{
			zmin = i;
		}

		// プロパティ
		// カメラの位置、
		// ビュー軸
		// F値
		// などを取得
		public Vector4 GetCameraPosition()
		{
			return cameraPosition;
		}
		public Vector4 GetCameraZAxis()
		{
			return cameraZAxis;
		}
		public Vector4 GetCameraYAxis()
		{
			return cameraYAxis;
		}
		public FLOAT GetFOVX()
		{
			return fovx;
		}
		public FLOAT GetFTan()
		{
			return ftan;
		}
		public FLOAT GetNear()
		{
			return near;
		}
		public FLOAT GetFar()
		{
			return far;
		}

		// ミラーモードをセット
		public void SetMirror(BOOL flag)
		{
			// A change marks the camera dirty so the next Setup rebuilds the view.
			if (bMirror != flag) {
				bMirror = flag;
				mCameraDirty = 2;
			}
		}

		// ミラーモードを取得
		public BOOL GetMirror()
		{
			return ( bMirror );
		}

		//=========================================================================
		/// <summary>
		/// ビューステータスパラメータを返す。
		/// </summary>
		//=========================================================================
		public ViewStatusParam 	GetViewParam()
		{
			return viewParam;
		}

		//********************************************************************
		// フォグのパラメータを設定する。
		//--------------------------------------------------------------------
		//********************************************************************
		public void SetFogParam(FLOAT fogNearVol, FLOAT fogFarVol, FLOAT fogNearZ, FLOAT fogFarZ)
		{

		}

		//********************************************************************
		// フォグのカラーを設定する。
		//--------------------------------------------------------------------
		//********************************************************************
		public void SetFogColor(FLOAT r, FLOAT g, FLOAT b)
		{

		}
		
		//********************************************************************
		// アンビエントカラーを設定する。
		//--------------------------------------------------------------------
		//********************************************************************
		public void SetAmbient(FLOAT r, FLOAT g, FLOAT b)
		{
			var v = new Vector3(r, g, b);
			mProgram.Parameters.SetLightAmbient(ref v);
		}

		public void SetAmbient(Vector3 color)
		{
			mProgram.Parameters.SetLightAmbient(ref color);			
		}
		//********************************************************************
		// ディフューズライトの方向、カラーを設定する。
		//--------------------------------------------------------------------
		//********************************************************************
		public void SetDirLightDir(INT no, Vector4 __dir)
		{
			var p = mProgram.Parameters;
			// The count only grows, to libdef.MAX of the current count and no + 1. For example, no
			// = 1 with a count of 0 gives 2.
			p.SetLightCount(libdef.MAX(p.GetLightCount(), no + 1));
			// Only x, y and z are passed on; the w component is dropped.
			var v = __dir.Xyz;
			p.SetLightDirection(no, ref v);
		}

		public void SetDirLightColor(INT no, Vector4 color)
		{
			var p = mProgram.Parameters;
			p.SetLightCount(libdef.MAX(p.GetLightCount(), no + 1));
			var v = color.Xyz;
			p.SetLightDiffuse(no, ref v);
		}

		public void SetDirLight(INT no, Vector4 dir, Vector4 color)
		{
			SetDirLightDir(no, dir);
			SetDirLightColor(no, color);
		}

		//********************************************************************
		// matrixViewを返す
		//********************************************************************
		public PMatrix4	GetWorldView()
		{
			return ( matWorldView );
		}


		//********************************************************************
		// matrixViewInvを返す
		//********************************************************************
		public PMatrix4	GetViewWorld()
		{
			return ( matViewWorld );
		}


		//********************************************************************
		// プロジェクション行列パラメータの設定
		//********************************************************************
		private void GenerateProjParam()
		{
			if (mProjDirty == 2) {
				// Height over width, 272/480 ≈ 0.567 by default. It scales the vertical extent
				// from the horizontal one, so fovx fixes the horizontal angle.
				var ratioWH = vph / vpw;
				float lcdW = Display.Graphics.Screen.Width;
				float lcdH = Display.Graphics.Screen.Height;

				// ビューの基本設定
				// パースペクティブの近傍と遠方のクリッピングを設定する。
				viewParam.Window.zNear = near;
				viewParam.Window.zFar = far;

				// ビューウィンドウのクリッピングを設定する。
				viewParam.Window.xMin = vpx;
				viewParam.Window.yMin = vpy;
				// The bounds are inclusive pixels: x 0 with width 480 gives 0..479.
				viewParam.Window.xMax = viewParam.Window.xMin + vpw - 1;
				viewParam.Window.yMax = viewParam.Window.yMin + vph - 1;

				// カメラの中心位置をビュークリップウィンドウの中心位置にする。
				viewParam.Window.xOffset = 2048.0f - lcdW / 2.0f;
				viewParam.Window.yOffset = 2048.0f - lcdH / 2.0f;

				// ビューウィンドウのクリッピングを範囲に丸める
				viewParam.Window.xMin = libdef.CLAMPMIN(viewParam.Window.xMin, 0.0f);
				viewParam.Window.xMax = libdef.CLAMPMAX(viewParam.Window.xMax, lcdW - 1.0f);
				viewParam.Window.yMin = libdef.CLAMPMIN(viewParam.Window.yMin, 0.0f);
				viewParam.Window.yMax = libdef.CLAMPMAX(viewParam.Window.yMax, lcdH - 1.0f);

				// 視錐体パラメータ
				viewParam.Frustum.zNear = near;
				viewParam.Frustum.zFar = far;
				// These are symmetric half-extents on the near plane: near*ftan across, and that
				// times ratioWH vertically.
				viewParam.Frustum.xMax_on_zNear =  near * ftan;
				viewParam.Frustum.yMax_on_zNear =  near * ftan * ratioWH;
				viewParam.Frustum.xMin_on_zNear = -viewParam.Frustum.xMax_on_zNear;
				viewParam.Frustum.yMin_on_zNear = -viewParam.Frustum.yMax_on_zNear;

				// 視錐体範囲をビューポート中心補正
				viewParam.Frustum.xMin_on_zNear *= (vpcx - viewParam.Window.xMin) / (vpw * 0.5f);
				viewParam.Frustum.xMax_on_zNear *= (viewParam.Window.xMax + 1.0f - vpcx) / (vpw * 0.5f);
				viewParam.Frustum.yMin_on_zNear *= (vpcy - viewParam.Window.yMin) / (vph * 0.5f);
				viewParam.Frustum.yMax_on_zNear *= (viewParam.Window.yMax + 1.0f - vpcy) / (vph * 0.5f);

				// プロジェクションマトリックスの生成
				Matrix4.Frustum(
					viewParam.Frustum.xMin_on_zNear, viewParam.Frustum.xMax_on_zNear,
					viewParam.Frustum.yMin_on_zNear, viewParam.Frustum.yMax_on_zNear,
					viewParam.Frustum.zNear, viewParam.Frustum.zFar,
					out matProj.mMatrix);
				// Built but not yet written; SetCurrentStatus pushes it and lowers the flag to 0.
				mProjDirty = 1;

			}
		}
		
		//********************************************************************
		// カメラパラメータから matrixWorldViewと matrixViewWorldを生成する。
		//********************************************************************
		private void GenerateCameraParam()
		{
			if (mCameraDirty == 2) {
				// matrixWorldViewを生成する。
				matWorldView.mMatrix = Matrix4.LookAt(
					cameraPosition.Xyz, (cameraPosition + cameraZAxis).Xyz, cameraYAxis.Xyz);
				
				// matrixViewWorldを生成するために、カメラのサイドビューとローカルユニットの値を設定する。
				matViewWorld.ColumnY = cameraYAxis;
				matViewWorld.ColumnZ = cameraZAxis;
				matViewWorld.ColumnW = cameraPosition;

				// 行列を正規直交に修正する、
				NormalizeZY(out matViewWorld.mMatrix, matViewWorld.mMatrix);
				
				// ミラーモードの場合
				if (GetMirror()) {
					// matrixWorldViewにミラーマトリックスを掛けて反転処理を行い、
					MulMatrix(out matWorldView.mMatrix, matWorldView.mMatrix, mirror);

					// カメラ座標系からワールド座標系への変換行列を求める。
					matViewWorld = matWorldView.Inverse();
				}
				mCameraDirty = 1;
			}
		}

		//********************************************************************
		// カメラの射影状態を設定する。
		//********************************************************************
		public void SetViewPort(FLOAT x, FLOAT y, FLOAT w, FLOAT h, FLOAT cx, FLOAT cy)
		{
			vpx = x;
			vpy = y;
			vpw = w;
			vph = h;
			vpcx = cx;
			vpcy = cy;
			// Always marks the projection dirty, without comparing against the old values.
			mProjDirty = 2;
		}

		public void GetViewPort(out FLOAT x, out FLOAT y, out FLOAT w, out FLOAT h, out FLOAT cx, out FLOAT cy)
		{
			x = vpx;
			y = vpy;
			w = vpw;
			h = vph;
			cx = vpcx;
			cy = vpcy;
		}

		///***********************************************************
		/// <summary>
		/// シーンを設定する。これ以降、グラフィックスレイヤーに渡される
		/// 値はこのシーンの状態に従う。
		/// </summary>
		///***********************************************************
		public void Setup(BOOL setupProgram = true)
		{
			// パラメータを生成する。
			GenerateProjParam();
			// Each Generate step only acts on flag 2, so calling Setup every frame costs nothing
			// when no value has changed.
			GenerateCameraParam();
			
			if (setupProgram) {
				// 現在のシーンでなければステータスを再設定する。
				if (s_CurrentScene != this) mCameraDirty = mProjDirty = 1;
				s_CurrentScene = this;

				// 現在のステータスを設定する。
				SetCurrentStatus();
			}
		}
		
		//==============================================================
		// システムのステータスを更新する
		//==============================================================
		public void SetCurrentStatus()
		{
			var p = mProgram.Parameters;
			// Writes the stored matrices as they are without regenerating them, so the Generate
			// steps (run by Setup) must come first for pending changes to be included.
			if (mProjDirty > 0) {
				p.SetProjectionMatrix(ref matProj.mMatrix);
				mProjDirty = 0;
			}
			if (mCameraDirty > 0) {
				p.SetViewMatrix(ref matWorldView.mMatrix);
				mCameraDirty = 0;
			}
		}
		//********************************************************************
		// matrixViewを返す
		//********************************************************************
		public PMatrix4	MatrixView { get { return matWorldView; } }

		//********************************************************************
		// matrixProjを返す
		//********************************************************************
		public PMatrix4		MatrixProj { get { return matProj; } }

		//==============================================================
		// 静的初期化
		//==============================================================
		static Scene()
		{
			// Negating the X column turns the identity into diag(-1,1,1,1), which flips x.
			var neg_x = -Matrix4.Identity.ColumnX;
			var pos_y = Matrix4.Identity.ColumnY;
			var pos_z = Matrix4.Identity.ColumnZ;
			var pos_w = Matrix4.Identity.ColumnW;
			mirror = new Matrix4(neg_x, pos_y, pos_z, pos_w);
			s_CurrentScene = null;

		}
		public void Dispose()
		{
			// Both constructor paths create a new BasicProgram, so this releases only the program
			// owned by this scene.
			mProgram.Dispose();
		}
	}
}
