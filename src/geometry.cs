/*
 * Static vector and matrix helpers over the Sce.PlayStation.Core Vector4 and Matrix4 types,
 * inherited by subclasses such as mathmisc. They include XYZ-only variants that leave W alone, and
 * the Normalize* family, which rebuilds an orthonormal frame from two of a matrix's columns. The
 * RotMatrix* family multiplies axis rotations onto the left of a matrix, and CameraMatrix builds a
 * camera frame and inverts it. Matrix results come back through out or ref parameters. Because
 * source matrices are passed by value, a caller may pass one variable as both source and
 * destination, and RotMatrix relies on this when chaining rotations.
 */
using System;
using Sce.PlayStation.Core;
using SCC = Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
	public abstract class geometry : libdef
	{
		// 正規化
		public static Vector4 Normalize(Vector4 sv)
		{
			Vector4 dv = sv.Normalize();
			// W is forced to 0 so the result always counts as a direction.
			dv.W = 0.0f;

			return dv;
		}

		// ベクトル和
		public static Vector4 AddVector(Vector4 sv0, Vector4 sv1)
		{
			Vector4 dv;

			dv = sv0 + sv1;

			return dv;
		}

		// ベクトル差
		public static Vector4 SubVector(Vector4 sv0, Vector4 sv1)
		{
			Vector4 dv;

			dv = sv0 - sv1;

			return dv;
		}

		// ベクトル積
		public static Vector4 MulVector(Vector4 sv0, Vector4 sv1)
		{
			Vector4 dv;

			dv = sv0 * sv1;

			return dv;
		}

		// スカラー積
		public static Vector4 ScaleVector(Vector4 sv, float sf)
		{
			Vector4 dv;

			dv = sv * sf;

			return dv;
		}

		// XYZスカラー積
		public static Vector4 ScaleVectorXYZ(Vector4 sv, float sf)
		{
			float ww;

			ww = sv.W;
			// W is saved and restored so only XYZ are scaled: (1,2,3,1) with sf 2 gives (2,4,6,1).
			Vector4 dv = ScaleVector(sv, sf);
			dv.W = ww;

			return dv;
		}

		// スカラー除算
		public static Vector4 DivVector(Vector4 sv, float sf)
		{
			Vector4 dv;

			// Divides by multiplying with the reciprocal, so an sf of 0 gives infinite or NaN
			// components rather than an exception.
			dv = ScaleVector(sv, 1.0f / sf);

			return dv;
		}

		// XYZスカラー除算
		public static Vector4 DivVectorXYZ(Vector4 sv, float sf)
		{
			Vector4 dv;

			dv = ScaleVectorXYZ(sv, 1.0f / sf);

			return dv;
		}

		// 補間
		public static Vector4 InterVector(Vector4 sv0, Vector4 sv1, float t)
		{
			Vector4 dv;

			dv = Vector4.Lerp(sv0, sv1, t);

			return dv;
		}

		// XYZ補間
		public static Vector4 InterVectorXYZ(Vector4 sv0, Vector4 sv1, float t)
		{
			float ww;

			// W is copied from the end vector sv1 rather than interpolated, so t only moves XYZ.
			ww = sv1.W;
			Vector4 dv = InterVector(sv0, sv1, t);
			dv.W = ww;

			return dv;
		}

		// 内積
		public static float InnerProduct(Vector4 sv0, Vector4 sv1)
		{
			float df;

			df = Dot(sv0, sv1);

			return df;
		}

		// 外積
		public static Vector4 OuterProduct(Vector4 sv0, Vector4 sv1)
		{
			// Only XYZ enter the cross product and the result W is 0, so input W values never
			// affect the result.
			var cv = sv0.Xyz.Cross(sv1.Xyz);
			Vector4 dv = new Vector4(cv, 0f);
			
			return dv;
		}

		// ベクトル回転
		public static void ApplyMatrix(out Vector4 dv, Vector4 sv, Matrix4 sm)
		{
			dv = new Vector4();
			// Each output adds the M41..M43 terms, so sv is treated as a point with an implied W
			// of 1 and translation applies; sv.W is ignored and dv.W stays 0.
			dv.X = sm.M11 * sv.X + sm.M21 * sv.Y + sm.M31 * sv.Z + sm.M41;
			dv.Y = sm.M12 * sv.X + sm.M22 * sv.Y + sm.M32 * sv.Z + sm.M42;
			dv.Z = sm.M13 * sv.X + sm.M23 * sv.Y + sm.M33 * sv.Z + sm.M43;
		}

		// 行列積
		public static void MulMatrix(out Matrix4 dm, Matrix4 sm0, Matrix4 sm1)
		{
			Matrix4.Multiply(ref sm0, ref sm1, out dm);
		}

		// 行列積(インプレイス入出力)
		public static void MulMatrix(PMatrix4 outMtx, PMatrix4 inOp1, PMatrix4 inOp2)
		{
			// The product is computed before it is stored, so outMtx may be the same object as
			// either operand.
			outMtx.mMatrix = Matrix4.Multiply(inOp1.mMatrix, inOp2.mMatrix);
		}

		// 転置行列
		public static void TransposeMatrix(out Matrix4 dm, Matrix4 sm)
		{
			dm = Matrix4.Transpose(sm);
		}

		// 直交行列の正規化ZY系
		public static void NormalizeZY(out Matrix4 dm, Matrix4 sm)
		{
			dm = new Matrix4();
			// Z keeps its direction, and X is rebuilt perpendicular to the source Y and the new Z.
			// Y is then recomputed from Z and X, so it only approximates the input Y; being the
			// cross product of two perpendicular unit vectors, it needs no normalizing. The other
			// variants follow the suffix: the first axis is kept and the second is used once as a
			// hint.
			dm.ColumnZ = geometry.Normalize(sm.ColumnZ);		// Z = normalize( Z )
			dm.ColumnX = geometry.Cross(sm.ColumnY, dm.ColumnZ);	// X = Y x Z
			dm.ColumnX = geometry.Normalize(dm.ColumnX);		// X = normalize( X )
			dm.ColumnY = geometry.Cross(dm.ColumnZ, dm.ColumnX);	// Y = Z x X
			dm.ColumnW = sm.ColumnW;				// W = W
		}

		// 直交行列の正規化YZ系
		public static void NormalizeYZ(out Matrix4 dm, Matrix4 sm)
		{
			dm = new Matrix4();
			dm.ColumnY = geometry.Normalize(sm.ColumnY);		// Y = normalize( Y )
			dm.ColumnX = geometry.OuterProduct(dm.ColumnY, sm.ColumnZ);	// X = Y x Z
			dm.ColumnX = geometry.Normalize(dm.ColumnX);		// X = normalize( X )
			dm.ColumnZ = geometry.OuterProduct(dm.ColumnX, dm.ColumnY);	// Z = X x Y
			dm.ColumnW = sm.ColumnW;				// W = W
		}

		// 直交行列の正規化ZX系
		public static void NormalizeZX(out Matrix4 dm, Matrix4 sm)
		{
			dm = new Matrix4();
			dm.ColumnZ = geometry.Normalize(sm.ColumnZ);		// Z = normalize( Z )
			dm.ColumnY = geometry.OuterProduct(dm.ColumnZ, sm.ColumnX);	// Y = Z x X
			dm.ColumnY = geometry.Normalize(dm.ColumnY);		// Y = normalize( Y )
			dm.ColumnX = geometry.OuterProduct(dm.ColumnY, dm.ColumnZ);	// X = Y x Z
			dm.ColumnW = sm.ColumnW;				// W = W
		}

		// 直交行列の正規化XZ系
		public static void NormalizeXZ(out Matrix4 dm, Matrix4 sm)
		{
			dm = new Matrix4();
			dm.ColumnX = geometry.Normalize(sm.ColumnX);		// X = normalize( X )
			dm.ColumnY = geometry.OuterProduct(sm.ColumnZ, dm.ColumnX);	// Y = Z x X
			dm.ColumnY = geometry.Normalize(dm.ColumnY);		// Y = normalize( Y )
			dm.ColumnZ = geometry.OuterProduct(dm.ColumnX, dm.ColumnY);	// Z = X x Y
			dm.ColumnW = sm.ColumnW;				// W = W
		}

		// 直交行列の正規化XY系
		public static void NormalizeXY(out Matrix4 dm, Matrix4 sm)
		{
			dm = new Matrix4();
			dm.ColumnX = geometry.Normalize(sm.ColumnX);		// X = normalize( X )
			dm.ColumnZ = geometry.OuterProduct(dm.ColumnX, sm.ColumnY);	// Z = X x Y
			dm.ColumnZ = geometry.Normalize(dm.ColumnZ);		// Z = normalize( Z )
			dm.ColumnY = geometry.OuterProduct(dm.ColumnZ, dm.ColumnX);	// Y = Z x X
			dm.ColumnW = sm.ColumnW;				// W = W
		}

		// 直交行列の正規化YX系
		public static void NormalizeYX(out Matrix4 dm, Matrix4 sm)
		{
			dm = new Matrix4();
			dm.ColumnY = geometry.Normalize(sm.ColumnY);		// Y = normalize( Y )
			dm.ColumnZ = geometry.OuterProduct(sm.ColumnX, dm.ColumnY);	// Z = X x Y
			dm.ColumnZ = geometry.Normalize(dm.ColumnZ);		// Z = normalize( Z )
			dm.ColumnX = geometry.OuterProduct(dm.ColumnY, dm.ColumnZ);	// X = Y x Z
			dm.ColumnW = sm.ColumnW;				// W = W
		}

		// 逆行列
		public static void InverseMatrix(out Matrix4 dm, Matrix4 sm)
		{
			sm.Inverse(out dm);
		}

		// 平行移動
		public static void TranslateMatrix(ref Matrix4 dm, Matrix4 sm, Vector4 sv)
		{
			// The translation is multiplied on the right of sm, and dm is overwritten, so its
			// incoming value is not used.
			MulMatrix(out dm, sm, Matrix4.Translation(sv.Xyz));
		}

		// X軸回転
		public static void RotMatrixX(out Matrix4 dm, Matrix4 sm, float sf)
		{
			// Both argument orders do the same thing: RotationX(sf) is multiplied on the left of
			// sm, and because sm is a copy, dm and sm may be one variable.
			MulMatrix(out dm, Matrix4.RotationX(sf), sm);
		}

		// X軸回転（dm==smも可）
		public static void RotMatrixX(out Matrix4 dm, float sf, Matrix4 sm)
		{
			MulMatrix(out dm, Matrix4.RotationX(sf), sm);
		}

		// Y軸回転
		public static void RotMatrixY(out Matrix4 dm, Matrix4 sm, float sf)
		{
			MulMatrix(out dm, Matrix4.RotationY(sf), sm);
		}

		// Y軸回転（dm==smも可）
		public static void RotMatrixY(out Matrix4 dm, float sf, Matrix4 sm)
		{
			MulMatrix(out dm, Matrix4.RotationY(sf), sm);
		}

		// Z軸回転
		public static void RotMatrixZ(out Matrix4 dm, Matrix4 sm, float sf)
		{
			MulMatrix(out dm, Matrix4.RotationZ(sf), sm);
		}

		// Z軸回転（dm==smも可）
		public static void RotMatrixZ(out Matrix4 dm, float sf, Matrix4 sm)
		{
			MulMatrix(out dm, Matrix4.RotationZ(sf), sm);
		}

		// 回転行列の取得（Z->Y->Xの順）
		public static void RotMatrix(out Matrix4 dm, Matrix4 sm, Vector4 sv)
		{
			Log(LOGLEVEL_VERY_FREQUENT, "geometry.RotMatrix", new object[] { sm, sv});
			// Applies Z, then Y, then X, each on the left, giving dm = Rx·Ry·Rz·sm. Each later
			// call receives the previous dm by value before overwriting it.
			RotMatrixZ(out dm, sv.Z, sm);
			RotMatrixY(out dm, sv.Y, dm);
			RotMatrixX(out dm, sv.X, dm);
		}


		// 回転行列の取得（Z->Y->Xの順）
		public static void RotMatrix(out Matrix4 dm, Vector4 sv, Matrix4 sm)
		{
			Matrix4 rotmat;

			// Builds Rx·Ry·Rz from the identity alone and then multiplies it onto sm, which gives
			// the same product as the other overload.
			RotMatrix(out rotmat, Matrix4.Identity, sv);
			MulMatrix(out dm, rotmat, sm);
		}

		// カメラ行列の取得
		public static void CameraMatrix(ref Matrix4 dm, Vector4 p, Vector4 z, Vector4 y)
		{
			Matrix4 mtx2;

			mtx2 = new Matrix4();

			// z is the viewing direction and y an up hint: X = y × z normalized, Z is z
			// normalized, and Y is recomputed as Z × X, so the axes are orthonormal even when y is
			// not perpendicular to z.
			Vector4 x = OuterProduct(y, z);
			Vector4 nx = Normalize(x);
			mtx2.ColumnX = nx;
			Vector4 nz = Normalize(z);
			mtx2.ColumnZ = nz;
			Vector4 ny = OuterProduct(mtx2.ColumnZ, mtx2.ColumnX);
			mtx2.ColumnY = ny;
			// p goes in unchanged as the fourth column; inverting this frame yields the matrix
			// that takes world coordinates into the camera's space.
			mtx2.ColumnW = p;
			InverseMatrix(out dm, mtx2);
		}
	}
}
